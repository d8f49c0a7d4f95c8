/*
 * Defines branch checks that answer yes or no from game state, plus data holders for the checks
 * and options they gate. Each check overrides IsReach and looks at one of three things: the scene
 * hero, an NPC found by key, or the unit passed in. It tests items carried, current room, buffs or
 * disguise state. DialogueData, GroupDialogData and BeforeModuleStartConfig keep their checks or
 * options in serialized Config lists. They expose interface-typed views through properties whose
 * getters refresh a non-serialized cache from those lists via GameHelper.
 */
using Game;
using GamePlayEvent.Record;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

[LabelText("物品检测(过时)")]
public class ItemCheck : BaseBranchCheck
{
    /// <summary>
    /// When set, items are read from this NPC's battle role; when empty, from the scene hero.
    /// </summary>
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]
    [LabelText("角色标识")]
    public string RoleKey;
    /// <summary>
    /// Single item Id to look for; IsReach uses it only when Tag is empty and both item lists are
    /// empty.
    /// </summary>
    [ShowIf("@NeedItems.Count==0&&OneOfItems.Count==0")]
    [LabelText("道具ID")]
    public int Id;
    /// <summary>
    /// When non-empty this overrides every list and Id: IsReach looks for any carried item whose
    /// config tag list contains this text.
    /// </summary>
    [LabelText("检测物品标记")]
    public string Tag;
    /// <summary>
    /// Exit means the condition must hold and NoExit means it must fail; every branch of IsReach
    /// flips its answer for NoExit.
    /// </summary>
    [LabelText("比对类型")]
    public EType Type;
    public enum EType
    {
        [LabelText("满足")]
        Exit, 
        [LabelText("不满足")]
        NoExit
    }

    /// <summary>
    /// Passes for Exit if at least one of these Ids is carried.
    /// </summary>
    [LabelText("只需具有其中之一")]
    [ShowIf("@NeedItems.Count==0&&Id==0")]
    public List<int> OneOfItems = new List<int>();
    /// <summary>
    /// Passes for Exit only if every one of these Ids is carried.
    /// </summary>
    [LabelText("必须具有的物品")]
    [ShowIf("@OneOfItems.Count==0&&Id==0")]
    public List<int> NeedItems = new List<int>();
    /// <summary>
    /// Uses only the first criterion that applies, in this order: Tag, then NeedItems, then
    /// OneOfItems, then Id. Example: Tag empty, NeedItems [3, 5], only item 3 carried: the loop
    /// stops at 5 with isHave false, so Exit returns false and NoExit returns true.
    /// </summary>
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {

        BattleRole role = null;
        if (!string.IsNullOrEmpty(RoleKey))
        {
            MOD_Entity_Npc npc = BattleHelper.GetTarNpcModel(RoleKey);
            if (npc != null)
            {
                role = npc.BattleRole;
            }
        }
        else
        {
            role = BattleHelper.SceneHeroInfo;
        }

        // An unknown RoleKey leaves role null, and the check then returns false.
        if (role == null)
            return false;
        // Every criterion below searches this one list, by item Id or by config tag.
        var itemList = role.GetCurrentAllItem();
        if (!string.IsNullOrEmpty(Tag))
        {
            MOD_Dynamic_Item item = itemList.Find(o => o.Config.TagList.Contains(Tag));
            switch (Type)
            {
                case EType.Exit:
                    if (item != null)
                        return true;
                    break;
                case EType.NoExit:
                    if (item == null)
                        return true;
                    break;
            }
            return false;
        }
        // The loop stops at the first missing Id, since one gap is enough to make isHave false.
        if (NeedItems != null && NeedItems.Count > 0)
        {
            bool isHave = true;
            for (int i = 0; i < NeedItems.Count; i++)
            {
                var item = itemList.Find(o => o.Id == NeedItems[i]);
                if (item == null)
                {
                    isHave = false;
                    break;
                }
            }
            switch (Type)
            {
                case EType.Exit:
                    if (isHave)
                        return true;
                    else
                        return false;
                case EType.NoExit:
                    if (!isHave)
                        return true;
                    else
                        return false;
            }
        }
        else if (OneOfItems != null && OneOfItems.Count > 0)
        {
            // The loop does not stop on a hit, so the last match is kept; only whether any match
            // exists affects the result.
            MOD_Dynamic_Item isHaveItem = null;
            for (int i = 0; i < OneOfItems.Count; i++)
            {
                var tarItem = itemList.Find(o => o.Id == OneOfItems[i]);
                if (tarItem != null)
                    isHaveItem = tarItem;
            }
            switch (Type)
            {
                case EType.Exit:
                    if (isHaveItem != null)
                        return true;
                    else
                        return false;
                case EType.NoExit:
                    if (isHaveItem == null)
                        return true;
                    else
                        return false;
            }
        }
        else
        {
            // Reached only when both lists are empty, so Id alone decides; left at 0, it looks for
            // an item whose Id is 0.
            var item = itemList.Find(o => o.Id == Id);
            switch (Type)
            {
                case EType.Exit:
                    if (item != null)
                        return true;
                    break;
                case EType.NoExit:
                    if (item == null)
                        return true;
                    break;
            }
        }
        return false;
    }
}

