/// <summary>
/// Where a RuntimeBind field of the visual editor takes its choices from. Method (the default, so
/// the attribute's method-name constructor leaves it set) calls the named method of the object;
/// the others are lists of the game or of the module open in the editor.
/// </summary>
public enum EValueDropdownType
{
    Method,
    ModuleKey,
    PerformaceStatusList,
    RoomList,
    NodeList,
    WayList,
    NpcList,
    ChaptRecords,
    ClueRecords,
    StageNodes,
    MapKeys,
    ShopKeys,
    RuleModuleClueKeys,
    EditorConfigItemList,
    AllSpeakers,
    RoleAnimList,
    EditorConfigRelationList,
    UIHelperEditorConfigCharacterList,
    MODHelperEditorConfigCharacterList,
    EditorConfigBuffList,
    RoleAnimtorList,
    RuleModules,
}
