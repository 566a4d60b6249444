// Stand-in for the Lean Touch input library (namespace Lean.Touch): the touch-enabling component
// and the one-finger drag that moves an object, with only the members the game's scripts use.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    /// <summary>Touch input is read only while at least one of these is enabled.</summary>
    public class LeanTouch : MonoBehaviour
    {
        static readonly List<LeanTouch> Instances = new List<LeanTouch>();

        static LeanTouch()
        {
            UnityHost.Resetting += () => Instances.Clear();
        }

        protected virtual void OnEnable()
        {
            if (!Instances.Contains(this)) Instances.Add(this);
        }

        protected virtual void OnDisable()
        {
            Instances.Remove(this);
        }

        internal static bool AnyEnabled
        {
            get
            {
                foreach (LeanTouch touch in Instances)
                {
                    if (touch != null && touch.enabled && touch.gameObject.activeInHierarchy) return true;
                }
                return false;
            }
        }
    }

    /// <summary>Moves its transform on the XZ plane by a one-finger drag.</summary>
    public class LeanDragTranslate : MonoBehaviour
    {
        /// <summary>World units per pixel of finger movement.</summary>
        public float Sensitivity = 0.01f;

        protected virtual void Update()
        {
            if (!LeanTouch.AnyEnabled || Input.touchCount != 1) return;
            UnityEngine.Touch touch = Input.GetTouch(0);
            if (touch.phase != TouchPhase.Moved) return;
            Vector2 delta = touch.deltaPosition;
            transform.localPosition += new Vector3(delta.x * Sensitivity, 0f, delta.y * Sensitivity);
        }
    }
}
