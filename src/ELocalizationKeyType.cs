/// <summary>
/// Values are implicit from None 0 to SceneTemplateKey 24, so inserting a member shifts every later
/// key type.
/// </summary>
public enum ELocalizationKeyType
{
    None,
    Global, // 全局文本
    ZHUSHENKONGJIAN, // 驻神空间
    CharacterDataKey, // 角色数据
    CareerDataKey, // 职业数据
    BuffDataKey, // BUFF数据
    BaseRuleDataKey, // 基础规则数据
    BattleSkill, // 技能数据
    Magic, // 法术数据
    ItemKey, // 道具数据
    HelpSystemKey, // 帮助系统数据
    TraitKey, // 性格数据
    AchievementKey, // 成就系统
    MythicalItemKey, // TIPS数据
    BattleRandomEventKey,// 战斗随机事件随机事件
    InterludeExtraKey,// 插页繁忙数据
    RelationSkillKey,// 关系技能数据
    ExploreInitiativeKey,// 主动探查数据
    GameAchievementKey, //游戏成就数据
    TutorialKey,// 教程数据
    RTEDataKey,//编辑器数据
    Template,// 模板数据
    TransferMap, // 传送网络数据
    BattleEnhanceKey, // 激化数据
    SceneTemplateKey, // 场景数据
}
