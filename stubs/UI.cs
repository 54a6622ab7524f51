// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems, RectTransformUtility). Only the members the game and the example call.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // A screen-space overlay: the point relative to the rectangle's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Unlike Unity, this ignores cam and the rectangle's rotation and scale, and always
            // returns true.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
