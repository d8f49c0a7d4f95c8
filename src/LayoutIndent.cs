/*
 * In Awake, copies the configured indent into the left padding and the vertical space into the
 * spacing of a horizontal or vertical layout group on the same object, if one exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutIndent : MonoBehaviour
{
    void Awake()
    {
        HorizontalOrVerticalLayoutGroup layoutGroup = gameObject.GetComponent<HorizontalOrVerticalLayoutGroup>();
        if (layoutGroup != null)
        {
            layoutGroup.padding.left = RTELayoutConfig.Instance.Indent;
            layoutGroup.spacing      = RTELayoutConfig.Instance.VerticalSpace;
        }
    }
}
