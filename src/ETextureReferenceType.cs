using Sirenix.OdinInspector;

/// <summary>
/// Kind of texture resource in the resource library. The number is the resource's content type id:
/// textures use 1001 up to 10000 (prefabs start at 10001), and the scene textures the brush paints
/// with are 1021. RoleModelAnim frames pivot at the bottom and SceneTexture is drawn at 64 pixels
/// per unit when a sprite is made.
/// </summary>
public enum ETextureReferenceType
{
    None = 0,
    [LabelText("头像")]
    HeadIcon = 1001,
    [LabelText("立绘")]
    CloseUp = 1002,
    [LabelText("CG")]
    CG = 1003,
    [LabelText("道具图标")]
    ItemIcon = 1004,
    [LabelText("技能图标")]
    SkillIcon = 1005,
    [LabelText("法术图标")]
    MagicIcon = 1006,
    [LabelText("Buff图标")]
    BuffIcon = 1007,
    [LabelText("探索技能图标")]
    ExploreSkillIcon = 1008,
    [LabelText("关系技能图标")]
    RelationSkillIcon = 1009,
    [LabelText("神话道具")]
    Mythological = 1010,
    [LabelText("地图背景")]
    MapBg = 1011,
    [LabelText("网格地图节点图标")]
    MeshMapNodeIcon = 1012,
    [LabelText("模组封面")]
    ModuleCover = 1013,
    [LabelText("选项提示图标")]
    OptionTipIcon = 1014,
    [LabelText("商店角色图")]
    ShopRoleTexture = 1015,
    [LabelText("成就")]
    GameAchievement = 1016,
    [LabelText("Logo")]
    Logo = 1017,
    [LabelText("角色模型动画")]
    RoleModelAnim = 1018,
    [LabelText("额外与特效")]
    ExtraAndEffect = 1019,
    [LabelText("角色精灵")]
    CharaSprite = 1020,
    [LabelText("场景贴图")]
    SceneTexture = 1021,
    [LabelText("文字模组场景")]
    TextModScene = 1022,
    [LabelText("场景预览图")]
    ScenePreviewImg = 1023,
    [LabelText("克隆")]
    Clone = 1024,
}
