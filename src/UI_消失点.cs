/*
 * Destroys any object that enters its 2D trigger.
 */
using UnityEngine;

public class UI_消失点 : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    //事件
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
