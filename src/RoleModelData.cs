/*
 * Describes one character model as sheet data: its name and speaker, sprite animations with a
 * default and speed, footstep sounds per move type, head icons, death effects, and anchor offsets
 * for shadow, collider and attachment points. The base class saves it under the Game/RoleModel
 * folder using the name from GetConfigName. Save also refreshes the creator's model name list when
 * a creator project is open. GetRoleSavePath builds the matching text file path, and the Odin
 * attributes and dropdown callbacks shape how the record is edited.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cysharp.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;
using BaseOption = GamePlayEvent.BaseOption;
using Random = UnityEngine.Random;

/// <summary>
/// 人物模型数据
/// </summary>
[Serializable]
[LabelText("人物模型配置")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class RoleModelData: BaseSheetData
{
    /// <summary>
    /// Folder under the asset root for these records; GetFolderName hands it to the base save and
    /// GetRoleSavePath uses it.
    /// </summary>
    [ES3NonSerializable]
    public const string FolderName = "Game/RoleModel";
    
    [ES3NonSerializable]
    public static string SaveModelObjKey = "RoleModel";
    
    [TabGroup("基础配置")]
    [LabelText("人物模型名称")]
    public string ModelName;
    
    [TabGroup("基础配置")]
    [LabelText("NPC发音人")]
    [ValueDropdown("@MODHelper.AllSpeakers")]
    public string Speaker;
    
    /// <summary>
    /// Always hidden in the inspector.
    /// </summary>
    [TabGroup("动画配置")]
    [LabelText("当前播放动画")]
    [ShowIf("@false")] 
    public string CurrentPlayAnimKey;
    
    [TabGroup("动画配置")]
    [LabelText("创建时播放动画")]
    public bool IsAwakePlay;
    
    [TabGroup("动画配置")]
    [LabelText("随机噪声")]
    public bool IsRandomNoise;
    
    [TabGroup("预览")]
    [LabelText("预览的动画名称")]
    [ValueDropdown("GetCanPreAnimList")]
    public string PreAnimName;

    /// <summary>
    /// Hidden and excluded from ES3 saving, so a loaded record starts with it false.
    /// </summary>
    [TabGroup("动态数据")]
    [HideInInspector][ES3NonSerializable]
    public bool IsRefshEditorAnim = false;
    
    /// <summary>
    /// New records start with walk and run entries; walk repeats its footstep every 0.6 seconds and
    /// run every 0.4, both at full volume with no fade.
    /// </summary>
    [TabGroup("移动音效")]
    [LabelText("动作列表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<RoleMoveStateData> MoveStates = new List<RoleMoveStateData>()
    {
        new RoleMoveStateData()
        {
            MoveType = ERoleMoveType.Walk,
            MoveSound = new SoundPlayData()
            {
                IntervalTime = 0.6f,
                AudioData = new AudioClipData()
                {
                    AudioReference = new AudioResourceReference()
                    {
                        ReferenceType = EAudioReferenceType.Sound,
                        Key = "FOOTSTEP_Trainers_Wood_Boards_Walk_RR1_mono"
                    },
                    Volume = 1,
                    FadeTime = 0
                }
            }
        },
        new RoleMoveStateData()
        {
            MoveType = ERoleMoveType.Run,
            MoveSound = new SoundPlayData()
            {
                IntervalTime = 0.4f,
                AudioData = new AudioClipData()
                {
                    AudioReference = new AudioResourceReference()
                    {
                        ReferenceType = EAudioReferenceType.Sound,
                        Key = "FOOTSTEP_Trainers_Wood_Boards_Walk_RR6_mono"
                    },
                    Volume = 1,
                    FadeTime = 0
                }
            }
        }
    };

    

    [TabGroup("基础配置")]
    [LabelText("头像数据")]
    public List<HeadIconData> HeadIcons = new List<HeadIconData>();
    
    /// <summary>
    /// Always hidden in the inspector.
    /// </summary>
    [ShowIf("@false")]
    public List<HangingPointData> PointPosDatas = new List<HangingPointData>();


    [TabGroup("动画配置")]
    [LabelText("动画列表")]
    public List<SpriteAnimationData> AnimationList = new List<SpriteAnimationData>();

    /// <summary>
    /// Chosen from the factory's role animation list, not from this record's AnimationList.
    /// </summary>
    [TabGroup("动画配置")]
    [LabelText("默认动画名称")]
    [ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
    public string DefaultName = "idle";
    
    [TabGroup("动画配置")]
    [LabelText("动画速度")]
    public float AnimSpeed = 1;

    [TabGroup("死亡表现")]
    [LabelText("效果列表")]
    public List<BaseOption> DeathOpts = new List<BaseOption>();
    
    [TabGroup("位置信息")]
    [LabelText("阴影大小")]
    public Vector2 ShadowSize =  Vector2.one;
    
    [TabGroup("位置信息")]
    [LabelText("阴影位置")]
    public Vector2 ShadowPos = Vector2.zero;
    
    [TabGroup("位置信息")]
    [LabelText("身后点位置")] 
    public Vector2 BackPos = new Vector2(-0.3f,0.36f);
    
    [TabGroup("位置信息")]
    [LabelText("脚下位置")]
    public Vector2 BasePos = Vector2.zero;
    
    [TabGroup("位置信息")]
    [LabelText("中心位置")]
    public Vector2 CenterPos = new Vector2(0,0.45f);
    
    [TabGroup("位置信息")]
    [LabelText("前方位置")]
    public Vector2 FrontPos = new Vector2(0.3f,0.344f);
    
    [TabGroup("位置信息")]
    [LabelText("头顶位置")]
    public Vector2 HeadPos = new Vector2(0f,0.9f);

    [TabGroup("位置信息")]
    [LabelText("人物碰撞盒大小")]
    public Vector2 ModelBoxColiderSize = new Vector2(0.6f,0.9f);

    [TabGroup("位置信息")]
    [LabelText("人物碰撞盒中心点")]
    public Vector2 ModelBoxColiderCenter = new Vector2(0,0.45f);
    
    [TabGroup("位置信息")]
    [LabelText("查看预览信息")]
    public bool IsShowPre = true;

    public override string GetFolderName()
    {
        return FolderName;
    }
    
    /// <summary>
    /// An empty ModelName yields a random number from 1 to int.MaxValue minus one, because integer
    /// Random.Range excludes its upper bound, so each call gives a different name; otherwise the
    /// name goes through GameHelper.ToPinYin.
    /// </summary>
    public override string GetConfigName()
    {
        if (string.IsNullOrEmpty(ModelName) )
        {
            return Random.Range(1, int.MaxValue).ToString();
        }
        return GameHelper.ToPinYin(ModelName);
    }

    public override  void Save()
    {
        // The name list refresh runs after the base save, and only when a creator project manager
        // exists.
        base.Save();
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            CreatorHelper.ModuleEditorInfo.FreshRoleModelNames();
        }
    }
    /// <summary>
    /// Declared async void, so callers cannot wait for the save to finish.
    /// </summary>
    public async void EditorSave()
    {
      await  MODHelper.SaveTable(GetFolderName(),this);
    }

    public string GetRoleSavePath()
    {
        string path = string.Empty;
        // Example: a config name abc gives the creator asset root followed by
        // /Game/RoleModel/abc.txt.
        string dirPath = MODHelper.GetCreateAssetPath(CreatorHelper.CreatorMode) + "/" + GetFolderName();
        
        // A missing folder returns an empty string and nothing is created; with an empty ModelName
        // the file name is random and differs on each call.
        if (!Directory.Exists(dirPath))
        {
           return path;
        }
     
        path = dirPath + "/"+GetConfigName()+".txt";

        return path;
    }
    
    /// <summary>
    /// Supplies the PreAnimName dropdown with each animation's Key in list order; a null list gives
    /// an empty dropdown.
    /// </summary>
    public List<string> GetCanPreAnimList()
    {
        List<string> tmpList = new List<string>();
        
        if (AnimationList != null)
        {
            for (var i = 0; i < AnimationList.Count; i++)
            {
                SpriteAnimationData tmpAnim = AnimationList[i];
                tmpList.Add(tmpAnim.Key);
            }  
        }
       
        return tmpList;
    }
}
