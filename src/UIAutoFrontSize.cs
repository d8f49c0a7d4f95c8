/*
 * Each frame, sets the Text's font size from the saved "MapPanelSize" preference, added to a base
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAutoFrontSize : MonoBehaviour
{
    public Vector2 SizeRange;
    public int OrginFrontSize = 14;
    public Text TextCompent;

    public void Awake()
    {
        // Always replaces the inspector value with the Text on this object.
        TextCompent = gameObject.GetComponent<Text>();
    }

    public void LateUpdate()
    {
        float gaugeValue = PlayerPrefs.GetFloat("MapPanelSize", 0f);
        // Example: range (-2, 6) and preference 0.5 give 2, so with base 14 the font size is 16;
        // with no saved preference the value is SizeRange.x.
        float size = Mathf.Lerp(SizeRange.x, SizeRange.y, gaugeValue);
        TextCompent.fontSize = Mathf.RoundToInt(size) + OrginFrontSize;
    }
}
