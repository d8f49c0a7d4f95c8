/*
 * Builds a partner's library entry from its config. Init creates fresh role data, loads the
 * config, and awaits buff, trait, equipment and magic setup. It then fills mythical grades, magic
 * unlock records, ending experiences and the unlock flag. Reset reruns Init with the config found
 * by the role's ConfigId. ResetMythicalItem rebuilds grades and can add matching bag items. Init
 * is async void, so callers cannot await it, and fields set after its first await arrive later.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using MOD;
using UnityEngine;

public class PartnerLibraryData : RoleLibraryData
{
    public bool Unlock;
    public string ModuleKey; // 来自于哪个Module
    public List<int> ExtraItems = new List<int>(); //额外道具表
    
    public PartnerLibraryData()
    {
       
    }
    
    /// <summary>
    /// With null data, only ExtraItems (left empty) and a blank BaseData with its BattleRole are
    /// set before the method returns.
    /// </summary>
    public async void Init(PartnerData data)
    {
       
        #region 额外的道具 首次
        ExtraItems = new List<int>();
        if (data != null)
        {
            ExtraItems.AddRange(data.ExItems);
        }
        #endregion
        
        BaseData = new PartnerRoleData();
        // The role and its data point at each other. Because this runs before the null check,
        // BaseData is never null after Init.
        BaseData.Role = new Game.BattleRole()
        {
            Data = BaseData
        };

       
        if (data == null)
        {
            return;
        }
        ModuleKey = data.ModuleKey;
        // The config is loaded before the awaited installs and before ResetMythicalItem, which
        // looks the config up again by BaseData.ConfigId.
        BaseData.LoadConfigData(data.PartnerId);
        await BaseData.InstallConfigBuff(false);
        await BaseData.InstallConfigTrait();
        await BaseData.InstallConfigEquipAndWeapons();
        BaseData.RoleType = ERoleType.Partner;
        BaseData.Custom_Name_KeyData = data.CharacterName;
        BaseData.Custom_IconReference = data.HeadCoverIcon;
        BaseData.Custom_ProfessionId = data.Career.Id;
        var career = Singleton<ResManager>.Instance.CareerFactory.Find(data.Career.Id);
        if (career != null)
        {
            BaseData.Custom_CareerNameKeyData = career.Name;
        }

        ResetMythicalItem(true);
        
        BaseData.MagicUnlockRecord = new List<MagicUnlockData>();
        // Copies each unlock entry into a new MagicUnlockData. A null MagicPool adds nothing to
        // the new entry's pool.
        for (int i = 0; i < data.MagicUnlockList.Count; i++)
        {
            var magicUnlockData = data.MagicUnlockList[i];
            MagicUnlockData unlockData = new MagicUnlockData();
            unlockData.UnlockLevel = magicUnlockData.UnlockLevel;
            if (magicUnlockData.MagicPool != null)
            {
                unlockData.MagicPool.AddRange(magicUnlockData.MagicPool);
            }
            BaseData.MagicUnlockRecord.Add(unlockData);
        }
        await this.BaseData.FreshMagicSkill();

        Experiences = new List<ModuleExperienceData>();
        for (int i = 0; i < data.EndingKeys.Count; i++)
        {
            var endingKeyData = data.EndingKeys[i];
            var moduleRecordSign = MODHelper.GetRecordSign(endingKeyData.ModuleKey);
            // Endings whose module record or ending key cannot be found are skipped, so
            // Experiences can have fewer entries than EndingKeys.
            if (moduleRecordSign != null)
            {
                var moduleEndingConfig = moduleRecordSign.EndingConfig.Find(o => o.Key == endingKeyData.EndingKey);
                if (moduleEndingConfig != null)
                {
                    ModuleExperienceData moduleExperienceData = new ModuleExperienceData();
                    moduleExperienceData.ModuleKey = endingKeyData.ModuleKey;
                    moduleExperienceData.Data.NameKeyData = moduleEndingConfig.Name;
                    moduleExperienceData.Data.EndingKey = moduleEndingConfig.Key;
                    moduleExperienceData.Data.DesKeyDataList = new List<LocalizationKeyData>(){};
                    moduleExperienceData.Data.DesKeyDataList.AddRange(moduleEndingConfig.ClearText.Datas);
                    Experiences.Add(moduleExperienceData);
                }
            }
        }
       
        BaseData.RoleLibraryKey = this.Key;
        
        // This only ever raises the flag. Once unlocked, a later Init from Reset keeps the entry
        // unlocked even if DefaultUnLock is false.
        if (!Unlock)
        {
            Unlock = data.DefaultUnLock;   
        }   
    }

    public void Reset()
    {
        // If no config matches ConfigId, nothing is reset.
        var partnerData = Singleton<ResManager>.Instance.PartnerFactory.Find(this.BaseData.ConfigId);
        if (partnerData != null)
        {
            Init(partnerData);
        }
    }

    public void ResetMythicalItem(bool isAdd)
    {
        var partnerData = Singleton<ResManager>.Instance.PartnerFactory.Find(this.BaseData.ConfigId);
        // Grades are rebuilt from scratch, so repeated calls never stack entries.
        BaseData.RoleMythicalItemDatas = new List<MythicalGradeData>();
        for (int i = 0; i < partnerData.MythicalItemList.Count; i++)
        {
            var mythicalData = partnerData.MythicalItemList[i];
            var mythicalItemData = new MythicalGradeData();
            mythicalItemData.Grade = mythicalData.Grade;
            mythicalItemData.MythicalId = mythicalData.Index;
            BaseData.RoleMythicalItemDatas.Add(mythicalItemData);
        }
        
        if (isAdd)
        {
            // Existing bag items are kept. An item is added only when its mythical and item
            // configs exist and no bag item's Id matches mythicalData.ItemId, so repeat calls add
            // no copies.
            var allMythicalAddItem = Singleton<HallWorld>.Instance.GetAllMythicalAddItem(BaseData);
            for (int i = 0; i < allMythicalAddItem.Count; i++)
            {
                var mythicalData = Singleton<ResManager>.Instance.MythicalFactory.Find(allMythicalAddItem[i]);
                if (mythicalData != null)
                {
                    var item = BaseData.BagItems.Find(o=>o.Id == mythicalData.ItemId);
                    if (item == null)
                    {
                        var itemData = Singleton<ResManager>.Instance.Data.ItemFactory.Find(mythicalData.ItemId);
                        if (itemData != null)
                        {
                            var mod = new MOD_Dynamic_Item();
                            mod.IsLockedOnNpc = true;
                            mod.Install(itemData);
                            BaseData.BagItems.Add(mod);
                        }
                    }
                }
            }
        }
    }
}
