/*
 * Shows a value on a slider and colours its fill from a gradient by how full the slider is.
 * SetMaxhealth keeps that fraction, so 50 of 100 becomes 100 of 200.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{

    public Slider slider;
    public Image fill;
    public Gradient gradient;

    public void SetMaxhealth(float newMax) {
        float ratio = slider.normalizedValue;
        slider.maxValue = newMax;
        this.SetHealth(newMax * ratio);
    }

    public void SetHealth(float val) {
        this.slider.value = val;
        this.fill.color = this.gradient.Evaluate(this.slider.normalizedValue);
    }
}
