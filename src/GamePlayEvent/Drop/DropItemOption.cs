/*
 * Gameplay options that change roles' inventories, spells, equipment and item charges, plus a
 * storage-box panel gated by entry checks. Each class is a BaseOption whose inspector fields are
 * set through labelled Odin attributes, and whose async Run receives the triggering unit element.
 * Several Run methods resolve a role from that element through a TargetData and return quietly
 * when none is found. They then call role-data or item methods in a loop, awaiting each call so
 * items are processed one at a time in list order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.Drop
{
    [LabelText("显示储存箱(过时)")]
    public class StorageOption : BaseOption
    {
        [LabelText("进入检测")]
        public List<BaseBranchCheck> EnterChecks = new List<BaseBranchCheck>();

        [LabelText("存储箱数据")]
        public ItemStorageData Data = new ItemStorageData();

        [LabelText("关闭自动检测进入条件")]
        public bool IsCloseAutoCheck;
        /// <summary>
        /// Opens the storage panel only when CheckEnter passes. The same BaseKey is passed to the
        /// panel and to GetTakeOutItems, so both refer to the same storage record.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (CheckEnter(element))
            {

                await PrefabSingleton<UIItemStoragePanel>.Instance.Open(element, Data, BaseKey);
            }
        }

        /// <summary>
        /// When IsCloseAutoCheck is false this returns true without checking anything. When it is
        /// true, entry needs at least one item that has not been taken out yet and also needs
        /// EnterChecks to pass. Example: Items [5,7] with taken-out items [5] gives true for item
        /// 7, so EnterChecks decides. If every item is taken out, or Items is empty, the result
        /// stays false.
        /// </summary>
        public override bool CheckEnter(MOD_Entity_BaseUnit element)
        {
            if (!IsCloseAutoCheck)
                return true;
            bool result = false;
            // Takes are looked up per record and per BaseKey, so each storage option tracks its
            // own withdrawals.
            var curTakes = Data.GetTakeOutItems(element.CurrentRecordData, BaseKey);
            for (int i = 0; i < Data.Items.Count; i++)
            {
                int itemId = Data.Items[i];
                if(curTakes.Contains(itemId))
                    continue;
                result = true;
            }

            // EnterChecks is evaluated only once an untaken item exists.
            if (result && MapEventHelper.IsReach(EnterChecks, element))
            {
                return result;
            }
            return false;
        }
    }

    [LabelText("角色增加法术")]
    [HelpLink("https://wiki.example/gameplay/options#jOLVr")]
    public class AddMagicOption:BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("法术")]
        public NameToId Magic = new NameToId() { Type = ESheetType.Magic };
        /// <summary>
        /// Does nothing when the target cannot be resolved.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var Target = Target_Role.GetTargetRole(element);
            if (Target != null)
            {
                // The option's hash code, as a string, is passed along with the spell id.
                await Target.GetRoleData().Role.AddMagicSkill(Magic.Id, GetHashCode().ToString());
                // The game record entry is written only for a target that is the hero.
                if (Target.Hero != null)
                {
                    Singleton<GameRecordManager>.Instance.AddGameRecord(Magic.Id);
                }
            }
        }
    }

    [LabelText("角色增加道具")]
    [HelpLink("https://wiki.example/gameplay/options#IfBJj")]
    public class AddItemOption:BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("道具")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int Id;

        [LabelText("道具列表")]
        [ShowIf("@Id==0")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public List<int> Ids=new List<int>();
               
        /// <summary>
        /// fromKey falls back to an empty string when the element or its data is null, so a trigger
        /// without data can still grant items.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            string fromKey = element == null||element.Data==null ? "" : element.Data.GetKey();
            MOD_Entity_Role Target = null;
            // With no TargetData configured, the map hero receives the items.
            if (Target_Role != null)
            {
                Target = Target_Role.GetTargetRole(element);
            }
            else
            {
                Target= BattleHelper.MapHero;
            }

            if (Target == null)
                return;

            // A non-empty Ids list takes precedence, and Id is then ignored. The inspector shows
            // the list only while Id is 0.
            if (Ids != null && Ids.Count > 0)
            {
                await Target.GetRoleData().AddItem(Ids, fromKey);
            }
            else
            {
                await Target.GetRoleData().AddItem(Id, fromKey);
            }
        }
    }

    [LabelText("角色添加装备")]
    [HelpLink("https://wiki.example/gameplay/options#KUVry")]
    public class AddEquipToRoleOption : BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("武器")]
        public bool IsWeapon=true;

        [LabelText("装备位置")]
        public int Index;

        [LabelText("道具列表")]
        public NameToIdList Items=new NameToIdList(){Type = ESheetType.Item};

        /// <summary>
        /// Looks up each listed id in the item factory and equips only items whose configured type
        /// matches the mode. With IsWeapon, only Weapon items are equipped, into slot Index.
        /// Otherwise, only Equipe items are equipped. Items of any other type are skipped silently.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role role;
            if (Target_Role != null)
            {
                role=Target_Role.GetTargetRole(element);
            }
            else
            {
                role=BattleHelper.MapHero;
            }

            if (role == null)
                return;
            for (int i = 0; i < Items.Ids.Count; i++)
            {
                if (IsWeapon)
                {
                    MOD_Dynamic_Item item= Singleton<ResManager>.Instance.ItemFactory.GetData(Items.Ids[i]);
                    if (item.Config.ItemType==EItemType.Weapon)
                    {
                        await item.EquipWeapon(role.GetRoleData().Role,Index);
                    }
                }
                else
                {
                    MOD_Dynamic_Item item = Singleton<ResManager>.Instance.ItemFactory.GetData(Items.Ids[i]);
                    if (item.Config.ItemType == EItemType.Equipe)
                    {
                        await item.EquipItem(role.GetRoleData().Role);
                    }
                }
            }
        }
    }

    [LabelText("角色删除道具")]
    [HelpLink("https://wiki.example/gameplay/options#IjVxU")]
    public class DeleteItemOption : BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("销毁的道具列表")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public List<int> IdList=new List<int>();

        [LabelText("同名根除")]
        public bool IsClearId = false;

        /// <summary>
        /// With no TargetData, items are removed from the scene hero's data instead of a resolved
        /// role. IsClearId selects RemoveItemAll for every copy of an id, instead of RemoveItem. An
        /// id listed twice is removed twice.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (Target_Role == null)
            {
                for (int i = 0; i < IdList.Count; i++)
                {
                    int id = IdList[i];
                    if (IsClearId)
                    {
                        await BattleHelper.SceneHeroInfo.Data.RemoveItemAll(id);
                    }
                    else
                    {
                        await BattleHelper.SceneHeroInfo.Data.RemoveItem(id);
                    }
                }

            }
            else
            {
                MOD_Entity_Role role = null;
                if (Target_Role != null)
                {

                    role = Target_Role.GetTargetRole(element);
                }

                if (role != null)
                {
                    for (int i = 0; i < IdList.Count; i++)
                    {
                        int id = IdList[i];
                        if (IsClearId)
                        {
                            await role.GetRoleData().RemoveItemAll(id);
                        }
                        else
                        {
                            await role.GetRoleData().RemoveItem(id);
                        }
                    }
                }
            }
         
        }
    }

    [LabelText("添加所有道具-开发者用")]
    public class AddAllItemOption : BaseOption
    {
        [LabelText("道具标签")]
        public ItemData.EItemDesignTag Tag;
        /// <summary>
        /// Grants the hero every factory item whose DesignTag equals Tag, scanning the whole item
        /// list. The AddItem call is not awaited, so this Run finishes without waiting on those
        /// additions.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            for (int i = 0; i < Singleton<ResManager>.Instance.ItemFactory.Items.Count; i++)
            {
                if (Singleton<ResManager>.Instance.ItemFactory.Items[i].DesignTag == Tag)
                {
                    BattleHelper.Record.HeroRole.Data.AddItem(Singleton<ResManager>.Instance.ItemFactory.Items[i].GetUniqueId(), null, false);
                }
            }
        }
    }

    [LabelText("角色给与道具")]
    [HelpLink("https://wiki.example/gameplay/options#tfQtm")]
    public class RoleGiveItemOption: BaseOption
    {
        [LabelText("给与者")]
        public TargetData Self_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("收受者")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("道具列表")]
        public NameToIdList ItemList = new NameToIdList() { Type = ESheetType.Item };

        /// <summary>
        /// Both giver and receiver are resolved only when Target_Role is set. Each listed id moves
        /// only if the giver holds it. It is removed from the giver before being added to the
        /// receiver. Missing ids are skipped.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role self = null, target = null;
            if (Target_Role != null)
            {
                self = Self_Role.GetTargetRole(element);
                target = Target_Role.GetTargetRole(element);
            }
            if (self != null && target != null)
            {
                var selfData = self.GetRoleData();
                var targetData = target.GetRoleData();
                for (int i = 0; i < ItemList.Ids.Count; i++)
                {
                    int tarId = ItemList.Ids[i];
                    if (selfData.IsExitItem(tarId))
                    {
                        await selfData.RemoveItem(tarId);
                        await targetData.AddItem(tarId);
                    }
                }
               
            }
        }
    }

    [LabelText("角色修改物品充能")]
    [HelpLink("https://wiki.example/gameplay/options#XDhF5")]
    public class ChangeItemChargeOption : BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("物品")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int Id;

        [LabelText("增加充能")]
        public int AddChange;
        [LabelText("设置充能")]
        public int SetChange;
        /// <summary>
        /// Reaches the BattleRole through the target's Role.Model, and stops if any link in that
        /// chain is null. Only an item with charge support and a matching Id is changed.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            BattleRole role = null;
            if (Target_Role != null)
            {
                var entity = Target_Role.GetTarget(element);
                if (entity != null && entity.Role != null && entity.Role.Model != null)
                {
                    role = entity.Role.Model.Role;
                }
            }
            if (role != null)
            {
                var items = role.GetCurrentAllItem();
                var item = items.Find(o => o.Id == Id);
                if (item != null&&item.IsExitCharge)
                {
                    // Add runs before set, so when both are non-zero the set value wins. Example:
                    // charge 3, AddChange 2, SetChange 0 gives 5. A field left at 0 is not
                    // applied.
                    if (AddChange != 0)
                    {
                        await item.SetCharge(role,item.GetCharge(role.Data) + AddChange);
                    }

                    if (SetChange != 0)
                    {
                        await item.SetCharge(role,SetChange);
                    }
                }
               
            }
        }
    }
   
}
