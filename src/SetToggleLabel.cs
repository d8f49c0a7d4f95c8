/*
 * Colors Label from TargetToggle when SetLabel is called: NotSelect while the toggle is on, Select
 * while it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetToggleLabel : MonoBehaviour
{
    public Text Label;
    public Toggle TargetToggle;
    public Color Select;
    public Color NotSelect;

    public void SetLabel()
    {
        if (TargetToggle.isOn)
        {
            Label.color = NotSelect;
        }
        else
        {
            Label.color = Select;
        }
    }
}
