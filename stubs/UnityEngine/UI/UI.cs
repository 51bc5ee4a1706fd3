// Stand-in for the Unity engine's UI parts: each holds its values and draws nothing. Not Unity's
// code.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public TextAnchor alignment;
    }

    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>
    /// The host wires onClick and calls it for a press while the button is interactable.
    /// </summary>
    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }

    public class Slider : Component
    {
        public float maxValue = 1;
        float current;

        /// <summary>
        /// Clamped to the range from 0 to maxValue.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = Math.Min(Math.Max(value, 0), maxValue); }
        }
    }

    public class ScrollRect : Component
    {
        public float horizontalNormalizedPosition;
    }

    public class GridLayoutGroup : Component
    {
        public Vector2 cellSize;
    }
}