/// <summary>
/// Compares a unit's recorded room with one RoomKey or, when IsMuti is set, with membership in
/// RoomKeys.
/// </summary>
[LabelText("房间检测(过时)")]
public class RoomCheck : BaseBranchCheck
{
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
    [ShowIf("@IsMuti==false")]
    public string RoomKey;
    [LabelText("开启多个房间检定")]
    public bool IsMuti;
    [ShowIf("@IsMuti==true")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
    public List<string> RoomKeys=new List<string>();
    public enum EType
    {
        Exit, NoExit
    }
    public EType Type;
    public string NpcKey;
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // Defaults to the unit being evaluated; a non-empty NpcKey redirects the check to that
        // NPC, and an unknown NPC fails it.
        MOD_Entity_BaseUnit dialogRole = element;
        if (!string.IsNullOrEmpty(NpcKey))
        {
            dialogRole = BattleHelper.GetTarNpcModel(NpcKey);
            if (dialogRole == null)
                return false;
        }

        // Exit passes when the room matches and NoExit when it does not. Example: RoomKeys [a, b]
        // with the unit in room c gives Exit false and NoExit true.
        if (Type == EType.Exit)
        {
            if (IsMuti)
            {
                if (RoomKeys.Contains(dialogRole.CurrentRecordData.Loaction.RoomKey))
                {
                    return true;
                }
            }
            else
            {
                if (dialogRole.CurrentRecordData.Loaction.RoomKey == RoomKey)
                    return true;
            }
        }
        else
        {
            if (IsMuti)
            {
                if (!RoomKeys.Contains(dialogRole.CurrentRecordData.Loaction.RoomKey))
                {
                    return true;
                }
            }
            else
            {
                if (dialogRole.CurrentRecordData.Loaction.RoomKey !=  RoomKey)
                    return true;
            }
        }

        return false;
    }
}


/// <summary>
/// Tests whether a role carries the buff whose Id is held in BuffId: IsExit true requires it
/// present, false requires it absent.
/// </summary>
[LabelText("Buff检测(过时)")]
public class BuffCheck : BaseBranchCheck
{
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]
    public string NpcKey;
    public MOD.NameToId BuffId = new MOD.NameToId();
    public bool IsExit;
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MOD_Entity_Role hero = BattleHelper.MapHero;
        if (!string.IsNullOrEmpty(NpcKey))
        {
            // An unknown NpcKey makes hero null, and the check then returns false.
            hero = BattleHelper.GetTarNpcModel(NpcKey);
            if (hero == null)
                return false;
        }
        // A role with no role data fails whatever IsExit says.
        RoleData playerData = hero.GetRoleData();
        if (playerData == null)
            return false;
        if (playerData.BuffList.Find(o => o.Id == BuffId.Id) != null)
        {

            if (IsExit)
                return true;
        }
        else
        {
            if (IsExit == false)
                return true;
        }

        return false;
    }
}


