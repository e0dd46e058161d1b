// Stand-in for Unity's UI components (UnityEngine.UI): the fields the game's scripts read and write.
// Nothing is drawn; the console Player reads the texts and clicks the buttons.
using UnityEngine.Events;

namespace UnityEngine.UI {

    public class Graphic : MonoBehaviour {
        public Color color = Color.white;

        public RectTransform rectTransform {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic {
        public string text = string.Empty;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
    }

    public class Image : Graphic {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour {
    }

    public class Button : Selectable {
        public class ButtonClickedEvent : UnityEvent {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable {
        public class ToggleEvent : UnityEvent<bool> {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool mIsOn;

        /// <summary>A change raises onValueChanged.</summary>
        public bool isOn {
            get { return mIsOn; }
            set {
                if (mIsOn != value) {
                    mIsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Selectable {
        public float minValue;
        public float maxValue = 1;
        private float mValue;

        /// <summary>Kept between minValue and maxValue.</summary>
        public float value {
            get { return mValue < minValue ? minValue : (mValue > maxValue ? maxValue : mValue); }
            // Unity's setter also raises onValueChanged; this one only stores the raw value.
            set { mValue = value; }
        }
    }

    public class Scrollbar : Selectable {
        /// <summary>
        /// Unity clamps this to 0..1 and raises onValueChanged; here it is a plain field.
        /// </summary>
        public float value;
    }

    public class ContentSizeFitter : MonoBehaviour {
        public enum FitMode {
            Unconstrained,
            PreferredSize
        }

        /// <summary>
        /// Unity's default is Unconstrained, not PreferredSize.
        /// </summary>
        public FitMode verticalFit = FitMode.PreferredSize;
    }

    public class CanvasScaler : MonoBehaviour {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
