/*
 * Holds a reference to an audio clip by category and key, and loads it through the shared lookup
 * in the base class. It can also work backwards from a clip placed in the preview field to find
 * which category holds that clip. Loading fills Clip, and setting Clip starts the reverse search,
 * which writes ReferenceType and Key when it finds a match.
 */
using System.Reflection;
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class AudioResourceReference : BaseResourceReference
{
    [LabelText("音频类型")]
    public EAudioReferenceType ReferenceType;

    [LabelText("预览")]
    [OnValueChanged("ReverseAssignment", false)]
    [ES3NonSerializable]
    public AudioClip Clip;

    public override int GetReferenceType()
    {
        return (int)ReferenceType;
    }

    public override EResourceType GetResourceType()
    {
        return EResourceType.Audio;
    }

    [Button("加载资源")]
    public async void LoadAudioClip()
    {
        // Nothing is loaded without both a key and a category, so Clip keeps its current value.
        if (string.IsNullOrEmpty(Key) || ReferenceType == EAudioReferenceType.None)
        {
            return;
        }

        // No type or key is passed, so GetRes falls back to this object's ReferenceType and Key.
        await GetRes((o) => Clip = o as AudioClip);
    }

    public override async void ReverseAssignment()
    {
        if (Clip == null)
        {
            return;
        }

        var referenceTypeArray = typeof(EAudioReferenceType).GetFields(BindingFlags.Public | BindingFlags.Static);

        AudioClip selectObj = null;
        // The loop starts at 1, so the first field GetFields returns is never tried as a category.
        for (int i = 1; i < referenceTypeArray.Length; i++)
        {
            var tarValue = (int)referenceTypeArray[i].GetValue(null);
            // Each call looks up the clip's asset name with reverse set, so the base-class cache
            // only answers when the same category and name were the last lookup.
            await GetRes((o) => selectObj = o as AudioClip, tarValue, Clip.name,true);

            if (selectObj != null)
            {
                // The first category that yields a clip wins, and later categories are not
                // searched.
                ReferenceType = (EAudioReferenceType)tarValue;
                Key = Clip.name;
                break;
            }
        }
    }
}
