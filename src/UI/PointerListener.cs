/*
 * Exposes one Pressed flag for polling code. It is set true when a pointer presses, enters or
 * starts dragging on this UI element, and false when it is released, leaves or ends dragging.
 */
namespace Assets.Scripts.UI
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class PointerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Pressed holds only the latest of the six events, and because entering sets it, hovering
        /// alone counts as pressed.
        /// </summary>
        public bool Pressed;

        #region Public Methods

        public void OnPointerDown(PointerEventData eventData)
        {
            Pressed = true;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Pressed = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Pressed = false;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Pressed = false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            Pressed = true;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            Pressed = false;
        }

        #endregion
    }
}
