/*
 * Writes each argument's ToString into the Text at the same position. Extra arguments are ignored,
 * extra Texts keep their text, and a null argument throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多文本件显示
/// </summary>
public class UITextValueElement : MonoBehaviour
{
    public List<Text> Texts = new List<Text>();

    public void SetValue(params object[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (i < Texts.Count)
            {
                Texts[i].text = args[i].ToString();
            }
        }

    }
}
