// Stand-in for Unity's UI and event system (not the engine): widgets keep their values; Player.cs
// clicks, types and presses in place of touches.
using System.Collections.Generic;

namespace UnityEngine.UI {
    public class CanvasScaler: MonoBehaviour {
    }

    public class GraphicRaycaster: MonoBehaviour {
    }

    public class Text: MonoBehaviour {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Image: MonoBehaviour {
        public Sprite sprite { get; set; }
    }

    public class Button: MonoBehaviour {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class InputField: MonoBehaviour {
        public string text { get; set; } = "";
    }

    public class Toggle: MonoBehaviour {
        public bool isOn { get; set; }
    }

    public class Dropdown: MonoBehaviour {
        private int _value;

        public List<string> options { get; } = new List<string>();
        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

        /// <summary>
        /// A change raises onValueChanged; setting the same value does not.
        /// </summary>
        public int value {
            get { return _value; }
            set {
                if (_value != value) {
                    _value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void ClearOptions() {
            options.Clear();
        }

        public void AddOptions(List<string> options) {
            this.options.AddRange(options);
        }
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData {
    }

    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler {
        void OnPointerUp(PointerEventData eventData);
    }
}
