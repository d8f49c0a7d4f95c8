/*
 * Shows or hides four optional arrow objects so that each one appears only while the ScrollRect on
 * the same GameObject can still scroll that way. Start looks up the ScrollRect and hides every
 * assigned arrow. After that, FixedUpdate re-evaluates all arrows on each physics step. Any axis
 * the ScrollRect does not enable is skipped, so its arrows keep their last state.
 */
using UnityEngine;
using UnityEngine.UI;

//ScrollView向上向下拖拽返回最上最下时会有多余的距离，如果对精准度要求较高剔除超出可拖动范围
public class ScrollRectArrowTool : MonoBehaviour
{
    [HideInInspector]
    public ScrollRect ScrollRect;//记录子物体的滚动控件  
    public GameObject UpArrow;//记录子物体的箭头按钮  
    public GameObject DownArrow;
    public GameObject LeftArrow;
    public GameObject RightArrow;

    /// <summary>
    /// Minimum amount, in rect units, by which content must exceed the viewport before any arrow on
    /// that axis can appear.
    /// </summary>
    public const float ScrollDamping = 5f;//计算误差值

    void Start()
    {
        ScrollRect = GetComponent<ScrollRect>();

        if (UpArrow != null)
            UpArrow.gameObject.SetActive(false);

        if (DownArrow != null)
            DownArrow.gameObject.SetActive(false);

        if (LeftArrow != null)
            LeftArrow.gameObject.SetActive(false);

        if (RightArrow != null)
            RightArrow.gameObject.SetActive(false);
    }

    private void FixedUpdate()
    {
        if (ScrollRect != null)
        {
            UpdateArrowState();
        }
    }

    protected void UpdateArrowState()
    {
        if (ScrollRect.vertical == true)//判断是否启用垂直滚动。  
        {
            // For example, content 500 tall in a viewport 497 tall overflows by 3, which is under
            // 5, so both vertical arrows are hidden.
            if ((ScrollRect.content.rect.height - ScrollRect.viewport.rect.height) >= ScrollDamping)//判断子物体是否填充到整个父物体  
            {
                // The normalized position is 1 at the top and 0 at the bottom, so above 0.9 the
                // view counts as at the top.
                if (ScrollRect.verticalNormalizedPosition > 0.9f)
                {
                    if (UpArrow != null)
                        UpArrow.gameObject.SetActive(false);
                }
                else
                {
                    if (UpArrow != null)
                        UpArrow.gameObject.SetActive(true);
                }

                //判断子物体是否在最下端  
                if (ScrollRect.verticalNormalizedPosition < 0.1f)
                {
                    if (DownArrow != null)
                        DownArrow.gameObject.SetActive(false);
                }
                else
                {
                    if (DownArrow != null)
                        DownArrow.gameObject.SetActive(true);
                }
            }
            else //隐藏箭头按钮  
            {
                if (UpArrow != null)
                    UpArrow.gameObject.SetActive(false);

                if (DownArrow != null)
                    DownArrow.gameObject.SetActive(false);
            }
        }

        if (ScrollRect.horizontal == true)
        {
            if ((ScrollRect.content.rect.width - ScrollRect.viewport.rect.width) >= ScrollDamping)
            {
                // This axis uses tighter 0.05 and 0.95 margins, with 1 meaning scrolled fully
                // right.
                if (ScrollRect.horizontalNormalizedPosition > 0.95f)
                {
                    if (RightArrow != null)
                        RightArrow.gameObject.SetActive(false);
                }
                else
                {
                    if (RightArrow != null)
                        RightArrow.gameObject.SetActive(true);
                }

                if (ScrollRect.horizontalNormalizedPosition < 0.05f)
                {
                    if (LeftArrow != null)
                        LeftArrow.gameObject.SetActive(false);
                }
                else
                {
                    if (LeftArrow != null)
                        LeftArrow.gameObject.SetActive(true);
                }
            }
            else 
            {
                if (LeftArrow != null)
                    LeftArrow.gameObject.SetActive(false);
                if (RightArrow != null)
                    RightArrow.gameObject.SetActive(false);
            }

        }

        
    }
}
