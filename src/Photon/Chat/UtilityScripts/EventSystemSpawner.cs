/*
 * Ensures the scene has a UI event system: at start, if none exists, it creates one with a
 * standalone input module so UI elements receive input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace Photon.Chat.UtilityScripts
{
    public class EventSystemSpawner : MonoBehaviour
    {
        void Start()
        {
            if (FindObjectOfType<EventSystem>() == null)
            {
                var obj = new GameObject("EventSystem");
                obj.AddComponent<EventSystem>();
                obj.AddComponent<StandaloneInputModule>();
            }
        }
    }
}
