/*
 * Shows a title and a number for a slider. ValueChange takes a float, which matches a slider's
 * value-changed event, and rewrites the number text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SliderScript : MonoBehaviour
{
    public TextMeshProUGUI TitleText;
    public TextMeshProUGUI ValueText;

    public string title;
    public float value;

    // Start is called before the first frame update
    void Start()
    {
        TitleText.text = title;
        ValueText.text = value.ToString();
    }

    public void ValueChange(float val)
    {
        ValueText.text = val.ToString();
    }
}
