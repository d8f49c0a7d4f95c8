/*
 * Marks a member with the kind of data it binds to at runtime, either an EValueDropdownType or an
 * action name. RuntimeGetBindData turns a dropdown type into a flat list of candidate values. Each
 * enum case maps to one static or singleton source, and its entries are copied into a new
 * List<object>, so callers can change the result without touching the source. Dropdown-item
 * sources contribute only their int values.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class RuntimeBindAttribute : Attribute
{
    /// <summary>
    /// Set only by the enum constructor. When the string constructor is used, it keeps the enum's
    /// default value.
    /// </summary>
    public readonly EValueDropdownType BindResourceType;
    /// <summary>
    /// Set only by the string constructor, and null when the enum constructor is used.
    /// </summary>
    public readonly string BindAcitionName;

    public RuntimeBindAttribute(EValueDropdownType bingDataType)
    {
        BindResourceType = bingDataType;
    }

    public RuntimeBindAttribute(string actionName)
    {
        BindAcitionName = actionName;
    }

    /// <summary>
    /// Works from its argument rather than from BindResourceType, so the caller chooses which type
    /// to resolve. A new list is built on every call, and an enum value with no case returns an
    /// empty list instead of throwing.
    /// </summary>
    public List<object> RuntimeGetBindData(EValueDropdownType valueDropdownType)
    {
        List<object> result = new List<object>();
        switch (valueDropdownType)
        {
            case EValueDropdownType.ModuleKey:
                result.AddRange(MODHelper.Modules);
                break;
            case EValueDropdownType.PerformaceStatusList:
                result.AddRange(CreatorHelper.ModuleEditorInfo.PerformaceStatusList);
                break;
            case EValueDropdownType.RoomList:
                result.AddRange(CreatorHelper.ModuleEditorInfo.RoomList);
                break;
            case EValueDropdownType.NodeList:
                result.AddRange(CreatorHelper.ModuleEditorInfo.NodeList);
                break;
            case EValueDropdownType.WayList:
                result.AddRange(CreatorHelper.ModuleEditorInfo.WayList);
                break;
            case EValueDropdownType.NpcList:
                result.AddRange(CreatorHelper.ModuleEditorInfo.NpcList);
                break;
            case EValueDropdownType.ChaptRecords:
                result.AddRange(CreatorHelper.ModuleEditorInfo.ChaptRecords);
                break;
            case EValueDropdownType.ClueRecords:
                result.AddRange(CreatorHelper.ModuleEditorInfo.ClueRecords);
                break;
            case EValueDropdownType.StageNodes:
                result.AddRange(CreatorHelper.ModuleEditorInfo.StageNodes);
                break;
            case EValueDropdownType.MapKeys:
                result.AddRange(CreatorHelper.ModuleEditorInfo.MapKeys);
                break;
            case EValueDropdownType.ShopKeys:
                result.AddRange(CreatorHelper.ModuleEditorInfo.ShopKeys);
                break;
            case EValueDropdownType.RuleModuleClueKeys:
                result.AddRange(CreatorHelper.ModuleEditorInfo.RuleModuleClueKeys);
                break;
            // ValueDropdownItem<int> sources are unwrapped: only each item's Value is added, boxed
            // as an int, and its display text is dropped. For example, items ("A",3) and ("B",7)
            // yield [3,7].
            case EValueDropdownType.EditorConfigItemList:
                foreach (ValueDropdownItem<int> item in MODHelper.EditorConfigItemList)
                {
                    result.Add(item.Value);
                }
                break;
            case EValueDropdownType.AllSpeakers:
                result.AddRange(MODHelper.AllSpeakers);
                break;
            case EValueDropdownType.RoleAnimList:
                // Reads from the ConfigureFactory singleton instance rather than a static helper,
                // so that instance must exist when this case runs.
                result.AddRange(ConfigureFactory.Instance.RoleAnimList);
                break;
            case EValueDropdownType.EditorConfigRelationList:
                foreach (ValueDropdownItem<int> item in MODHelper.EditorConfigRelationList)
                {
                    result.Add(item.Value);
                }
                break;
            case EValueDropdownType.UIHelperEditorConfigCharacterList:
                foreach (ValueDropdownItem<int> item in UIHelper.EditorConfigCharacterList)
                {
                    result.Add(item.Value);
                }
                break;
            case EValueDropdownType.MODHelperEditorConfigCharacterList:
                foreach (ValueDropdownItem<int> item in MODHelper.EditorConfigCharacterList)
                {
                    result.Add(item.Value);
                }
                break;
            case EValueDropdownType.EditorConfigBuffList:
                foreach (ValueDropdownItem<int> item in MODHelper.EditorConfigBuffList)
                {
                    result.Add(item.Value);
                }
                break;
            case EValueDropdownType.RoleAnimtorList:
                result.AddRange(ConfigureFactory.Instance.RoleAnimtorList);
                break;
            case EValueDropdownType.RuleModules:
                result.AddRange(MODHelper.RuleModules);
                break;
        }
        return result;
    }
}
