public enum EItemManagementPanelMode 
{ 
    None,
    Common,// 常规模式 
    /// <summary>
    /// Values are implicit, so StorageMode is 4; reordering members changes stored numbers.
    /// </summary>
    ChangeEquipInBattle,// 战斗中途转换装备 
    UseItemInBattle,// 战斗中途使用道具 
    StorageMode,

}
