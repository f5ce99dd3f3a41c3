// Stand-in for the Unity engine's UI components. Nothing is drawn; the host prints them.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Dropdown : Selectable
    {
        /// <summary>
        /// Setting value raises nothing here. Unity's setter also invokes onValueChanged.
        /// </summary>
        public int value;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
    }
}
