/*
 * On Awake, applies the RTELayoutConfig entry for Type to a TextMeshProUGUI on the same object: it
 * sets the entry's TextSize when IsUseFront is set, and the shared TextColor when IsUseColor is
 * set.
 */
using UnityEngine;
using TMPro;

public class TextFont : MonoBehaviour
{
    public ERTETextType Type;

    public bool IsUseColor = true;
    public bool IsUseFront = true;

    private void Awake()
    {
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();
        RTELayoutConfig.TextFontData data = RTELayoutConfig.Instance.GetTextData(Type);
        if (text != null)
        {
            if (IsUseFront)
            {
                text.fontSize = data.TextSize;
            }
            if (IsUseColor)
            {
                text.faceColor = RTELayoutConfig.Instance.TextColor;
            }
        }
    }
}
