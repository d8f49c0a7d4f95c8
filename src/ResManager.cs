/*
 * Holds every game resource factory and table, loads them asynchronously, and exposes them through
 * the ResManager singleton's pass-through properties. Install always reloads the career common
 * data and then runs one batched load of the listed factories through
 * MODHelper.GetAllFactoryConfig. When the load type includes BuildIn, it first reloads the global
 * and peripheral data and fetches the magic-unlock and battle-scene random event tables. Each
 * factory describes its part of the batch as a ResLoadInfoData carrying its folder, a UGC-skip
 * flag and callbacks that load files and add data.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Threading.Tasks; using MOD; using UnityEngine.Events; using Debug = UnityEngine.Debug; public class ResourceConfigurationData {
    /// <summary>
    /// All fields are created when the object is, so every factory starts non-null before Install
    /// runs. Install awaits each step in turn, so the built-in loads finish before
    /// CareerCommonFactory and the batched load start. HasFlag tests only the BuildIn bit, so any
    /// load type with that bit set takes this branch, whether alone or combined with others. A
    /// Stopwatch times the whole run, and the elapsed milliseconds are logged together with the
    /// load type.
    /// </summary>
    public GlobalResFactory GlobalFactory = new GlobalResFactory(); public ItemResFactory ItemFactory = new ItemResFactory(); public BuffResFactory BuffFactory = new BuffResFactory(); public CharatorResFactory CharaFactory = new CharatorResFactory(); public PartnerResFactory PartnerFactory = new PartnerResFactory(); public CareerResFactory CareerFactory = new CareerResFactory(); public MythicalItemResFactory MythicalFactory = new MythicalItemResFactory(); public CharacterCreationDataResFactory CreationFactory = new CharacterCreationDataResFactory(); public RelationSkillResFactory RelationFactory = new RelationSkillResFactory(); public ExploreInitiativeSkillResFactory ExploreInitiativeSkillFactory = new ExploreInitiativeSkillResFactory(); public ItemProcessResFactory ItemProcessResFactory = new ItemProcessResFactory(); public RTEPlayerModDataFactory RTEPlayerModDataFactory = new RTEPlayerModDataFactory(); public TraitResFactory TraitFactory = new TraitResFactory(); public AchievementResFactory AchievementFactory = new AchievementResFactory(); public TutorialResFactory TutorialFactory = new TutorialResFactory(); public CharacterTemplateResFactory CharacterTemplateFactory = new CharacterTemplateResFactory(); public PeripheralFactory PeripheralFactory = new PeripheralFactory(); public HelpSystemResFactory HelpSystemResFactory = new HelpSystemResFactory(); public InterludeVacationFactory InterludeVacationFactory = new InterludeVacationFactory(); public InterludeStudyFactory InterludeStudyFactory = new InterludeStudyFactory(); public RoleModelResFactory RoleModelFactory = new RoleModelResFactory(); public ExtraAnimResFactory ExtraAnimFactory = new ExtraAnimResFactory(); public BaseFactory<BattleSkillTableData> CharacterBattleSkillData = new BaseFactory<BattleSkillTableData>(); public BaseFactory<BattleSkillTableData> MonsterBattleSkillData = new BaseFactory<BattleSkillTableData>(); public BaseFactory<MagicData> MagicSkillData = new BaseFactory<MagicData>(); public BaseFactory<DamageAttrInteractionData> DamageAttrInteractionList = new BaseFactory<DamageAttrInteractionData>(); public BaseFactory<DescriptionTemplateData> DescriptionTemplates = new BaseFactory<DescriptionTemplateData>(); public List<BattleSceneRandomEventRecord> BattleSceneRandomEventPool = new List<BattleSceneRandomEventRecord>(); public BaseFactory<BattleRandomEventData> BattleRandomEvents = new BaseFactory<BattleRandomEventData>(); public List<MagicUnlockData> MagicUnlockList = new List<MagicUnlockData>(); public BaseFactory<CommonBattleEffectShowData> CommonBattleEffectShowList = new BaseFactory<CommonBattleEffectShowData>(); public BaseFactory<GameAchievementTableData> GameAchievementList = new BaseFactory<GameAchievementTableData>(); public CareerCommonFactory CareerCommonFactory = new CareerCommonFactory(); public BaseFactory<InterludeData> AllInterlude = new BaseFactory<InterludeData>(); public BaseFactory<ChatParamData> AllChatDatas = new BaseFactory<ChatParamData>(); public BaseFactory<SpeakerConfigData> SpeakerDatas = new BaseFactory<SpeakerConfigData>(); public SceneTemplateResFactory SceneTemplateDatas = new SceneTemplateResFactory(); public BaseFactory<BattleEnhanceData> BattleEnhanceData = new BaseFactory<BattleEnhanceData>(); public async Task Install(EResLoadType loadType) { var sw = new System.Diagnostics.Stopwatch(); sw.Start(); if (loadType.HasFlag(EResLoadType.BuildIn) == true) {
                // Each await completes before the next reload starts, so the order written here is
                // the order of loading.
                await GlobalFactory.Reload();
                await PeripheralFactory.Reload(); // 加载建议！！！在RoleModelFactory.Reload()前执行，因为角色模型会判断周边
                // The callback assigns the returned list to MagicUnlockList, replacing the field
                // rather than appending to it.
                await MODHelper.GetMagicUnlockData(o => MagicUnlockList = o); // 加载魔法解锁表
                // As with the line above, this replaces BattleSceneRandomEventPool with the list
                // handed to the callback.
                await MODHelper.GetBattleSceneRandomEventTable(o => BattleSceneRandomEventPool = o); // 加载战场随机事件表
            } await CareerCommonFactory.Reload(loadType); await LoadAllFactoryData(loadType); sw.Stop(); GameHelper.MyDebug("新版资源加载时间: " + sw.Elapsed.TotalMilliseconds + "当前读取类型： " + loadType); }
    /// <summary>
    /// Gathers one ResLoadInfoData per factory into a single list and hands it to
    /// MODHelper.GetAllFactoryConfig together with the load type. Most entries pass skipUGC: false,
    /// and the rest use the default of GetLoadInfoData. MonsterBattleSkillData names its folder
    /// explicitly, while CharacterBattleSkillData, which has the same element type, does not.
    /// </summary>
    public async Task LoadAllFactoryData(EResLoadType loadType) {
        // Once the batched load is awaited, the built-in damage interaction list is replaced with
        // a copy sorted by Id, so later reads of BuildIn see ascending Ids.
        await MODHelper.GetAllFactoryConfig(new List<ResLoadInfoData>() { AchievementFactory.GetLoadInfoData(loadType), TutorialFactory.GetLoadInfoData(loadType), CharacterTemplateFactory.GetLoadInfoData(loadType), HelpSystemResFactory.GetLoadInfoData(loadType), DamageAttrInteractionList.GetLoadInfoData(loadType), DescriptionTemplates.GetLoadInfoData(loadType), BattleRandomEvents.GetLoadInfoData(loadType, skipUGC: false), CommonBattleEffectShowList.GetLoadInfoData(loadType), GameAchievementList.GetLoadInfoData(loadType), RTEPlayerModDataFactory.GetLoadInfoData(loadType), ItemFactory.GetLoadInfoData(loadType, skipUGC: false), BuffFactory.GetLoadInfoData(loadType, skipUGC: false), CharaFactory.GetLoadInfoData(loadType, skipUGC: false), PartnerFactory.GetLoadInfoData(loadType, skipUGC: false), CareerFactory.GetLoadInfoData(loadType, skipUGC: false), MythicalFactory.GetLoadInfoData(loadType, skipUGC: false), CreationFactory.GetLoadInfoData(loadType, skipUGC: false), RelationFactory.GetLoadInfoData(loadType), ExploreInitiativeSkillFactory.GetLoadInfoData(loadType, skipUGC: false), TraitFactory.GetLoadInfoData(loadType, skipUGC: false), ItemProcessResFactory.GetLoadInfoData(loadType, skipUGC: false), InterludeVacationFactory.GetLoadInfoData(loadType, skipUGC: false), InterludeStudyFactory.GetLoadInfoData(loadType, skipUGC: false), RoleModelFactory.GetLoadInfoData(loadType, skipUGC: false), ExtraAnimFactory.GetLoadInfoData(loadType, skipUGC: false), CharacterBattleSkillData.GetLoadInfoData(loadType, skipUGC: false), MonsterBattleSkillData.GetLoadInfoData(loadType, "Game/MonsterBattleSkill", skipUGC: false), MagicSkillData.GetLoadInfoData(loadType, skipUGC: false), AllChatDatas.GetLoadInfoData(loadType, skipUGC: false), AllInterlude.GetLoadInfoData(loadType, skipUGC: false), SpeakerDatas.GetLoadInfoData(loadType, skipUGC: false), SceneTemplateDatas.GetLoadInfoData(loadType, skipUGC: false), BattleEnhanceData.GetLoadInfoData(loadType, skipUGC: false)}, loadType); DamageAttrInteractionList.BuildIn = DamageAttrInteractionList.BuildIn.OrderBy(o => o.Id).ToList();
    }
}
/// <summary>
/// Singleton facade whose properties read and write through to Data, so replacing Data swaps every
/// factory and table at once. Factory-typed properties get and set the same field on Data.
/// </summary>
public class ResManager : Singleton<ResManager> {
    public GlobalResFactory GlobalFactory { get => Data.GlobalFactory; set => Data.GlobalFactory = value; }
    public ItemResFactory ItemFactory { get => Data.ItemFactory; set => Data.ItemFactory = value; }
    public BuffResFactory BuffFactory { get => Data.BuffFactory; set => Data.BuffFactory = value; }
    public CharatorResFactory CharaFactory { get => Data.CharaFactory; set => Data.CharaFactory = value; }
    public PartnerResFactory PartnerFactory { get => Data.PartnerFactory; set => Data.PartnerFactory = value; }
    public CareerResFactory CareerFactory { get => Data.CareerFactory; set => Data.CareerFactory = value; }
    public MythicalItemResFactory MythicalFactory { get => Data.MythicalFactory; set => Data.MythicalFactory = value; }
    public CharacterCreationDataResFactory CreationFactory { get => Data.CreationFactory; set => Data.CreationFactory = value; }
    public RelationSkillResFactory RelationFactory { get => Data.RelationFactory; set => Data.RelationFactory = value; }
    public ExploreInitiativeSkillResFactory ExploreInitiativeSkillFactory { get => Data.ExploreInitiativeSkillFactory; set => Data.ExploreInitiativeSkillFactory = value; }
    public RTEPlayerModDataFactory RTEPlayerModDataFactory { get => Data.RTEPlayerModDataFactory; set => Data.RTEPlayerModDataFactory = value; }
    public ItemProcessResFactory ItemProcessResFactory { get => Data.ItemProcessResFactory; set => Data.ItemProcessResFactory = value; }
    public TraitResFactory TraitFactory { get => Data.TraitFactory; set => Data.TraitFactory = value; }
    public AchievementResFactory AchievementFactory { get => Data.AchievementFactory; set => Data.AchievementFactory = value; }
    public TutorialResFactory TutorialFactory { get => Data.TutorialFactory; set => Data.TutorialFactory = value; }
    public CharacterTemplateResFactory CharacterTemplateFactory { get => Data.CharacterTemplateFactory; set => Data.CharacterTemplateFactory = value; }
    public PeripheralFactory PeripheralFactory { get => Data.PeripheralFactory; set => Data.PeripheralFactory = value; }
    public HelpSystemResFactory HelpSystemResFactory { get => Data.HelpSystemResFactory; set => Data.HelpSystemResFactory = value; }
    public InterludeVacationFactory InterludeVacationFactory { get => Data.InterludeVacationFactory; set => Data.InterludeVacationFactory = value; }
    public InterludeStudyFactory InterludeStudyFactory { get => Data.InterludeStudyFactory; set => Data.InterludeStudyFactory = value; }
    public RoleModelResFactory RoleModelFactory { get => Data.RoleModelFactory; set => Data.RoleModelFactory = value; }
    public ExtraAnimResFactory ExtraAnimFactory { get => Data.ExtraAnimFactory; set => Data.ExtraAnimFactory = value; }
    /// <summary>
    /// For these table properties the getter returns the factory's All list but the setter replaces
    /// only BuildIn, so assigning a list and then reading it back may not return the same list.
    /// </summary>
    public List<BattleSkillTableData> CharacterBattleSkillData { get => Data.CharacterBattleSkillData.All; set => Data.CharacterBattleSkillData.BuildIn = value; }
    public List<BattleSkillTableData> MonsterBattleSkillData { get => Data.MonsterBattleSkillData.All; set => Data.MonsterBattleSkillData.BuildIn = value; }
    public List<MagicData> MagicSkillData { get => Data.MagicSkillData.All; set => Data.MagicSkillData.BuildIn = value; }
    public List<DamageAttrInteractionData> DamageAttrInteractionList { get => Data.DamageAttrInteractionList.All; set => Data.DamageAttrInteractionList.BuildIn = value; }
    public List<DescriptionTemplateData> DescriptionTemplates { get => Data.DescriptionTemplates.All; set => Data.DescriptionTemplates.BuildIn = value; }
    /// <summary>
    /// BattleSceneRandomEventPool and MagicUnlockList are plain lists held on Data, so get and set
    /// act on the same list.
    /// </summary>
    public List<BattleSceneRandomEventRecord> BattleSceneRandomEventPool { get => Data.BattleSceneRandomEventPool; set => Data.BattleSceneRandomEventPool = value; }
    public List<BattleRandomEventData> BattleRandomEvents { get => Data.BattleRandomEvents.All; set => Data.BattleRandomEvents.BuildIn = value; }
    public List<MagicUnlockData> MagicUnlockList { get => Data.MagicUnlockList; set => Data.MagicUnlockList = value; }
    public List<CommonBattleEffectShowData> CommonBattleEffectShowList { get => Data.CommonBattleEffectShowList.All; set => Data.CommonBattleEffectShowList.BuildIn = value; }
    public List<GameAchievementTableData> GameAchievementList { get => Data.GameAchievementList.All; set => Data.GameAchievementList.BuildIn = value; }
    public List<InterludeData> AllInterlude { get => Data.AllInterlude.All; set => Data.AllInterlude.BuildIn = value; }
    public List<ChatParamData> AllChatDatas { get => Data.AllChatDatas.All; set => Data.AllChatDatas.BuildIn = value; }

    /// <summary>
    /// Reads CommonData but writes BuildInData, which is the same read/write split as the table
    /// properties.
    /// </summary>
    public CareerCommonData CareerCommonData { get => Data.CareerCommonFactory.CommonData; set => Data.CareerCommonFactory.BuildInData = value; }

    /// <summary>
    /// Created together with the singleton, so every pass-through property has a target before
    /// Install is called.
    /// </summary>
    public ResourceConfigurationData Data = new ResourceConfigurationData();

    public List<BattleEnhanceData> BattleEnhanceData { get => Data.BattleEnhanceData.All; set => Data.BattleEnhanceData.BuildIn = value; }
    /// <summary>
    /// Always loads with EResLoadType.All; callers should await it before reading tables that the
    /// load fills.
    /// </summary>
    public async Task Install() { await Data.Install(EResLoadType.All); }
}
/// <summary>
/// Describes one factory's part of the batch given to MODHelper.GetAllFactoryConfig: a folder name,
/// a flag that disables UGC loading, a callback that adds data for a load type, and a file loader
/// that takes the load type, two strings and a callback with two bools.
/// </summary>
public class ResLoadInfoData {
    public string FolderName; public bool DisableUGCLoad; public Action<EResLoadType, object> AddDataFunc; public Func<EResLoadType, string, string, UnityAction<bool, bool>, Task> LoadFileFunc;
}
// 角色模型
public class RoleModelResFactory : BaseFactory<RoleModelData>
{
    /// <summary>
    /// Builds a new list on each access and removes duplicates by ModelName, with the first entry
    /// seen kept. RTE entries come first, and only when a CreatorProjectManager instance exists,
    /// then UGC, then BuildIn. For example, if UGC and BuildIn both hold a model named A, only the
    /// UGC entry is kept.
    /// </summary>
    public List<RoleModelData> AllRoleModel // 用来判定是否重复
    {
        get
        {
            var l = new List<RoleModelData>(); if (CreatorProjectManager.HasInstance == true) {
                for (int ii = 0; ii < RTE.Count; ii++) {
                    // Find scans the growing result list for every entry, so the cost grows with
                    // the square of the entry count.
                    if (l.Find(o => o.ModelName == RTE[ii].ModelName) == null) { l.Add(RTE[ii]); }
                }
            }
            for (int ii = 0; ii < UGC.Count; ii++)
            {
                if (l.Find(o => o.ModelName == UGC[ii].ModelName) == null) { l.Add(UGC[ii]); }
            }
            for (int ii = 0; ii < BuildIn.Count; ii++)
            {
                if (l.Find(o => o.ModelName == BuildIn[ii].ModelName) == null) { l.Add(BuildIn[ii]); }
            }
            return l;
        }
    }
}
// 场景
public class SceneTemplateResFactory : BaseFactory <SceneTemplateData>
{
    /// <summary>
    /// Exposes All under the name Datas and returns whatever All returns, with no filtering.
    /// </summary>
    public List<SceneTemplateData> Datas => All;
}
// 特质
public class TraitResFactory : BaseFactory<TraitData>
{
    /// <summary>
    /// Exposes All under the name Traits, with no filtering.
    /// </summary>
    public List<TraitData> Traits => All;
}
public class TutorialResFactory : BaseFactory<TutorialData>
{
    /// <summary>
    /// Returns All, the tutorial entries, under the name MythicalItems.
    /// </summary>
    public List<TutorialData> MythicalItems => All;
}
/// <summary>
/// An empty class with no members; async is a contextual keyword in C#, so it is legal as a type
/// name.
/// </summary>
public class async {
}
