/*
 * Swaps a UI Text's color between a normal color and a hover color as the pointer enters and
 * leaves it, optionally gated by a linked Selectable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Photon.Chat.UtilityScripts
{
    [RequireComponent(typeof(Text))]   // this script only works when the object has a Text UI component
    public class TextButtonTransition : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private Text _text;
        public Color NormalColor = Color.white;
        public Color HoverColor = Color.black;
        public Selectable Selectable;
        public void Awake()
        {
            _text = GetComponent<Text>();
        }
        public void OnEnable()
        {
            // Resetting on both enable and disable keeps the hover color from sticking when the
            // object is hidden while the pointer is over it.
            _text.color = this.NormalColor;
        }
        public void OnDisable()
        {
            _text.color = this.NormalColor;
        }
        public void OnPointerEnter (PointerEventData eventData)
        {
            // With no Selectable assigned, the hover color always applies; otherwise it applies
            // only while that Selectable is interactable, so a disabled button's text stays
            // unchanged.
            if (this.Selectable == null || this.Selectable.IsInteractable())
            {
                _text.color = this.HoverColor;
            }
        }
        public void OnPointerExit (PointerEventData eventData)
        {
            if (this.Selectable == null || this.Selectable.IsInteractable())
            {
                _text.color = this.NormalColor;
            }
        }
    }
}
