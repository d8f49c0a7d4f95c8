/*
 * Tints the Image on the same object once in Awake, using a color from RTELayoutConfig picked by
 * ColorType. Without an Image nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageColor : MonoBehaviour
{
    public ERTELaoutColorType ColorType = ERTELaoutColorType.Window;

    void Awake()
    {
        Image image = gameObject.GetComponent<Image>();
        if (image != null)
        {
            // Any ColorType not listed below keeps new Color(), which is fully transparent black.
            Color color = new Color();
            switch (ColorType)
            {
                // None shares the window background color.
                case ERTELaoutColorType.None:
                case ERTELaoutColorType.Window:
                    color = RTELayoutConfig.Instance.BgColor;
                    break;
                case ERTELaoutColorType.Directory:
                    color = RTELayoutConfig.Instance.DirColor;
                    break;
                case ERTELaoutColorType.Selection:
                    color = RTELayoutConfig.Instance.SelectColor;
                    break;
            }

            image.color = new Color(color.r, color.g, color.b, color.a);
        }
    }
}
