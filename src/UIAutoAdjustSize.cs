/*
 * Each frame, sets this object's uniform scale from the saved "MapPanelSize" preference, which is
 * read as a fraction between the two ends of SizeRange.
 */
using UnityEngine;

public class UIAutoAdjustSize : MonoBehaviour
{
    public Vector2 SizeRange;
    public float OrginSize = 1f;

    public void LateUpdate()
    {
        float gaugeValue = PlayerPrefs.GetFloat ("MapPanelSize", 0f);
        // Scale is Lerp × OrginSize + OrginSize. For example, range (0, 1), preference 0.5 and
        // OrginSize 1 give 1.5.
        transform.localScale = Mathf.Lerp(SizeRange.x, SizeRange.y, gaugeValue) * Vector3.one * OrginSize + new Vector3(OrginSize, OrginSize, OrginSize);
    }
    
}
