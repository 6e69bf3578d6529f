// Stand-in for the engine's UI components: they hold their values and draw nothing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    /// <summary>Keeps value within 0 and maxValue, as the engine's slider does.</summary>
    public class Slider : Behaviour
    {
        float m_value, m_maxValue = 1;
        public float maxValue { get => m_maxValue; set { m_maxValue = value; this.value = m_value; } }
        public float value { get => m_value; set => m_value = System.Math.Clamp(value, 0, System.Math.Max(0, m_maxValue)); }
    }
}
