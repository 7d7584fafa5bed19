// Stand-in for Unity's UI: a text and a slider, with nothing drawn.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Slider : Component
{
    public float minValue;
    public float maxValue = 1;
    float current;

    public float value
    {
        get { return current; }
        set { current = Mathf.Clamp(value, minValue, maxValue); }
    }
}
