// A plain stand-in for Unity's engine (not Unity): the UI components. Nothing is drawn; a Button
// is pressed by invoking its onClick.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Graphic : Behaviour
{
    public Color color = new Color(1, 1, 1, 1);
}

public class Text : Graphic
{
    public string text = "";
}

public class Image : Graphic
{
}

public class Button : Behaviour
{
    public UnityEvent onClick = new UnityEvent();
}

/// <summary>The value stays between minValue and maxValue; a change runs onValueChanged.</summary>
public class Slider : Behaviour
{
    public float minValue, maxValue = 1;
    public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    float value_;

    public float value
    {
        get => this.value_;
        set
        {
            float kept = System.Math.Clamp(value, this.minValue, this.maxValue);
            if (kept != this.value_)
            {
                this.value_ = kept;
                this.onValueChanged.Invoke(kept);
            }
        }
    }

    public float normalizedValue => this.maxValue == this.minValue ? 0 : (this.value - this.minValue) / (this.maxValue - this.minValue);
}

/// <summary>A change of value runs onValueChanged.</summary>
public class Dropdown : Behaviour
{
    public UnityEvent<int> onValueChanged = new UnityEvent<int>();
    int value_;

    public int value
    {
        get => this.value_;
        set
        {
            if (value != this.value_)
            {
                this.value_ = value;
                this.onValueChanged.Invoke(value);
            }
        }
    }
}
