/*
 * Page indicator dot whose Fresh turns the selected highlight image on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPagePointElement : MonoBehaviour
{
    public Image Image_Selected;

    //填充方法
    public void Fresh(bool isSelected)
    {
        Image_Selected.gameObject.SetActive(isSelected);
    }

    public void Awake()
    {
        Image_Selected = transform.Find("Image_Selected").GetComponent<Image>();
    }
}
