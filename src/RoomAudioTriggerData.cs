/*
 * One background-music override entry: AudioTrigger.PlayBgm plays its Audio when its conditions
 * pass for the map hero and no earlier entry passed. Audio starts as a Bgm-type reference.
 */
using System.Collections.Generic;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// 背景音乐触发器
/// </summary>
[LabelText("背景音乐触发器")]
public class RoomAudioTriggerData : MOD_ES3Data
{
    
    /// <summary>
    /// Reading rebuilds the cached list from ConfigChecks through GameHelper, and assigning merges
    /// the given checks into ConfigChecks, which is the list that gets saved.
    /// </summary>
    [ObsoleteRead]
    public List<IBranchCheck> Checks
    {
        get
        {
            GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
            return _cachChecks;
        }
        set
        {
            ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
        }
    }
    [LabelText("检测条件")]
    public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();
    
    /// <summary>
    /// Excluded from ES3 saves, so after loading it holds only what the Checks getter rebuilds.
    /// </summary>
    [ES3NonSerializable]
    private List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
    
    /// <summary>
    /// 背景音乐
    /// </summary>
    [LabelText("背景音乐")]
    public AudioClipData Audio = new AudioClipData()
    {
        AudioReference = new AudioResourceReference()
        {
            ReferenceType = EAudioReferenceType.Bgm,
        }
    };
}
