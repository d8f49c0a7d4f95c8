/*
 * Spaces out a UI Text's characters. AddSpace waits for the end of the frame, strips every space
 * from the text and puts Count spaces between each pair of remaining characters. The language type
 * picks which toggle decides whether this happens, and calls closer than debounceTime to the last
 * accepted one are dropped.
 */
using System;
using System.Text;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class TextAddSpace : MonoBehaviour
{
    [LabelText("空格个数")]
    public int Count;

    [LabelText("字母语言添加空格")]
    public bool IsEnglishOpen;

    [LabelText("非字母语言添加空格")]
    public bool IsChineseOpen = true;
    
    private float lastClickTime;
    private float debounceTime = 0.1f;
    private bool isRunning;

    public async void AddSpace(Text self)
    {
        float currentTime = Time.time;

        if (isRunning || currentTime - lastClickTime < debounceTime)
        {
            return;
        }

        await new WaitForEndOfFrame();

        lastClickTime = currentTime;

        TryAddSpacesToText(self);
    }

    private void TryAddSpacesToText(Text self)
    {
        isRunning = true;
        
        if (ShouldAddSpaces())
        {
            // Stripping first keeps repeated calls from piling up spaces: "A B" with Count 1
            // becomes "AB", then "A B". A negative Count makes the string constructor below throw.
            self.text = self.text.Replace(" ", "");
            var content = self.text;
            var stringBuilder = new StringBuilder();
            string spaces = new string(' ', Count);
            
            for (int i = 0; i < content.Length; i++)
            {
                stringBuilder.Append(content[i]);
                if (i != content.Length - 1)
                {
                    stringBuilder.Append(spaces); 
                }
            }
            
            self.text = stringBuilder.ToString();
        }

        isRunning = false;
    }

    private bool ShouldAddSpaces()
    {
        if (Singleton<LocalizationHandler>.Instance.IsLetterLanguage)
        {
            return IsEnglishOpen;
        }
        return IsChineseOpen;
    }

}
