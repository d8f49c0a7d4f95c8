/// <summary>
/// Battle panel open and close events, numbered 500 to 518, so they stay clear of the other event
/// enums' ranges.
/// </summary>
public enum EGameEvent_BattlePanelUIChange
{
    None = 0,

    ChangeEquipPanelOpen = 500,

    ChangeEquipPanelClose = 501,

    ItemUsagePanelOpen = 502,

    ItemUsagePanelClose = 503,

    MagicInfoPanelOpen = 504,

    MagicInfoPanelClose = 505,

    GameStartGetItemPanelOpen = 506,

    /// <summary>
    /// After the unpaired 506, Open values turn odd, e.g. 507 and 509.
    /// </summary>
    BattleLogOpen = 507,
    BattleLogClose = 508,

    CharacterDetailPanelOpen = 509,

    CharacterDetailPanelClose = 510,


    SettingPanelOpen = 511,

    SettingPanelClose = 512,

    SubMenuOpen=513,

    SubMenuClose=514,

    ChangePosOpen=515,

    ChangePosClose=516,

    ItemManagementPanelOpen=517,

    ItemManagementPanelClose=518,
}
