/*
 * Defines the buff records that are edited in the Odin inspector and stored as sheet data. Each
 * record is named by its Id and filed under FolderName. ShowIf expressions hide fields that do not
 * apply to the chosen overlay type, effect play type or trigger. At runtime, Fresh fills the
 * non-serialized Icon from IconPath or from IconPathReference. Each buff holds its attribute
 * changes and a list of BuffEventData, and each of those pairs a trigger with checks and effect
 * options.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class BuffTableData : BaseSheetData
    {
        /// <summary>
        /// GetFolderName returns this folder, and GetConfigName gives the Id, so the two together
        /// locate a saved buff record.
        /// </summary>
        public const string FolderName = "Game/Buff";
        
        /// <summary>
        /// ES3NonSerializable keeps the sprite out of the save data. In play mode it stays empty
        /// until FreshIcon assigns it.
        /// </summary>
        [ES3NonSerializable]
        [ShowIf("@UnityEngine.Application.isPlaying == false")] [OnValueChanged("FreshPath")]
        public Sprite Icon;
        
        /// <summary>
        /// When this path is non-empty, FreshIcon loads from it and does not use IconPathReference.
        /// </summary>
        [ShowIf("@UnityEngine.Application.isPlaying == false")]
        public string IconPath;
        
        [TabGroup("基础信息")] [LabelText("Buff Id")]
        public int Id;

        [TabGroup("基础信息")] [LabelText("名字")]
        public LocalizationBuffKeyData Name = new LocalizationBuffKeyData();

        [TabGroup("基础信息")] [LabelText("描述")]
        public LocalizationBuffKeyData Des = new LocalizationBuffKeyData();

        [TabGroup("基础信息")] [LabelText("备注")]
        public string Comment;

        [TabGroup("基础信息")] [LabelText("buff 图标")]
        public TextureResourceReference IconPathReference = new TextureResourceReference()
            {ReferenceType =  ETextureReferenceType.BuffIcon };

        [TabGroup("额外信息")] [LabelText("buff 类型")]
        public EBuffType BuffType;

        [TabGroup("额外信息")] [LabelText("buff 效果类型")]
        public EBuffEffectType BuffEffectType;

        [TabGroup("额外信息")] [LabelText("叠加类型")]
        public EBuffOverlyingType OverlayType;

        /// <summary>
        /// This field and the next three appear only for the OverlyLayer and Multiple overlay
        /// types, which are the ones that stack layers.
        /// </summary>
        [TabGroup("额外信息")] [LabelText("叠加层数")] [ShowIf("@OverlayType==EBuffOverlyingType.OverlyLayer||OverlayType==EBuffOverlyingType.Multiple")]
        public MODValue LayerCount = new MODValue();

        [TabGroup("额外信息")] [LabelText("是否覆写初始叠加层数")] [ShowIf("@OverlayType==EBuffOverlyingType.OverlyLayer||OverlayType==EBuffOverlyingType.Multiple")]
        public bool OverrideInitLayer;

        /// <summary>
        /// Shown only when the overlay type stacks layers and OverrideInitLayer is set, so with the
        /// toggle off this value stays hidden.
        /// </summary>
        [TabGroup("额外信息")] [LabelText("初始叠加层数")] 
        [ShowIf("@(OverlayType==EBuffOverlyingType.OverlyLayer||OverlayType==EBuffOverlyingType.Multiple)&& OverrideInitLayer == true")]
        public int InitLayer;
        
        [TabGroup("额外信息")] [LabelText("叠加层数上限")] [ShowIf("@OverlayType==EBuffOverlyingType.OverlyLayer||OverlayType==EBuffOverlyingType.Multiple")]
        public int MaxLayer;

        [TabGroup("额外信息")] [LabelText("特效播放类型")]
        public EBuffFXPlayType FxPlayType = EBuffFXPlayType.Stable;

        /// <summary>
        /// Hidden unless FxPlayType is Stable, which is also the default set here.
        /// </summary>
        [TabGroup("额外信息")] [ShowIf("@FxPlayType == EBuffFXPlayType.Stable")] [LabelText("仅在战斗内播放特效")]
        public bool PlayFxInBattle = false;

        [TabGroup("额外信息")] [LabelText("生效时特效")]
        public ItemFxInfoData UseFxPrefab = new ItemFxInfoData();

        [TabGroup("额外信息")] [LabelText("生效时音效")]
        public AudioClipData EffectClip = new AudioClipData();

        [TabGroup("额外信息")] [LabelText("音效延迟时间")]
        public float DelayTime = 0;

        [TabGroup("额外信息")] [LabelText("音效是否循环")]
        public bool IsClipLoop = false;

        [TabGroup("额外信息")] [LabelText("移除时音效")]
        public AudioClipData EndClip = new AudioClipData();

        [TabGroup("额外信息")] [LabelText("持续回合数")]
        public int Duration = 0;
        
        [TabGroup("额外信息")] [LabelText("死亡时清理")]
        public bool IsDeathClear = true;
        
        [TabGroup("额外信息")] [LabelText("显示Buff UI")]
        public bool IsShowUI = true;

        [TabGroup("额外信息")] [LabelText("触发优先级")]
        public int Priority = 0;

        /// <summary>
        /// OnStateUpdate sets Expanded to true on every inspector update, so this list cannot stay
        /// collapsed.
        /// </summary>
        [TabGroup("效果配置")] [LabelText("属性变化")] [OnStateUpdate("@$property.State.Expanded = true")]
        public List<ChangeAttrData> Arrts = new List<ChangeAttrData>();

        [TabGroup("效果配置")] [LabelText("Buff 效果")] [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BuffEventData> Events = new List<BuffEventData>();


        /// <summary>
        /// Ids are used as file names, so two buffs with the same Id resolve to the same config
        /// name.
        /// </summary>
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
        
        public void FreshPath()
        {
            
        }
        
        /// <summary>
        /// IconPath takes priority, and a non-empty path returns early. Otherwise the reference
        /// loads its sprite and Icon copies ResSprite.
        /// </summary>
        public void FreshIcon()
        {
            if (!string.IsNullOrEmpty(IconPath))
            {
                Sprite sp = GameHelper.LoadRes<Sprite>(IconPath); 
                Icon = sp;
                return;
            }
            
            IconPathReference.LoadSprite();
            Icon = IconPathReference.ResSprite;
        }

        /// <summary>
        /// The icon is refreshed before the path.
        /// </summary>
        public void Fresh()
        {
            FreshIcon();
            FreshPath();
        }
    }

    /// <summary>
    /// Holds one trigger with its checks and effect options. SatisfyAny and CanBeDisabled are flags
    /// stored here for the code that evaluates the event.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class BuffEventData : MOD_ES3Data
    {
        [LabelText("触发")] 
        public EBuffTriggerType EBuffTrigger;

        [LabelText("满足任一条件即通过")] 
        public bool SatisfyAny;

        [LabelText("能否失效（和buff失效效果搭配）")] 
        public bool CanBeDisabled;

        /// <summary>
        /// The dice-check settings are shown only when the trigger is AfterDiceCheck. Values
        /// entered for other triggers are hidden but kept.
        /// </summary>
        [ShowIf("@EBuffTrigger == EBuffTriggerType.AfterDiceCheck")] [LabelText("检定设置")]
        public List<DiceCheckElement> DiceCheckElements = new List<DiceCheckElement>();

        [LabelText("检测条件")]
        public List<BaseBuffCheck> Checks = new List<BaseBuffCheck>();

        [LabelText("效果列表")]
        public List<BaseBuffOption> Funcs = new List<BaseBuffOption>();

        /// <summary>
        /// Each specific field is hidden while its IncludeAll flag is set, and each flag is shown
        /// only while its specific field is None. Setting Attr to a real attribute therefore hides
        /// IncludeAllAttr, which makes an element target either one value or all of them.
        /// </summary>
        public class DiceCheckElement : MOD_ES3Data
        {
            [ShowIf("@IncludeAllAttr == false")] [LabelText("基础属性")]
            public EHeroAttribute Attr;

            [ShowIf("@Attr == EHeroAttribute.None")] [LabelText("包含所有基础属性")]
            public bool IncludeAllAttr = false;

            [ShowIf("@IncludeAllSkill == false")] [LabelText("技能")]
            public GamePlayEvent.EExploreSkill CheckSkill;

            [ShowIf("@CheckSkill == EExploreSkill.None")] [LabelText("包含所有技能")]
            public bool IncludeAllSkill = false;

            [ShowIf("@IncludeAllExtraAttr == false")] [LabelText("额外属性")]
            public ERoleExtraAttribute ExtraAttr;

            [ShowIf("@ExtraAttr == ERoleExtraAttribute.None")] [LabelText("包含所有额外属性")]
            public bool IncludeAllExtraAttr = false;
            
            [LabelText("怪物自定义技能（仅战斗内使用）")] 
            public bool IncludeCustomSkill = false;
            
            [LabelText("检定结果")]
            public EDiceResult CheckResult;
        }
    }
}
