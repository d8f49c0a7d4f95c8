/*
 * Shows one growth pip as either a filled or an empty image; Fresh enables exactly one of the two.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkillGrowthElement : MonoBehaviour
{
    public Image Image_Blue;
    public Image Image_Empty;
    public void Fresh(bool notEmpty)
    {
        Image_Blue.enabled = notEmpty;
        Image_Empty.enabled = !notEmpty;
    }
    public void Awake()
    {
        this.Image_Blue = ((Component) this.gameObject.transform.Find("Image_Blue")).GetComponent<Image>();
        this.Image_Empty = ((Component) this.gameObject.transform.Find("Image_Empty")).GetComponent<Image>();
    }

}
