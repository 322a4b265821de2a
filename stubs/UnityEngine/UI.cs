// Stand-in for the Unity engine's UI, not the engine itself: the controls' values that the game's
// scripts set and read. Nothing is drawn; the host reads them to show the screen.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float minValue = 0;
        public float maxValue = 1;
        float current;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1);
    }
}
