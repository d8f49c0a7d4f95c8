/*
 * Holds text-to-speech voice settings for one speaker, for either of two providers chosen by Type.
 * Odin attributes show only the fields of the chosen provider in the inspector. The Tencent
 * speaker and emotion dropdowns are filled lazily from VoiceConfig and cached per instance.
 * CheckIsEquals compares two settings objects by their provider's fields only. ToString joins the
 * XunFei fields.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

// 配置　“发音人”　的参数（语音合成）
[LabelText("语音数据配置")]
public class SpeakRoleParames: MOD_ES3Data
{
    /// <summary>
    /// None has no case in CheckIsEquals, so two objects with Type None never compare equal.
    /// </summary>
    public enum EType
    {
        None = 0, 
        [LabelText("科大讯飞")]
        XunFei = 1,
        [LabelText("腾讯云")]
        Tencent = 2,
    }

    [LabelText("发音类型")]
    public EType Type = EType.XunFei;

    [LabelText("发音人"), ShowIf("@Type==EType.XunFei")]
    public TTS.ESpeaker speaker;

    [LabelText("语速"), Range(0, 10), ShowIf("@Type==EType.XunFei")]
    public int speed  = 5;

    [LabelText("语调"), ShowIf("@Type==EType.XunFei")]
    public int pitch = 50;
    
    /// <summary>
    /// Both volumes are constant properties, so they always match in CheckIsEquals and can't be set
    /// in the inspector.
    /// </summary>
    public int volume => 10;

    #region 腾讯云

    /// <summary>
    /// The dropdown stores the int key of VoiceConfig's SpeakDict_Tencent and shows its value as
    /// the label.
    /// </summary>
    [LabelText("发音人"), ValueDropdown("GetSpeakerNames"), ShowIf("@Type==EType.Tencent")]
    public int TSpeaker = 10510000;

    [LabelText("语速"), Range(-2,6), ShowIf("@Type==EType.Tencent")]
    public float TSpeed = 0;
    
    public int TVolume => 8;

    [LabelText("情感"), ValueDropdown("GetEmotionCategorys"), ShowIf("@Type==EType.Tencent")]
    public string EmotionCategory = "neutral";

    [LabelText("情感程度(50-200)"), Range(50, 200), ShowIf("@Type==EType.Tencent")]
    public int EmotionIntensity = 100;
    

    private ValueDropdownList<int> _cacheSpeakerNames = null;

    public ValueDropdownList<int> GetSpeakerNames()
    {
        // The cache is rebuilt while null or empty, so an empty config is read again on each call
        // until it has entries.
        if (_cacheSpeakerNames == null || _cacheSpeakerNames.Count == 0)
        {
            _cacheSpeakerNames = new ValueDropdownList<int>();
            foreach (var speaker in VoiceConfig.Instance.SpeakDict_Tencent)
            {
                // ValueDropdownList.Add takes the label first and the stored value second.
                _cacheSpeakerNames.Add(speaker.Value, speaker.Key);
            }
        }
        
        return _cacheSpeakerNames;
    }

    private ValueDropdownList<string> _cacheEmotionCategorys = null;
    public ValueDropdownList<string> GetEmotionCategorys()
    {
        if (_cacheEmotionCategorys == null || _cacheEmotionCategorys.Count == 0)
        {
            _cacheEmotionCategorys = new ValueDropdownList<string>();
            foreach (var category in VoiceConfig.Instance.EmotionCategory_Tencent)
            {
                _cacheEmotionCategorys.Add(category.Value, category.Key);
            }
        }
        
        return _cacheEmotionCategorys;
    }

    #endregion

   
    public string GetSpeakerRole()
    {
        return speaker.ToString();
    }

    public override string ToString()
    {
        // Parts are joined with no separator. For example, speaker "X", volume 10, speed 5 and
        // pitch 50 give "X10550".
        return GetSpeakerRole() + volume + speed + pitch;
    }

    /// <summary>
    /// 检测是否两个发音类型一致的
    /// </summary>
    /// <param name="equalsValue"></param>
    /// <returns></returns>
    public bool CheckIsEquals(SpeakRoleParames equalsValue)
    {
        if (equalsValue == null)
        {
            return false;
        }

        if (Type != equalsValue.Type)
        {
            return false;
        }

        // Type has already been checked equal here, so switching on either object's Type is the
        // same. Tencent speed is compared as a float with ==.
        switch (equalsValue.Type)
        {
            case EType.XunFei:
                return speaker == equalsValue.speaker && volume == equalsValue.volume &&
                       speed == equalsValue.speed &&
                       pitch == equalsValue.pitch;
            case EType.Tencent:
                return TSpeaker == equalsValue.TSpeaker && TVolume == equalsValue.TVolume && TSpeed == equalsValue.TSpeed && EmotionIntensity == equalsValue.EmotionIntensity && EmotionCategory == equalsValue.EmotionCategory;
            default:
                return false;
    }
    }


}