/// <summary>
/// Passes only while the scene hero's hide state is Disguise; the element argument is not used.
/// </summary>
[LabelText("玩家伪装检测(过时)")]
public class HeroCamouflageCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        if (BattleHelper.SceneHeroData.HideState == ERoleHideState.Disguise)
            return true;

        return false;
    }
}

/// <summary>
/// One selectable dialogue option: display checks, a localized name, and the options run when it is
/// chosen.
/// </summary>
public class DialogueData:MOD_ES3Data
{
    /// <summary>
    /// The getter refreshes the cache from ConfigChecks through GameHelper and returns the cache.
    /// The setter folds the given checks into ConfigChecks, which is the list that is persisted.
    /// </summary>
    [ObsoleteRead]
    public List<IBranchCheck> Checks
    {
        get
        {
            GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
            return _cachChecks;
        }
        set
        {
            ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
        }
    }

    /// <summary>
    /// Marked ES3NonSerializable, so only ConfigChecks is written; the Checks getter refills it on
    /// each read.
    /// </summary>
    [ES3NonSerializable]
    private List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
    [LabelText("显示检测")]
    public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();

    [LabelText("选项名")]
    public LocalizationHallKeyData Localization_Name = new LocalizationHallKeyData();

    [LabelText("触发功能")]
    public List<GamePlayEvent.BaseOption> Options = new List<GamePlayEvent.BaseOption>();
}

/// <summary>
/// A keyed group of dialogue options that needs activation checks. ActiveChecks uses the same
/// cache-over-config pattern as DialogueData.Checks.
/// </summary>
public class GroupDialogData:MOD_ES3Data
{
    [LabelText("标识")]
    public string Key;

    [ObsoleteRead]
    public List<IBranchCheck> ActiveChecks
    {
        get
        {
            GameHelper.BranchCheckToList(ref _cachChecks, ConfigActiveChecks);
            return _cachChecks;
        }
        set
        {
            ConfigActiveChecks = GameHelper.BranchCheckAddList(ConfigActiveChecks, value);
        }
    }

    [ES3NonSerializable]
    private List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
    [LabelText("激活条件")]
    public List<BaseBranchCheck> ConfigActiveChecks = new List<BaseBranchCheck>();

    [LabelText("选项列表")]
    public List<DialogueData> DialogueConfigDatas = new List<DialogueData>();

}

/// <summary>
/// Two option lists, one run on entering the story and one for restoring position when it ends.
/// Each list is exposed through an interface-typed property backed by a serialized Config list and
/// a non-serialized cache.
/// </summary>
public class BeforeModuleStartConfig : MOD_ES3Data
{
    [ObsoleteRead]
    public List<GamePlayEvent.IOptionFunction> Opts
    {
        get
        {
            GameHelper.BaseOptionToList(ref _cachOpts, ConfigOpts);
            return _cachOpts;
        }
        set
        {
            ConfigOpts = GameHelper.BaseOptionAddList(ConfigOpts, value);
        }
    }

    [ObsoleteRead]
    public List<GamePlayEvent.IOptionFunction> AfterOpts
    {
        get
        {
            GameHelper.BaseOptionToList(ref _cachAfterOpts, ConfigAfterOpts);
            return _cachAfterOpts;
        }
        set
        {
            ConfigAfterOpts = GameHelper.BaseOptionAddList(ConfigAfterOpts, value);
        }
    }
    [ES3NonSerializable]
    private List<GamePlayEvent.IOptionFunction> _cachOpts = new List<GamePlayEvent.IOptionFunction>();
    [ES3NonSerializable]
    private List<GamePlayEvent.IOptionFunction> _cachAfterOpts = new List<GamePlayEvent.IOptionFunction>();
    [LabelText("进入剧情")]
    public List<GamePlayEvent.BaseOption> ConfigOpts = new List<GamePlayEvent.BaseOption>();
    [LabelText("结束剧情还原位置")]
    public List<GamePlayEvent.BaseOption> ConfigAfterOpts = new List<GamePlayEvent.BaseOption>();
}
