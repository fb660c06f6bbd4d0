/*
 * Drops a sun pickup on a repeating timer scaled by GameSpeed. Each pickup starts above the screen
 * at a random x and falls to a random floor.
 */
using UnityEngine;

public class UI_天降阳光 : MonoBehaviour
{
    public float 时间;
    public float 时间上限;
    public GameObject 阳光;
    public int 阳光值;

    void Start()
    {
        
    }

    void Update()
    {
        天降阳光();
    }

    void 天降阳光()
    {
        if (时间 >= 时间上限)
        {
            时间 = 0f;

            if (阳光)
            {
                GameObject Obj = Instantiate(阳光, new Vector2(Random.Range(-10f, 10f), 18), Quaternion.identity);
                UI_阳光 组件 = Obj.GetComponent<UI_阳光>();

                Obj.transform.SetParent(GameObject.FindGameObjectWithTag("UI世界画布").transform);

                组件.阳光值 = 阳光值;
                // The integer form of Random.Range excludes its maximum, so the floor is between
                // -5 and -1.
                组件.Y底线 = Random.Range(-5, 0);
                组件.Y速度 = -2;
            }
        }
        else
        {
            时间 += Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
    }
}
