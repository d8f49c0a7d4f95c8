/*
 * Defines inspector-edited story data: a container pairs a BGM with an ordered list of timed
 * entries, each with a description key, speaker options and an optional CG.
 */
using System;
using System.Collections.Generic;
using System.Security;
using NPOI.SS.Formula.Functions;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class StoryCGShowData : MOD_ES3Data
{
    public enum EType
    {
        None,
        LeftToRight,
        RightToLeft,
        FromNearToFar,
        NoPlayAnim,
    }
    public EType Type;

    public Texture Tex;
    public AudioClipData BGM;
    public float Duartion = 10f;
}
public class StoryTimeInfoData : MOD_ES3Data
{
    /// <summary>
    /// The inspector hides this toggle once an override speaker is set, and hides the override
    /// while this is true, so only one is edited.
    /// </summary>
    [LabelText("关闭发音人")]
    [ShowIf("@string.IsNullOrEmpty(OverrideSpeaker)")]
    public bool IsCloseSpeak;



    [LabelText("重载发音人")]
    [ShowIf("@IsCloseSpeak==false")]
    [ValueDropdown("@MODHelper.AllSpeakers")]
    public string OverrideSpeaker;

    
    public StoryCGShowData CG;
    

    public LocalizationKeyData Localization_Desc = new LocalizationKeyData();
    
    public float Duartion = 5f;
}
public class MutiStoryTimeInfoData
{
    public AudioClipData BGM;
    public List<StoryTimeInfoData> Infos =new List<StoryTimeInfoData>();
}
