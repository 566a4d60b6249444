// Stand-in for Unity's UI package (UnityEngine.UI widgets, UnityEngine.Events.UnityEvent and the
// UnityEngine.EventSystems pointer interfaces): widgets hold plain state, events call listeners.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A tap never fires onClick here, because this stub receives no pointer clicks; Unity's Button
    /// invokes it on a click while interactable.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
    }

    public class Image : MonoBehaviour
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Slider : MonoBehaviour
    {
        float max = 1f, current;
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>
        /// The lower bound is fixed at 0, where Unity's Slider has a settable minValue.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, 0f, max); }
    }

    public class HorizontalLayoutGroup : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

// The game only has `using`s for these two namespaces; a namespace needs a type to exist.
namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }

namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
