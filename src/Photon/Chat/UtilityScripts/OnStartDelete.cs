/*
 * Removes its own GameObject as soon as the object starts.
 */
using UnityEngine;
namespace Photon.Chat.UtilityScripts
{
    public class OnStartDelete : MonoBehaviour
    {
        private void Start()
        {
            Destroy(this.gameObject);
        }
    }
}
