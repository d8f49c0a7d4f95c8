/*
 * Marks a skill square with one coloured image: gray for unlearned, white for normal, blue for
 * pro. Each of these three states turns on its image and turns the other two off, while None and
 * any other value leave the images as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterSkillInfoSquareElement : MonoBehaviour
{
    public void FreshView(EUICharacterSkillInfoSquareElementShowType elementShowType)
    {
        switch (elementShowType)
        {
            // Changes nothing, so whichever image was active before stays visible.
            case EUICharacterSkillInfoSquareElementShowType.None:
                break;
            case EUICharacterSkillInfoSquareElementShowType.Unlearned:
                Image_Gray.gameObject.SetActive(true);
                Image_White.gameObject.SetActive(false);
                Image_Blue.gameObject.SetActive(false);
                break;
            case EUICharacterSkillInfoSquareElementShowType.Normal:
                Image_Gray.gameObject.SetActive(false);
                Image_White.gameObject.SetActive(true);
                Image_Blue.gameObject.SetActive(false);
                break;
            case EUICharacterSkillInfoSquareElementShowType.Pro:
                Image_Gray.gameObject.SetActive(false);
                Image_White.gameObject.SetActive(false);
                Image_Blue.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    #region 自动生成
    public Image Image_Gray;
    public Image Image_White;
    public Image Image_Blue;

    /// <summary>
    /// Looks up the three images by child name when the component wakes.
    /// </summary>
    public void Awake()
    {
        Image_Gray = transform.Find("Image_Gray").GetComponent<Image>();
        Image_White = transform.Find("Image_White").GetComponent<Image>();
        Image_Blue = transform.Find("Image_Blue").GetComponent<Image>();
    }
	#endregion
}
