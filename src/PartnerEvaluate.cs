/*
 * Holds inspector-configured pieces for module endings, partner checks and NPC trust skills.
 * Ending options and partner checks each get a string key, taken from the hash code on first read
 * and then kept in a public field. Checks answer IsReach, and options do their work in Run. Trust
 * options are bound to an NPC with Install and started with Enter, which holds a plot key named by
 * BaseKey around Trigger. Give_TrustOption's Trigger moves one random stealable bag item from that
 * NPC to the scene hero.
 */
using Cinemachine;
using Game;
using LitJson;
using NPOI.HSSF.Record;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityWeld.Binding;

public class BaseModuleEndingCheck:MOD_ES3Data
{
    /// <summary>
    /// The base ending check reports false; subclasses supply the real condition.
    /// </summary>
    public virtual bool IsReach()
    {
        return false;
    }
}
/// <summary>
/// Keeps each option's inspector foldout expanded.
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class BaseModuleEndingOption : MOD_ES3Data
{
    [HideInInspector]
    public string _baseKey;
    [ShowInInspector]
    public string BaseKey
    {
        get
        {
            return GetKey();
        }
    }
    /// <summary>
    /// The key is built from GetHashCode on first read and then kept in _baseKey, so later reads on
    /// this instance return the same string.
    /// </summary>
    public virtual string GetKey()
    {
        if (string.IsNullOrEmpty(_baseKey))
        {
            _baseKey = GetHashCode().ToString();
        }
        return _baseKey;
    }
    /// <summary>
    /// Does nothing by default; subclasses override it.
    /// </summary>
    public virtual async System.Threading.Tasks.Task Run()
    {

    }
}
[LabelText("添加神话物品")]
public class AddMythicalItemOption : BaseModuleEndingOption
{
    [ValueDropdown("_GetMythicalItemTable")]
    public int ItemId;

    public override async System.Threading.Tasks.Task Run()
    {
        Singleton<HallWorld>.Instance.AddMythicalItem(ItemId);
    }

    /// <summary>
    /// Builds the dropdown for ItemId from the mythical item table. Each entry shows the localized
    /// name's InputText and stores the item's Index, and items without a localized name are left
    /// out.
    /// </summary>
    private List<ValueDropdownItem<int>> _GetMythicalItemTable()
    {
        List<ValueDropdownItem<int>> dataDic = new List<ValueDropdownItem<int>>();

        var data = Singleton<ResManager>.Instance.MythicalFactory.MythicalItems;
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].Localization_Name != null)
            {
                dataDic.Add(new ValueDropdownItem<int>(data[i].Localization_Name.InputText, data[i].Index));
            }
        }

        return dataDic;
    }

}
public class BasePartnerCheck: MOD_ES3Data
{
    [HideInInspector]
    public string _key;
    public string Key
    {
        get
        {
            return GetKey();
        }
    }

    public string GetKey()
    {
        if (string.IsNullOrEmpty(_key))
        {
            _key = GetHashCode().ToString();
        }
        return _key;
    }

    /// <summary>
    /// Unlike the ending check, the base partner check reports true, so a plain check always
    /// passes.
    /// </summary>
    public virtual bool IsReach()
    {
        return true;
    }


}

public class Partner_ModuleEndingCheck : BasePartnerCheck
{
    [LabelText("结局名称")]
    public string ModuleEnding;
    /// <summary>
    /// Returns true as soon as any story module in the hall data lists an ending whose
    /// NameKeyData.TargetKey equals ModuleEnding. Modules with null Endings are skipped, and no
    /// match gives false.
    /// </summary>
    public override bool IsReach()
    {
        List<StoryModuleData> allEndings = new List<StoryModuleData>();
        allEndings.AddRange(Singleton<HallWorld>.Instance.HallData.HallModule.StoryModules);
        for (int i = 0; i < allEndings.Count; i++)
        {
            var one = allEndings[i];
            if (one.Endings != null)
            {
                if (one.Endings.Find(o => o.NameKeyData.TargetKey == ModuleEnding) != null)
                {
                    return true;
                }
            }

        }

        return false;
    }
}


public class BaseTrustOption
{
    public string DesKey;
    public ERoleTrustSkill SkillType;
    public MOD_Entity_Npc Role;

    [HideInInspector]
    public string _baseKey;
    public string BaseKey
    {
        get
        {
            return GetKey();
        }
    }
    /// <summary>
    /// Lazily set from the hash code the first time the key is read.
    /// </summary>
    public virtual string GetKey()
    {
        if (string.IsNullOrEmpty(_baseKey))
        {
            _baseKey = GetHashCode().ToString();
        }
        return _baseKey;
    }

    public virtual async System.Threading.Tasks.Task Enter(MOD_Entity_BaseUnit unit)
    {

        // The plot key is held while the trigger runs and removed on both success and failure. A
        // thrown error is logged, and callers never see it.
        await BattleHelper.World.AddPlotKey(BaseKey);
        try
        {
            await Trigger(unit);
            await BattleHelper.World.RemovePlotKey(BaseKey);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            await BattleHelper.World.RemovePlotKey(BaseKey);
        }
    }

    /// <summary>
    /// Binds the NPC that Trigger reads through Role, so Install must run before Enter.
    /// </summary>
    public virtual void Install(MOD_Entity_Npc role)
    {
        Role = role;
    }

    public virtual async System.Threading.Tasks.Task Trigger(MOD_Entity_BaseUnit unit)
    {

    }
}

public class Give_TrustOption : BaseTrustOption
{
    /// <summary>
    /// Sets the skill type and description key after binding. DesKey is later used as a
    /// localization key.
    /// </summary>
    public override void Install(MOD_Entity_Npc role)
    {
        base.Install(role);
        SkillType = ERoleTrustSkill.Give;
        DesKey = "赠与描述";
    }

    public override async System.Threading.Tasks.Task Trigger(MOD_Entity_BaseUnit unit)
    {
        //赠送物品
        if (Role.BattleRole.Data.BagItems.Count > 0)
        {
            // This Find guarantees at least one item without IsCannotBeStolen, so the random retry
            // loop below can end.
            if (Role.BattleRole.Data.BagItems.Find(o => o.IsCannotBeStolen == false) != null)
            {
                MOD_Dynamic_Item item;
                int randomIndex;
                do
                {
                    randomIndex = BattleHelper.RandomRange(0, Role.BattleRole.Data.BagItems.Count);

                    item = Role.BattleRole.Data.BagItems[randomIndex];
                }
                while (item.IsCannotBeStolen);
                // The item is removed from the NPC by id. The narrator then shows the localized
                // description formatted with the NPC's name, and only after that does the scene
                // hero receive an item with the same id.
                await Role.BattleRole.Data.RemoveItem(item.Id, false);
                await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue(DesKey), Role.GetRoleData().Name), null, "", false);
                await BattleHelper.SceneHeroInfo.Data.AddItem(item.Id);
            }
        }
    }
}
