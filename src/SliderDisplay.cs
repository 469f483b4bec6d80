/*
 * Copies five fill values into five UI sliders each frame. Ship sets these fills, so the sliders
 * show its values from the most recent frame in which both scripts have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderDisplay : MonoBehaviour
{
    public Slider Ammunition;
    public Slider Rockets;
    public Slider Shield;
    public Slider Boost;
    public Slider Fuel;

    public float ammunitionFill;
    public float rocketFill;
    public float shieldFill;
    public float boostFill;
    public float fuelFill;

    // Update is called once per frame
    void Update()
    {
        Ammunition.value = ammunitionFill;
        Rockets.value = rocketFill;
        Shield.value = shieldFill;
        Boost.value = boostFill;
        Fuel.value = fuelFill;

    }
}
