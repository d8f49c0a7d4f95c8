/*
 * Watches a Text and, whenever its string changes, cuts text that overflows the rect's height and
 * ends it with "...".
 */
using UnityEngine;
using UnityEngine.UI;

public class TextWithBestFitOverflowWithEllipsis : MonoBehaviour
{
    public Text textComponent;             // 要检测的 Text 组件
    public RectTransform textRectTransform; // Text 的 RectTransform
    private string originalText;            // 保存原始文本
    /// <summary>
    /// Guards CheckForEllipsis against running inside itself.
    /// </summary>
    private bool isChecking = false;        // 防止在循环中频繁检查

    void Start()
    {
        if (textComponent == null)
        {
            textComponent = GetComponent<Text>();
        }

        if (textComponent == null)
        {
            return;
        }

        // Overwrites any inspector value with the Text's own RectTransform.
        textRectTransform = textComponent.GetComponent<RectTransform>(); // 获取 RectTransform
        originalText = textComponent.text; // 保存原始文本
        ApplyBestFit();                      // 初始计算 Best Fit
    }

    void Update()
    {
        if (textComponent == null) return;

        // 监测 Text 组件是否有变化
        if (textComponent.text != originalText)
        {
            // 文本发生变化，重新计算
            originalText = textComponent.text;
            // Setting the truncated text also triggers this branch on the next Update, so the
            // shortened string becomes originalText and is checked again.
            ApplyBestFit();
        }
    }

    // 手动计算文本适应大小
    void ApplyBestFit()
    {
        if (textComponent == null) return;

        // 强制更新 Canvas 和布局
        Canvas.ForceUpdateCanvases();

        // 检测是否有文本溢出，并进行截断
        CheckForEllipsis();
    }

    // 检测文本溢出并添加省略号
    void CheckForEllipsis()
    {
        if (isChecking) return; // 如果已经在检查中，避免重复调用
        isChecking = true;

        if (textComponent.preferredHeight > textRectTransform.rect.height)
        {
            // 找到可见的字符数
            int fittingCharacterCount = textComponent.cachedTextGenerator.characterCountVisible;

            // 如果可见字符数小于文本长度，说明有溢出
            if (fittingCharacterCount < originalText.Length)
            {
                // 截断文本并添加省略号
                string truncatedText = originalText.Substring(0, Mathf.Max(0, fittingCharacterCount - 3)) + "...";
                textComponent.text = truncatedText;
            }
        }

        isChecking = false; // 重置检查状态
    }
}
