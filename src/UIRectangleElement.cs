/*
 * Shows one sprite from its image switch and stores an Index for callers. Fresh sets both, with
 * index defaulting to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRectangleElement : MonoBehaviour
{
    public int Index;
    public UIImageSwitch ImageSwitch_Sprite;
    public Button Button_Clcik;

    public void Fresh(int sprite, int index = 0)
    {
        ImageSwitch_Sprite.SetImage(sprite);
        Index = index;
    }

    public void Awake()
    {
        ImageSwitch_Sprite = transform.Find("ImageSwitch_Sprite").GetComponent<UIImageSwitch>();
        Button_Clcik = transform.Find("Button_Clcik").GetComponent<Button>();
    }
}
