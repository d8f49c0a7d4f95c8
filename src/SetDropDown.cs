/*
 * Changes a dropdown's look while its list is open: an object named "Dropdown List" hides the mask
 * and uses the open title colour on start, and restores both when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDropDown : MonoBehaviour
{
    public Image Mask;
    public Text Title;
    public Color ColorClose;
    public Color ColorOpen;

    // Start is called before the first frame update
    public void Start()
    {
        // Only an object with exactly this name reacts, so the script does nothing on objects with
        // any other name.
        if (this.name == "Dropdown List")
        {
            Mask.enabled = false;
            Title.color = ColorOpen;
        }
    }

    public void OnDestroy()
    {
        if (this.name == "Dropdown List")
        {
            Mask.enabled = true;
            Title.color = ColorClose;
        }
    }
}
