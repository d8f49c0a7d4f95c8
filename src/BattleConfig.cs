/*
 * Holds the tunable numbers, audio clips, icon and camera tables and record lists used by battles,
 * exploration and UI, all edited as one asset in the inspector. Code reads them through the static
 * Instance property. On first use it loads the asset at the Resources path Config/BattleConfig and
 * keeps a clone of it in _instance. Because the clone is what gets stored, runtime changes stay in
 * memory and do not write back to the asset. Calling Reload again replaces the clone with a fresh
 * copy of the asset.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

/// <summary>
/// 战斗相关配置
/// </summary>
public class BattleConfig : SerializedScriptableObject
{
    //数据实例
    public static BattleConfig _instance;

    #region 骰池规格

    [LabelText("合适选择额外值")]
    public int BestSelectValue;

    [LabelText("一般选择额外值")]
    public int GenerallySelectValue;

    [LabelText("不合适选择额外值")]
    public int BadSelectValue;

    [LabelText("时空点数初始值")]
    public int SpacePointValue;

    [LabelText("重置时空消耗点数")]
    public int RestModuleConsume;

    [LabelText("重开战斗消耗点数")]
    public int RestartBattleConsume;

    [LabelText("模组最大时空点数消耗")]
    public int MaxSpacePointCost;

    [LabelText("移动等待时间")] public float TimeFindPath;

    [LabelText("移动距离判断")] public float ContrastDistance;

    [LabelText("战斗最大人数")] public int MaxTeammateCount;

    /// <summary>
    /// The initializer means a fresh instance never starts with a null recovery config, though
    /// serialized asset data can still replace it.
    /// </summary>
    [LabelText("时空点数回收配置")] public RecoveryConvertSpacePointConfig RecoveryConfig = new ();

    #endregion

    /// <summary>
    /// Unlike the nearby nested configs this field has no initializer, so it is null unless the
    /// asset supplies a value.
    /// </summary>
    [LabelText("UI面板延时响应设置")]
    public UIPanelStartDelayConfig UIPanelDelayConfig;

    #region 3D

    [LabelText("异形屏幕适配数值")]
    public float ScreenAdaptation = 30;

    [LabelText("特效材质球")]
    public List<Material> ModelMaterials = new List<Material>();

    #endregion

    // 碰撞检测范围
    [LabelText("碰撞检测范围")] public float MapTouchRange = 0.25f;

    // 区域检测范围
    [LabelText("区域检测范围")] public float MapAreaRange = 0.25f;

    // 区域偏移值
    [LabelText("区域检测范围偏移")] public Vector3 MapAreaOffset = Vector3.zero;

    // 进入战斗-战斗检测范围
    [LabelText("进入战斗-战斗检测范围")] public float EnemeyBattleRange = 0.25f;

    // 进入战斗-怪物吸引的距离范围
    [LabelText("进入战斗-怪物吸引的距离范围")] public float EnemyAttractRange = 0.8f;

    // 门附件吸引敌人的距离
    [LabelText("门附件吸引敌人的距离")] public float DoorAttractDistance = 1.5f;

    // 敌人传送的放置随机半径
    [LabelText("敌人传送放置半径")] public float DoorMoveDoorRadio = 0.4f;

    // 敌我行动间隔
    [LabelText("敌我行动间隔")] public float AcionInterval = 0.25f;

    // 检测移动间隔
    [LabelText("检测移动Check")] public float CheckMoveInterval = 0.2f;

    // 单个时间流单位
    [LabelText("时间流速")] public float TimeGridUnit = 0.003f;

    // 旋转缓存值（最大值，一般3-6足够，否则会导致朝向一直晃动）
    [LabelText("转向检测容量")] public int RotCacheMaxValue = 6;

    // 最低判定转向的距离
    [LabelText("转向最低距离")] public float RotMinDistance = 0.01f;

    // 行动v
    [LabelText("移动速度")] public float MoveShowSpeed = 2;
    
    // V 玩家跑步速度相较于巡逻速度的系数
    [LabelText("玩家跑步速度的系数")] public float HeroRunSpeed = 1.8f;

    #region 角色属性计值系数

    //P 生命值计算系数
    [LabelText("生命值计算系数")] public float HpCalculationRatio = 0.2f;

    //P 精神值计算系数
    [LabelText("精神值计算系数")] public float SanCalculationRatio = 0.2f;

    //P 魔法值计算系数
    [LabelText("魔法值计算系数")] public float MpCalculationRatio = 0.2f;

    //P 精神充沛额外回复魔法值
    [LabelText("精神充沛额外回复魔法值")] public int SanRecoverMagic = 2;

    //P 精神衰竭额外回复精神值 字符串适配骰子
    [LabelText("精神衰竭额外回复精神值")] public string SanCollapseValue = "1D3";
    #endregion

    #region 音频配置

    [LabelText("BGM配置")] public BGMConfig BGMCfg = new BGMConfig();

    /// <summary>
    /// Every clip field in this class and in SoundFxConfig defaults to null, so a clip not set in
    /// the asset stays null.
    /// </summary>
    public class BGMConfig
    {
        [LabelText("事件选择界面")]
        public AudioClipData EventInfoBgm = null;

        [LabelText("商店界面")]
        public AudioClipData ShopBGM = null;

        [LabelText("地图界面")]
        public AudioClipData MapBGM = null;

    }
        
    [LabelText("音效配置")] public SoundFxConfig SoundFxCfg = new SoundFxConfig();

    public class SoundFxConfig
    {
        [LabelText("通用按钮")]
        public AudioClipData NormalButton = null;
                
        [LabelText("事件按钮")]
        public AudioClipData EventButton = null;

        [LabelText("切换事件")]
        public AudioClipData EventSwitchElement = null;

        [LabelText("事件界面转场")]
        public AudioClipData EventTransform = null;

        [LabelText("事件界面离开")]
        public AudioClipData EventLeaveTransform = null;
                
        [LabelText("进入对话界面")]
        public AudioClipData AppearDialogPanel = null;

        [LabelText("离开对话界面")]
        public AudioClipData DisapearDialogPanel = null;
                
        [LabelText("骰子投掷")]
        public AudioClipData RollDice = null;
                
        [LabelText("出现大成功")]
        public AudioClipData Roll_GreatSuccess = null;
                
        [LabelText("出现失败")]
        public AudioClipData Roll_Fail = null;
                
        [LabelText("出现成功")]
        public AudioClipData Roll_Success = null;
                
        [LabelText("出现大失败")]
        public AudioClipData Roll_GreatFail = null;

        [LabelText("心情气泡")]
        public AudioClipData EmotionBubble = null;

        [LabelText("死亡")]
        public AudioClipData BadEnd = null;

        [LabelText("横幅提示")]
        public AudioClipData SwitchTip = null;

        [LabelText("对话下一步点击")]
        public AudioClipData EventNextClick = null;

        [LabelText("对话选项点击")]
        public AudioClipData EventDialogButtonClick = null;

        [LabelText("获得道具提示")]
        public AudioClipData GetItemTip = null;

        [LabelText("购买物品")]
        public AudioClipData BuyItem = null;
                
    }

    #endregion

    #region 战斗界面相关

    [LabelText("文字播放速度")] public float TextSpeed = 0.05f;
    [LabelText("自动等待文字速度")] public float AutoWaitTextSpeed = 0.05f;
    [LabelText("潜行触发交互半径")] public float StealTriggerDis = 0.5f;
    [LabelText("获得普通线索恢复幸运值")] public int ClueRecoveryLuck = 2;
    [LabelText("获得成就线索恢复幸运值")] public int AchieveClueRecoveryLuck = 5;
    [LabelText("燃运初始消耗幸运")] public int StartConsumeLuck = 2;
    [LabelText("商店购买议价系数")] public float ShopItemRatio = 0.3f;
    [LabelText("商店出售议价系数")] public float SellItemRatio = 2.0f;
    [LabelText("模组通关获得幕间时间点数")] public int InterludeRecoverTime = 20;
    [LabelText("默认消耗的幕间度假ID")] public int DefaultCustomTimeId = 99;
    [LabelText("最大显示点位数")] public int MaxPointCount = 15;
    

    /// <summary>
    /// Odin serializes dictionaries like this one through SerializedScriptableObject, which a plain
    /// ScriptableObject would not keep. Room types missing from the asset are simply absent, and
    /// reading one with the indexer throws KeyNotFoundException.
    /// </summary>
    [LabelText("PC平台相机视角范围配置")]
    public Dictionary<ECameraRoomType, float> CameraRoomSize_PC = new Dictionary<ECameraRoomType, float>();
            
    /// <summary>
    /// Same shape as the PC table, but the two are filled independently, so a room type present in
    /// one may be missing from the other.
    /// </summary>
    [LabelText("移动平台相机视角范围配置")]
    public Dictionary<ECameraRoomType, float> CameraRoomSize_Phone = new Dictionary<ECameraRoomType, float>();

    /// <summary>
    /// Uses the same EBattleActionType key type as the common skill table in
    /// BattleSkillActionConfig.
    /// </summary>
    [LabelText("通用战斗技能类型icon")]
    public Dictionary<EBattleActionType, Sprite> BattleSkillIcon = new Dictionary<EBattleActionType, Sprite>();

    [LabelText("角色信息界面按钮配置")]
    public Dictionary<UIModuleMenuPanel.EInfoPanelType, CharacterInfoButtonConfig> CharacterInfoButtonCfg = new Dictionary<UIModuleMenuPanel.EInfoPanelType, CharacterInfoButtonConfig>();

        
    [LabelText("高级职业数量限制")]
    public int BaseAdvancedCareerLimit = 3;
    
    [LabelText("经历特质数量限制")]
    public int BaseExperienceTraitLimit = 8;

    [LabelText("文字图结算后可获得的幕间时间")]
    public int TextModuleRecoverTime = 5;

    [LabelText("玩法模组搜索房间的默认可选替代技能配置")]
    public CheckSelectOperationData DefaultCheckData = new CheckSelectOperationData();

    [LabelText("玩法模组未达成特定结局重新进入时的消耗")]
    public int RestartRuleModuleCost = 1000;

    [LabelText("规则模组结算后可获得的幕间时间")]
    public int RuleModuleRecoverTime = 5;
    
    [LabelText("精神充沛时的最大技能加值")]
    public int SanFullMaxAddSkill = 20;

    /// <summary>
    /// The default is negative (-20) while SanFullMaxAddSkill is positive (20), so the sign is
    /// already part of the stored value.
    /// </summary>
    [LabelText("精神衰弱时的最大技能减值")]
    public int SanWeakMaxDecreaseSkill = -20;

    [LabelText("大成功时造成的满值伤害倍数")]
    public float GreatSuccessDamageRate = 1.2f;

    [LabelText("重开战斗需要消耗时空点数的次数")]
    public int RestartBattleCostCount = 5;

    [LabelText("幸运强化需要消耗的幸运值")]
    public int LuckAtkCost = 7;
    
    [LabelText("幸运强化计算的参照值")]
    public int LuckAtkBaseValue = 35;
    
    [LabelText("幸运强化计算的参照系数")]
    public float LuckAtkBaseRatio = 0.5f;

    /// <summary>
    /// Each entry pairs a module key and an achievement id with a list of ending names;
    /// ModuleEndingRecordConfig below defines the entry layout.
    /// </summary>
    [LabelText("模组结局配置")]
    public List<ModuleEndingRecordConfig> ModuleEndingRecords = new ();

    [LabelText("模组神话物品投影配置")]
    public List<ModuledMythicalItemRecordConfig> ModuleMythicalItemRecords = new ();
    
    /// <summary>
    /// The ValueDropdown attributes only affect the inspector: Odin evaluates the @ expressions
    /// against MODHelper to fill the pickers, while the stored data stays a plain string and int.
    /// </summary>
    public class ModuleEndingRecordConfig
    {
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.Modules")]
        [LabelText("模组key")]
        public string ModuleKey;
                
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.EditorGameAchievementIdList")]
        [LabelText("解锁的成就")]
        public int AchievementId;
                
        [LabelText("结局列表")]
        public List<string> Endings = new List<string>();
    }
            
    /// <summary>
    /// Same layout as ModuleEndingRecordConfig, but it holds mythical item indices whose picker is
    /// filled from MODHelper.EditorMythicalItemIndexList.
    /// </summary>
    public class ModuledMythicalItemRecordConfig
    {
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.Modules")]
        [LabelText("模组key")]
        public string ModuleKey;
                
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.EditorGameAchievementIdList")]
        [LabelText("解锁的成就")]
        public int AchievementId;
                
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.EditorMythicalItemIndexList")]
        [LabelText("神话物品列表")]
        public List<int> MythicalItems = new List<int>();
    }


    [LabelText("默认的角色疯狂特质数量")]
    public int DefaultCrazyTraitCount = 10;

    [LabelText("疯狂特质重置的精神值")]
    public int CrazyTraitRecoverSan = 10;

    [LabelText("上天眷顾特质的无法幸运强化界限值")]
    public int BlessedTraitLuckValue = 30;

    [LabelText("重开战斗的强化次数上限")]
    public int BattleEnhanceLimit = 5;
    
    [LabelText("最大语音生成文本数量")]
    public int MaxGenAudioNum = 30000;
    #endregion

    #region MemberFunction

    /// <summary>
    /// Pairs an icon with a localization key for one info-panel button; instances are looked up by
    /// panel type through CharacterInfoButtonCfg.
    /// </summary>
    public class CharacterInfoButtonConfig
    {
        public Sprite Icon;
        
        public LocalizationKeyData Name;
    }

    /// <summary>
    /// All delays are raw floats with no unit or range enforced here, and each defaults to 0
    /// because none has an initializer.
    /// </summary>
    public class UIPanelStartDelayConfig
    {
        [LabelText("右侧选项面板默认选中延时")]
        public float OptionPanelSelectDelayTime;

        [LabelText("右侧选项面板响应点击延时")]
        public float OptionPanelOnClickDelayTime;
        
        [LabelText("右侧选项面板逐个创建间隔")]
        public float OptionPanelDelayTime;
        
        [LabelText("事件选择界面默认选中延时")]
        public float MapEventSelectDelayTime;

        [LabelText("事件选择界面响应点击延时")]
        public float MapEventOnClickDelayTime;

        [LabelText("人物选择界面默认选中延时")]
        public float TeamChooseSelectDelayTime;
        
        [LabelText("人物选择界面响应点击延时")]
        public float TeamChooseOnClickDelayTime;

        [LabelText("骰子检定默认选中延时")]
        public float DicePanelSelectDelayTime;

        [LabelText("骰子检定响应点击延时")]
        public float DicePanelOnClickDelayTime;
    }
    
    /// <summary>
    /// 重载数据
    /// </summary>
    public static void Reload()
    {
        // Resources.Load returns null when no BattleConfig asset exists at this path; in that case
        // _instance is left as it was.
        BattleConfig tempConfig = Resources.Load<BattleConfig>("Config/BattleConfig");
        if (tempConfig != null)
        {
            // Instantiate clones the loaded asset, so edits made through Instance change only the
            // in-memory copy and not the asset file.
            _instance = Instantiate(tempConfig);
        }
    }

    #endregion


    #region 对象属性

    //数据实例
    public static BattleConfig Instance
    {
        get
        {
            // Lazy loading: if the asset is missing, Reload leaves _instance null, this getter
            // returns null, and the next access tries the load again.
            if (_instance == null)
                Reload();
            return _instance;
        }
    }

    #endregion
}
