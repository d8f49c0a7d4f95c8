/*
 * Shows a page number by selecting the sprite at that index on ImageSwitch_Num.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPageNumElement : MonoBehaviour
{
    public UIImageSwitch ImageSwitch_Num;

    //填充方法
    public void Fresh(int num)
    {
        ImageSwitch_Num.SetImage(num);
    }

    public void Awake()
    {
        ImageSwitch_Num = transform.Find("ImageSwitch_Num").GetComponent<global::UIImageSwitch>();
    }
}
