/*
 * Manages a role's learned magic skills and its items, which are kept in three places: the bag
 * (BagItems), worn equipment (Equips) and a weapon list padded to two hand slots (Weapons). Magic
 * skills are counted by source key: a skill stays learned while any key that granted it remains.
 * Item ids are turned into MOD_Dynamic_Item instances and passed to the single-item or list
 * AddItem. That method shows tips, stamps the time the item was gained, puts it in the bag, fires
 * get-effects, raises BagItemChange and may auto-equip it. Removal goes through RemoveItem(bool,
 * item), which first unequips the item according to its InState and then drops it from the bag.
 * The ProcessItem overloads spend attribute, Parts and item costs, then either grant the product
 * or report what a failure lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Game;
using MOD;

public partial class RoleData : MOD_ES3Data
{
	#region 法术

	/// <summary>
	/// Looks up the skill config by id, and an unknown id does nothing. A new skill gets an entry
	/// holding sourceKey. A skill already learned only records the extra key, so one skill granted
	/// by two sources is held once with two keys.
	/// </summary>
	public async Task AddMagicSkill(int id, string sourceKey)
	{
		MOD.MagicData magicData = ResManager.Instance.MagicSkillData.Find(o => { return o.Id == id; });
		Game.SkillData.MagicSkillData magicSkillData = null;
		
		if (MagicSkills != null)
		{
			magicSkillData = MagicSkills.Find(o =>
			{
				return o.Id == id;
			});
		}
		
		if (magicData != null)
		{
			// A character-bound skill is refused, with a log line, unless its BindingCharacterId
			// equals this role's ConfigId. If it is also hero-bound, it is refused when Role
			// exists and is not the hero; a null Role passes that check.
			if (magicData.BindingCharacter)
			{
				if (magicData.BindingCharacterId != ConfigId)
				{
					UnityEngine.Debug.LogError("法术" + id + "绑定了角色：" + magicData.BindingCharacterId);
					return;
				}
				else
				{
					if (magicData.BindingHero && Role != null && !Role.IsHero)
					{
						UnityEngine.Debug.LogError("法术" + id + "绑定了玩家角色");
						return;
					}
				}
			}
			if (magicSkillData == null)
			{
				Game.SkillData.MagicSkillData data = new Game.SkillData.MagicSkillData();
				data.Install(magicData);
				data.AddRecordKey(sourceKey);
				MagicSkills.Add(data);
				// The tip is shown only outside battle and only when tips are enabled. It is
				// awaited, so the caller does not resume until the panel's Open completes.
				if (BattleHelper.CanShowMagicChangeTip && !BattleHelper.IsInBattle)
				{
					ChangeInfoData changeInfo = new ChangeInfoData();
					changeInfo.CreatMagicGetData(id);
					changeInfo.SetDefaultTitleStr(EChangeType.MagicGet);
					await (PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeInfo));
				}
				
			}
			else
			{
				magicSkillData.AddRecordKey(sourceKey);
			}
		}
	}

	/// <summary>
	/// Takes sourceKey off the first entry with this id and removes the entry only when no keys are
	/// left. For example, with keys {"a","b"}, removing "a" keeps the skill and removing "b"
	/// afterwards drops it.
	/// </summary>
	public async Task RemoveMagicSkill(int id, string sourceKey)
	{
		for (int i = 0; i < MagicSkills.Count; i++)
		{
			Game.SkillData.MagicSkillData data = MagicSkills[i];
			
			if (data.Id == id)
			{
				data.RemoveRecordKey(sourceKey);
				if (!data.HaveRecordKey())
				{
					MagicSkills.RemoveAt(i);
				}
				break;
			}
		}
	}

	#endregion

	/// <summary>
	/// Career is replaced only when the factory has a career for ProfessionId; an unknown id leaves
	/// the previous Career in place.
	/// </summary>
	public void UpdateCareerData()
    {
        CareerData careerData = ResManager.Instance.CareerFactory.Careers.Find(o =>
        {
            return o.Id == ProfessionId;
        });

        if (careerData != null)
        {
            Career = careerData;
        }
    }

    public void UpdateTravellerExperienceTraitLimit()
    {
        // The entry is removed first so that a role whose career is no longer 6 loses the bonus,
        // and so that repeated calls never add "career_6" twice.
        AdditionalExperienceTraitLimit.Remove("career_6");
        if (Career != null && Career.Id == 6)
        {
            // 流浪者
            AdditionalExperienceTraitLimit.Add("career_6", 2);
        }
    }

    // 加工
    public async Task ProcessItem(int id, ItemProcessScheme Data)
    {
        // Successful processing. Costs are paid in a fixed order: each extra attribute, then Parts
        // (OriginCount), then each cost item one unit at a time. The product is added only after
        // all costs are paid.
        if (Data == null)
        {
            return;
        }
        int _OriginCount = 0;
        if (Data.ExtraAttrCosts != null)
        {
            for (int i = 0; i < Data.ExtraAttrCosts.Count; i++)
            {
                ItemProcessScheme.ItemProcessAttrCostData element = Data.ExtraAttrCosts[i];;
                // The cost is passed as a negative number in string form, so Count 3 sends "-3" to
                // ChangeAttr.
                await ChangeAttr(true, new ChangeAttrData() { RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = element.ExtraAttr, Value = (-element.Count).ToString() } }, "", true, true, null);
            }
        }
        _OriginCount = Data.OriginCount;
        if (_OriginCount > 0)
        {
            await ChangeAttr(true, new ChangeAttrData() { RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = ERoleExtraAttribute.Parts, Value = (-_OriginCount).ToString() } }, "", true, true, null);
        }
        if (Data.ItemCosta != null && Data.ItemCosta.Count > 0)
        {
            for (int i = 0; i < Data.ItemCosta.Count; i++)
            {
                ItemProcessScheme.ItemProcessItemCostData costData = Data.ItemCosta[i];
                for (int j = 0; j < costData.Count; j++)
                {
                    // Each call finds the first copy with this id in the bag, then in equips, then
                    // in weapons. Because each found copy is removed, calling Count times takes
                    // Count separate copies.
                    await RemoveItem(costData.ItemId, false);
                }
            }
        }
        // In AVG mode the product is added without the add-item tip; otherwise AddItem's defaults
        // show it.
        if (AvgPresenterHelper.IsAvgMode)
        {
            await AddItem(id, string.Empty, false);
        }
        else
        {
            await AddItem(id);
        }

		// 打开获得道具面板
		await (PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.OpenOnceDefaultItemChange(id));
	}

	/// <summary>
	/// Builds a fresh dynamic item from the config, or returns if the id is unknown. It then defers
	/// to the single-item overload with blockThread left true.
	/// </summary>
	public async Task AddItem(int id, string nodeName = null, bool showAddItemTip = true, bool addRecord = true, bool triggerGetItemEffect = true,bool triggerAutoEquip = true)
	{
		MOD_Dynamic_Item dataItem = new MOD_Dynamic_Item();
		ItemData itemData = ResManager.Instance.ItemFactory.Find(id);
		
		if (itemData == null)
		{
			return;
		}
		dataItem.Install(itemData);
		await AddItem(dataItem, nodeName, showAddItemTip, addRecord, triggerGetItemEffect: triggerGetItemEffect, triggerAutoEquip: triggerAutoEquip);
	}

	/// <summary>
	/// Ids for which GetData returns null are skipped without notice. The remaining items are added
	/// as one batch, so a single tip covers all of them.
	/// </summary>
	public async Task AddItem(List<int> ids, string nodeName = null, bool showAddItemTip = true, bool addRecord = true)
	{
		List<MOD_Dynamic_Item> items = new List<MOD_Dynamic_Item>();

		for (int i = 0; i < ids.Count; i++)
		{
			MOD_Dynamic_Item dataItem = ResManager.Instance.ItemFactory.GetData(ids[i]);
			if (dataItem != null)
			{
				items.Add(dataItem);
			}
		}
		await AddItem(items, nodeName, showAddItemTip, addRecord);
	}

	//加工失败：小失败移除一半
	//失败后会随机移除数量
	//严重失败：则全部移除
	public async Task ProcessItem(ItemProcessScheme Data, bool isBigFailure)
    {
        // The loss scale differs by failure type. A big failure spends the full attribute and
        // Parts costs and removes every unit of each cost item. A small failure spends half of the
        // attribute and Parts costs and removes a random number of units. Every loss is collected
        // as a "name×n" string for one message.
        if (Data == null)
        {
            return;
        }

        List<string> resultStrList = new List<string>();

        if (Data.ExtraAttrCosts != null)
        {
            for (int i = 0; i < Data.ExtraAttrCosts.Count; i++)
            {
                ItemProcessScheme.ItemProcessAttrCostData element = Data.ExtraAttrCosts[i];

                if (isBigFailure)
                {
                    //移除全部
                    await ChangeAttr(true, new ChangeAttrData() { RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = element.ExtraAttr, Value = (-element.Count).ToString() } }, "", true, true, null);

                    resultStrList.Add(BattleHelper.GetLocalization(element.ExtraAttr).GetValue() + "×" + element.Count);
                }
                else
                {
                    //移除一半 
                    await ChangeAttr(true, new ChangeAttrData() { RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = element.ExtraAttr, Value = ((-element.Count)/2).ToString() } }, "", true, true, null);

                    // Integer division truncates, so the amount spent and the amount shown agree.
                    // Count 5 spends "-2" and shows "×2"; Count 1 spends 0 and still adds a "×0"
                    // entry.
                    resultStrList.Add(BattleHelper.GetLocalization(element.ExtraAttr).GetValue() + "×" + element.Count / 2);
                }
                
                

            }
        }
        int partsCount = Data.OriginCount;

        if (partsCount > 0)
        {
            if (isBigFailure)
			{
				//移除全部
				await ChangeAttr(true, new ChangeAttrData() { RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = ERoleExtraAttribute.Parts, Value = (-partsCount).ToString() } }, "", true, true, null);
				
				resultStrList.Add(BattleHelper.GetLocalization(ERoleExtraAttribute.Parts).GetValue() + "×" + partsCount);
			}
			else
			{
				// 移除一半
				await ChangeAttr(true, new ChangeAttrData() { RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = ERoleExtraAttribute.Parts, Value = (-partsCount/2).ToString() } }, "", true, true, null);
				
				resultStrList.Add(BattleHelper.GetLocalization(ERoleExtraAttribute.Parts).GetValue() + "×" + partsCount / 2);
			}
        }
        if (Data.ItemCosta != null && Data.ItemCosta.Count > 0)
        {
            for (int i = 0; i < Data.ItemCosta.Count; i++)
            {
                ItemProcessScheme.ItemProcessItemCostData costData = Data.ItemCosta[i];

                // For a small failure the count comes from BattleHelper.RandomRange with bounds 0
                // and Count + 1, so a count of zero can occur.
                int count = isBigFailure ? costData.Count : BattleHelper.RandomRange(0, costData.Count + 1);
                for (int j = 0; j < count; j++)
                {
                    RemoveItem(costData.ItemId);

                    MOD.ItemData itemData = ResManager.Instance.ItemFactory.Find(costData.ItemId);
                    if (itemData != null)
                    {
                        // Each removed unit adds its own "×1" entry, so three removals of one item
                        // list its name three times.
                        resultStrList.Add(itemData.ItemName.GetValue() + "×" + 1);
					}
                }
            }
        }

        // Entries are joined with single spaces. The panel is skipped only when no entry was
        // recorded, that is when there were no attribute costs, no positive OriginCount and no
        // removed units.
        string tipMsg = "";

        if (resultStrList.Count > 0)
        {
            for (int i = 0; i < resultStrList.Count; i++)
            {
                tipMsg += resultStrList[i]; 
                if (i < resultStrList.Count - 1)
                {
                    tipMsg += " ";
                }
            }
        }

        if (!string.IsNullOrEmpty(tipMsg))
        {
            // The localized prefix is looked up by key and placed directly in front of the joined
            // losses.
            string result = LocalizationHandler.Instance.GetGlobalValue("加工失败失去", "") + tipMsg;
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show(result);
        }
    }


    /// <summary>
    /// Pays the same costs as the first success overload, then adds the product with the given
    /// affixes. With isDouble it adds a second copy and a second entry to the single summary panel
    /// opened at the end.
    /// </summary>
    public async Task ProcessItem(int id, MOD.ItemProcessScheme Data, List<ItemAffixData> itemAffixDatas, bool isDouble = false)
    {
        if (Data == null)
        {
            return;
        }
        int _OriginCount = 0;
        if (Data.ExtraAttrCosts != null)
        {
            for (int i = 0; i < Data.ExtraAttrCosts.Count; i++)
            {
               ItemProcessScheme.ItemProcessAttrCostData element = Data.ExtraAttrCosts[i];
                await ChangeAttr(true, new ChangeAttrData() { RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = element.ExtraAttr, Value = (-element.Count).ToString() } }, "", true, true, null);
            }
        }
        _OriginCount = Data.OriginCount;
        if (_OriginCount > 0)
        {
            await ChangeAttr(true, new ChangeAttrData() { RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = ERoleExtraAttribute.Parts, Value = (-_OriginCount).ToString() } }, "", true, true, null);
        }
        if (Data.ItemCosta != null && Data.ItemCosta.Count > 0)
        {
            for (int i = 0; i < Data.ItemCosta.Count; i++)
            {
                ItemProcessScheme.ItemProcessItemCostData costData = Data.ItemCosta[i];
                for (int j = 0; j < costData.Count; j++)
                {
                    RemoveItem(costData.ItemId);
                }
            }
        }

        ChangeInfoData itemData = new ChangeInfoData();
        itemData.SetDefaultTitleStr(EChangeType.Item);

        // This simply equals !IsAvgMode: the per-item tip is suppressed in AVG mode.
        bool showChangeTip = false;
        if (AvgPresenterHelper.IsAvgMode)
        {
            showChangeTip = false;
        }
        else
        {
            showChangeTip = true;
        }

        // Each AddItem call rolls its own affix levels, so the two copies made with isDouble can
        // differ.
        await AddItem(id, itemAffixDatas, string.Empty, showChangeTip);
        itemData.CreatItemData(id);
        if (isDouble)
        {
            itemData.CreatItemData(id);
            await AddItem(id, itemAffixDatas, string.Empty, showChangeTip);
        }
		await (PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(itemData));
    }

	/// <summary>
	/// Each affix entry adds one affix to the new item, with a level drawn by
	/// BattleHelper.RandomRange between bounds 0 and Level + 1. A null list adds no affixes.
	/// </summary>
	public async Task AddItem(int id, List<ItemAffixData> itemAffixDatas, string nodeName = null, bool showAddItemTip = true, bool addRecord = true)
	{
		MOD_Dynamic_Item param = new MOD_Dynamic_Item();
        ItemData itemData = ResManager.Instance.ItemFactory.Find(id);
        if (itemData == null)
        {
            return;
        }
		param.Install(itemData);
		if (itemAffixDatas != null)
		{
			for (int i = 0; i < itemAffixDatas.Count; i++)
			{
				param.AddItemAffix(Role, itemAffixDatas[i].DynamicAffixType, BattleHelper.RandomRange(0, itemAffixDatas[i].Level + 1));
			}
		}
		await AddItem(param, nodeName, showAddItemTip, addRecord);
	}

	/// <summary>
	/// Steps run in order: tip, special-id handling, moving the item into the bag and stamping its
	/// time, get-trigger, get-effects, BagItemChange event, auto-equip. The nodeName and addRecord
	/// parameters are accepted but not read in this body.
	/// </summary>
	public async Task AddItem(MOD_Dynamic_Item data, string nodeName = null, bool showAddItemTip = true, bool addRecord = true, bool blockThread = true, bool triggerGetItemEffect = true, bool triggerAutoEquip = true, bool overrideGetTimeStamp = false)
	{
		if (data == null)
		{
			return;
		}
		if (showAddItemTip)
		{
			// AVG mode forces the tip to be awaited. Otherwise, with blockThread false, the panel
			// call is started and not awaited.
			if (AvgPresenterHelper.IsAvgMode)
			{
				blockThread = true;
			}
			if (blockThread)
			{
				await (PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.OpenItemChangeTip(Role, new List<int> { data.Id }));
			}
			else
			{
				PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.OpenItemChangeTip(Role, new List<int> { data.Id });
			}
			// When the item management panel is open, a second change-info panel is opened in
			// addition to the tip.
			if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen && !AvgPresenterHelper.IsAvgMode)
			{
				ChangeInfoData itemData = new ChangeInfoData();
				itemData.CreatItemData(data.Id);
				itemData.SetDefaultTitleStr(EChangeType.Item);

				if (blockThread)
				{
					await (PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(itemData));
				}
				else
				{
					PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(itemData);
				}
			}
		}

		// Item id 30002 with a config is not stored. Use is called on its first ConfigData entry
		// with the role as user and target, and the method returns. No bag entry, event or
		// auto-equip follows, although the tip may already have been shown.
		if (data.Id == 30002 && data.Config != null)
		{
			await data.Config.ConfigData[0].Use(data, this.Role, new List<BattleRole> { Role }, false);
			return;
		}

		data.SourceRole = Role;
		data.InState = EItemInState.InBag;
		
		// The timestamp is in milliseconds since the Unix epoch, taken in UTC. An existing stamp
		// is kept unless overrideGetTimeStamp is set, so items returned to the bag from equips or
		// hands keep their original sort position.
		if (data.GetTimeStamp == 0 || overrideGetTimeStamp)
		{
			//获得时用时间戳 用于排序
			TimeSpan timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
			long result = Convert.ToInt64(timestamp.TotalMilliseconds);
			data.GetTimeStamp = result;
		}
		
		BagItems.Add(data);
		await Role.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.Get, specItem: data);
		
		if (triggerGetItemEffect)
		{
			if (data.Config != null && data.Config.GetItemOpts != null)
			{
				for (int i = 0; i < data.Config.GetItemOpts.Count; i++)
				{
					await data.Config.GetItemOpts[i].Enter(data, null, Role, new List<BattleRole>() { Role });
				}
			}
		}
		// Without a game world the item stays in the bag, but the event and auto-equip are
		// skipped.
		if (!GameWorld.HasInstance)
		{
			return;
		}

		await GameEventManager.Instance.TriggerEvent(EGameEvent_Role.BagItemChange, Role);
		// Auto-equip runs only while exploring a module or in battle.
		if (triggerAutoEquip)
		{
			if (BattleHelper.IsInModuleExplore || BattleHelper.IsInBattle)
			{
				await AutoEquipWeaponsAndEquips(new List<MOD_Dynamic_Item>() { data });
			}
		}
	}

	/// <summary>
	/// Applies the single-item steps to each item. One tip lists every id, and the event and
	/// auto-equip run once for the whole batch.
	/// </summary>
	public async Task AddItem(List<MOD_Dynamic_Item> datas, string nodeName = null, bool showAddItemTip = true, bool addRecord = true, bool blockThread = true, bool triggerGetItemEffect = true, bool triggerAutoEquip = true, bool overrideGetTimeStamp = false)
	{
		if (datas == null)
		{
			return;
		}
		if (showAddItemTip)
		{
			if (AvgPresenterHelper.IsAvgMode)
			{
				blockThread = true;
			}
			if (blockThread)
			{
				await (PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.OpenItemChangeTip(Role, datas.Select(o => { return o.Id; }).ToList()));
			}
			else
			{
				PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.OpenItemChangeTip(Role, datas.Select(o => { return o.Id; }).ToList());
			}

			if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen && !AvgPresenterHelper.IsAvgMode)
			{
				ChangeInfoData itemData = new ChangeInfoData();
				for (int j = 0; j < datas.Count; j++)
				{
					itemData.CreatItemData(datas[j].Id);
				}
				itemData.SetDefaultTitleStr(EChangeType.Item);

				if (blockThread)
				{
					await (PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(itemData));
				}
				else
				{
					PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(itemData);
				}
			}

		}

		for (int i = 0; i < datas.Count; i++)
		{
			MOD_Dynamic_Item data = datas[i];

			// A 30002 item is used instead of stored, and the loop moves on to the next item.
			if (data.Id == 30002 && data.Config != null)
			{
				await data.Config.ConfigData[0].Use(data, this.Role, new List<BattleRole> { Role }, false);
				continue;
			}
			data.SourceRole = Role;
			
			data.InState = EItemInState.InBag;
			
			if (data.GetTimeStamp == 0 || overrideGetTimeStamp)
			{
				//获得时用时间戳 用于排序
				TimeSpan timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
				long result = Convert.ToInt64(timestamp.TotalMilliseconds);
				data.GetTimeStamp = result;
			}
			
			BagItems.Add(data);
			await Role.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.Get, specItem: data);
			
			if (triggerGetItemEffect)
			{
				if (data.Config != null && data.Config.GetItemOpts != null)
				{
					for (int j = 0; j < data.Config.GetItemOpts.Count; j++)
					{
						await data.Config.GetItemOpts[j].Enter(data, null, Role, new List<BattleRole>() { Role });
					}
				}
			}
		}
		// Without a game world the whole batch is still added; the bag-change event and
		// auto-equip are skipped.
		if (!GameWorld.HasInstance)
		{
			return;
		}
		await GameEventManager.Instance.TriggerEvent(EGameEvent_Role.BagItemChange, Role);
		
		if (triggerAutoEquip)
		{
			if (BattleHelper.IsInModuleExplore || BattleHelper.IsInBattle)
			{
				await AutoEquipWeaponsAndEquips(datas);
			}
		}
	}

	/// <summary>
	/// 武器和装备自动穿戴.
	/// </summary>
	/// <param name="items"></param>
	public async Task AutoEquipWeaponsAndEquips(List<MOD_Dynamic_Item> items)
	{
		// Equips only for the hero or a hero NPC, and only while the map hero accepts control.
		// Items are visited from last to first, so later items in the list get first pick of the
		// free slots.
		if (Role == null)
		{
			return;
		}

		if (!BattleHelper.MapHero.IsEnableControl)
		{
			return;
		}

		bool isHero = Role.IsHero;
		// A role counts as a hero NPC only if it is a BattleNpcRole whose IsHeroNpc is true.
		bool isHeroNpc = Role is BattleNpcRole && Role is BattleNpcRole && (Role as BattleNpcRole).IsHeroNpc;
		if (!isHero && !isHeroNpc)
		{
			return;
		}
		
		if (items == null || items.Count == 0)
		{
			return;
		}

		for (int i = items.Count - 1; i >= 0; i--)
		{
			MOD_Dynamic_Item item = items[i];
			// Items are skipped if they have no config, are mythical, are thrown, or have
			// equipment config asking for a confirm popup.
			if (item.Config == null || item.Config.EquipmentConfigData == null || !item.Config.EquipmentConfigData.ShowConfirmEquipPopup)
			{
				if (item.Config != null && !item.Config.ItemAttrValue.Contains(EItemAttr.Mythical) && !item.IsThrown)
				{
					// 自动装备的条件：除神话道具外的所有武器和装备
					switch (item.Config.ItemType)
					{
						case MOD.EItemType.Weapon:
						{
							// A weapon goes to slot 0 when no weapon is held. It goes to slot 1
							// only when there are two slots, slot 0 holds a one-handed weapon and
							// slot 1 is empty. For example, [two-handed, null] leaves the new
							// weapon in the bag.
							if (Weapons == null || Weapons.Count == 0)
							{
								await item.EquipWeapon(Role, 0);
								continue;
							}
							if (Weapons.Find(o => { return o != null; }) == null)
							{
								await item.EquipWeapon(Role, 0);
								continue;
							}
							if (Weapons.Count == 2 && Weapons[0] != null && !Weapons[0].IsNeedBoth && Weapons[1] == null)
							{
								await item.EquipWeapon(Role, 1);
								continue;
							}
							break;
						}
						case MOD.EItemType.Equipe:
						{
							// An equip is worn if nothing is worn yet. Otherwise a Book or Cloth
							// is worn only when no item of that type is worn.
							if (Equips == null || Equips.Count == 0)
							{
								await item.EquipItem(Role);
							}
							else
							{
								if (item.Config != null && item.Config.Equip != null)
								{
									if (item.Config.Equip.EquipType == MOD.EEquipType.Book)
									{
										if (Equips.Find(o => { return o.Config != null && o.Config.Equip != null && o.Config.Equip.EquipType == MOD.EEquipType.Book; }) == null)
										{
											await item.EquipItem(Role);
										}
									}
									else if (item.Config.Equip.EquipType == MOD.EEquipType.Cloth)
									{
										if (Equips.Find(o => { return o.Config != null && o.Config.Equip != null && o.Config.Equip.EquipType == MOD.EEquipType.Cloth; }) == null)
										{
											await item.EquipItem(Role);
										}
									}
									else
									{
										// Any type other than Book or Cloth is worn while fewer
										// than four worn items have EquipType None.
										List<MOD_Dynamic_Item> typeEquips = Equips.Where(o => { return o.Config != null && o.Config.Equip != null && o.Config.Equip.EquipType == MOD.EEquipType.None; }).ToList();
										if (typeEquips.Count < 4)
										{
											await item.EquipItem(Role);
										}
									}
								}
							}
							
							break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// 检查背包中道具是否存在.
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public bool IsExitItem(int id)
	{
		// Searches the bag, then equips, then weapons, ignoring null slots, and reports whether a
		// copy exists anywhere.
		MOD_Dynamic_Item item = BagItems.Find(o => { return o != null && o.Id == id; });
		if (item == null && Equips != null)
		{
			item = Equips.Find(o => { return o != null && o.Id == id;});
		}
		if (item == null && Weapons != null)
		{
			item = Weapons.Find(o => { return o != null && o.Id == id; });
		}

		return item != null;
	}

	public async Task RemoveItemAll(int id)
	{
		// The matching items are copied into their own list before any removal, so removing them
		// does not disturb the loop.
		List<MOD_Dynamic_Item> allItems = Role.GetCurrentAllItem();
		List<MOD_Dynamic_Item> exitItems = allItems.Where(o => { return o.Id == id; }).ToList();
		for (int i = 0; i < exitItems.Count; i++)
		{
			int index = i;
			await RemoveItem(false, exitItems[index]);
		}
	}

	/// <summary>
	/// 移除道具.
	/// </summary>
	/// <param name="id"></param>
	public async Task RemoveItem(int id, bool isClear = false)
	{
		// Uses the same bag, equips, weapons search order as IsExitItem. If nothing matches, null
		// is passed on and RemoveItem only logs.
		MOD_Dynamic_Item item = BagItems.Find(o => { return o.Id == id; });
		if (item == null)
		{
			for (int i = 0; i < Equips.Count; i++)
			{
				if (Equips[i] != null && Equips[i].Id == id)
				{
					item = Equips[i];
					break;
				}
			}
		}
		if (item == null)
		{
			for (int i = 0; i < Weapons.Count; i++)
			{
				if (Weapons[i] != null && Weapons[i].Id == id)
				{
					item = Weapons[i];
					break;
				}
			}
		}

		await RemoveItem(isClear, item);
	}

	public async Task AddEquip(int id)
	{
		// Unknown ids return. A known id goes straight into Equips with no tip, trigger or event.
		MOD_Dynamic_Item param = new MOD_Dynamic_Item();
        ItemData itemData = ResManager.Instance.ItemFactory.Find(id);
        if (itemData == null)
        {
            return;
        }
		param.Install(itemData);
		await AddEquip(param);
	}

	public async Task AddEquip(MOD_Dynamic_Item data)
	{
		if (data == null)
		{
			return;
		}
		// The item is marked as worn and taken out of the bag if it was there. EquipItem's logic
		// is not run.
		data.InState = EItemInState.InEquip;
		Equips.Add(data);

		if (BagItems.Contains(data))
		{
			BagItems.Remove(data);
		}
	}

	/// <summary>
	/// 装备区域移除道具,不回到背包
	/// </summary>
	/// <param name="id"></param>
	public async Task RemoveEquip(int id)
	{
		// Passes the first worn item with this id to RemoveItem(false, ...); an id that is not
		// worn leads to a log line.
		MOD_Dynamic_Item itemData = Equips.Find(o => { return o.Id == id; });
		await RemoveItem(false, itemData);
	}

	public async Task RemoveEquip(MOD_Dynamic_Item data)
	{
		// Puts the item back in the bag without a tip or get-effects. Auto-equip is off so the
		// item is not immediately worn again. The Get trigger and BagItemChange still fire.
		if (data != null)
		{
			data.InState = EItemInState.InBag;
			Equips.Remove(data);
			await AddItem(data, null,false,true,true,false, triggerAutoEquip: false);
		}
	}

	public async Task RemoveItem(bool isClear, MOD_Dynamic_Item data)
	{
		if (data != null)
		{
			// InState is read again after the first await, so a state change made inside
			// UnEquipItem decides whether the weapon branch runs. BagItems.Remove does nothing if
			// the item is not in the bag.
			if (data.InState == EItemInState.InEquip)
			{
				await data.UnEquipItem(Role, isClear);
			}

			if (data.InState == EItemInState.InHand)
			{
				await data.UnEquipWeapon(Role, isClear);
			}
			BagItems.Remove(data);
			await GameEventManager.Instance.TriggerEvent(EGameEvent_Role.BagItemChange, Role);
		}
		else
		{
			UnityEngine.Debug.Log("RemoveItem方法data为空");
		}
	}

	/// <summary>
	/// 手持武器.
	/// </summary>
	/// <param name="data"></param>
	/// <param name="index"></param>
	public async Task EquipWeapon(MOD_Dynamic_Item data, int index)
	{
		if (data == null)
		{
			return;
		}
		
		// Weapons is padded to exactly two slots, so index must be 0 or 1.
		if (Weapons.Count == 0)
		{
			Weapons = new List<MOD_Dynamic_Item>() { null, null };
		}

		if (Weapons.Count == 1)
		{
			Weapons.Add(null);
		}

		data.InState = EItemInState.InHand;
		
		// A two-handed weapon unequips every held weapon and takes slot 0. A one-handed weapon
		// first unequips any held two-handed weapon and then whatever is in the target slot.
		if (data.IsNeedBoth)
		{
			for (int i = 0; i < Weapons.Count; i++)
			{
				if (Weapons[i] != null)
				{
					await Weapons[i].UnEquipWeapon(Role);
				}
			}
			Weapons[0] = data;
		}
		else
		{
			for (int i = 0; i < Weapons.Count; i++)
			{
				if (Weapons[i] != null && Weapons[i].IsNeedBoth)
				{
					await Weapons[i].UnEquipWeapon(Role);
				}
			}
			MOD_Dynamic_Item weapon = Weapons[index];
			if (weapon != null)
			{
				await weapon.UnEquipWeapon(Role);
			}
			Weapons[index] = data;
		}

		// The weapon is removed from the bag only after it has been placed in its slot.
		if (BagItems.Contains(data))
		{
			BagItems.Remove(data);
		}
	}

	/// <summary>
	/// 丢弃手持武器.
	/// </summary>
	/// <param name="data"></param>
	public async Task UnEquipWeapon(MOD_Dynamic_Item data)
	{
		if (data == null)
		{
			return;
		}

		// Only a weapon that is actually held is handled. Its slot becomes null, so the list stays
		// two long, and it returns to the bag with the same flags as RemoveEquip.
		int index = Weapons.IndexOf(data);

		if (index != -1)
		{
			Weapons[index] = null;
			await AddItem(data, null,false,true,true, false, triggerAutoEquip: false);
		}
	}

	public async Task ClearAllItem()
	{
		// Worn items are cleared first. The bag is then walked backwards because each RemoveItem
		// shrinks BagItems.
		await UnEquipAllEquipAndWeapon(true);

		if (BagItems != null && BagItems.Count > 0)
		{
			for (int i = BagItems.Count - 1; i >= 0; i--)
			{
				MOD_Dynamic_Item data = BagItems[i];
				await RemoveItem(true, data);
			}
		}
	}

	public async Task ClearAllBuff()
	{
		if (BuffList != null && Role != null)
		{
			// Walks backwards, and the bounds check skips indexes left behind when RemoveBuff
			// takes out more than one entry.
			for (int i = BuffList.Count - 1; i >= 0; i--)
			{
				if (i < BuffList.Count)
				{
					await BuffHelper.RemoveBuff(Role, BuffList[i].Id, true);
				}
			}
		}
	}

	/// <summary>
	/// 触发武器和装备的行为.
	/// </summary>
	/// <param name="type"></param>
	/// <param name="specItem"></param>
	/// <param name="source"></param>
	public async Task TriggerEquipItemEffect(Game.FixedSkill.ESkillTriggerType type, Game.BattleRole source, MOD_Dynamic_Item specItem = null, MOD_Dynamic_Item sourceItem = null)
	{
		// Equips and Weapons are copied before iterating, so effects that change them during an
		// await do not alter the lists being walked. With specItem set, only that exact instance
		// fires; otherwise every non-null item does, worn equips before weapons.
		List<MOD_Dynamic_Item> allEquips = new List<MOD_Dynamic_Item>();

		allEquips.AddRange(Equips);

		for (int i = 0; i < allEquips.Count; i++)
		{
			if (allEquips[i] != null)
			{
				if (specItem != null)
				{
					if (specItem == allEquips[i])
					{
						await _TriggerEquipEffect(allEquips[i], type, source, sourceItem);
					}
				}
				else
				{
					await _TriggerEquipEffect(allEquips[i], type, source, sourceItem);
				}
			}
		}

		List<MOD_Dynamic_Item> allWeapons = new List<MOD_Dynamic_Item>();

		allWeapons.AddRange(Weapons);

		for (int i = 0; i < allWeapons.Count; i++)
		{
			if (allWeapons[i] != null)
			{
				if (specItem != null)
				{
					if (specItem == allWeapons[i])
					{
						await _TriggerEquipEffect(allWeapons[i], type, source, sourceItem);
					}
				}
				else
				{
					await _TriggerEquipEffect(allWeapons[i], type, source, sourceItem);
				}
			}
		}

		allEquips.Clear();
		allWeapons.Clear();
	}
}
