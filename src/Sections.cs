/*
 * Spawns Count copies of Section as children of the slider, one slider-width / Count apart, from
 * the right edge leftward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sections : MonoBehaviour
{
    public Slider Slider;
    public GameObject Section;
    public int Count;
    void Start()
    {
        float SliderRightSideX = Slider.gameObject.GetComponent<RectTransform>().anchoredPosition.x + Slider.gameObject.GetComponent<RectTransform>().rect.width/2;
        float SectionWidthX = Slider.gameObject.GetComponent<RectTransform>().rect.width / Count;
        for (int i = 0; i < Count; i++)
        {
            GameObject obj = Instantiate(Section, Slider.transform);
            Debug.Log(Slider.gameObject.GetComponent<RectTransform>().anchoredPosition.x);
            Debug.Log(SliderRightSideX);
            // Index 0 sits at the right edge; positions mix rect-space values with world position.
            obj.gameObject.transform.position = new Vector2(SliderRightSideX - (SectionWidthX * i), obj.gameObject.transform.position.y);
        }
    }
}
