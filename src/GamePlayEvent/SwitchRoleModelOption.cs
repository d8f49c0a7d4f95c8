/*
 * Replaces a target role's model at runtime and can also reload its configured identity. Run
 * resolves the role, loads the new model prefab (from ModelReference's key or by RoleModelName)
 * and attaches it under the role. It then unequips all weapons and equipment, snapshots currency
 * and items, and swaps the model. When RoleId is set, it reloads config data and traits, restores
 * the snapshot and removes all buffs. The model choice is stored on the role data, equipment is
 * re-equipped unless RemoveEquip is set, and a TeamChange event is raised last.
 */
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("角色替换模型")]
    [HelpLink("https://docs.example/mod-guide#EOQeI")]
    public class SwitchRoleModelOption : BaseOption
    {

        public TargetData Target_Role = new TargetData { ShowType = TargetData.EShowType.Npc };

        [HideInInspector]
        [ShowIf("@false")]
        public string ModelPath;

        [LabelText("人物模型名称")]
        [ValueDropdown("@MODHelper.EditorRoleModelNames")]
        public string RoleModelName;

        /// <summary>
        /// 模型配置
        /// </summary>
        [LabelText("模型配置(已过时)")]
        public PrefabResoureReference ModelReference = new PrefabResoureReference { ReferenceType = EPrefabReferenceType.RoleModel };

        [LabelText("人物ID")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public int RoleId;


        [LabelText("卸下已装备道具")]
        public bool RemoveEquip;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {

            // ModelReference is non-null by default, so this exits only when it has been nulled
            // and no name is set. An empty key with no name falls through and returns later, once
            // no model loads.
            if (ModelReference == null && string.IsNullOrEmpty(RoleModelName))
            {
                return;
            }


            MOD_Entity_Role role = null;


            if (Target_Role != null)
            {
                var target = Target_Role.GetTarget(element);
                if (target != null)
                {
                    role = target.Role;
                }
            }

            if (role == null)
            {
                return;
            }
            // Facing is saved before the swap and reapplied through FreshDir after the new model
            // is installed.
            var tmpDir = role.CurrentRecordData.Loaction.Dir;
            GameObject resModelObj = null;

            // A non-empty ModelReference key takes precedence over RoleModelName when loading.
            if (ModelReference != null && !string.IsNullOrEmpty(ModelReference.Key))
            {

                await ResourceLibraryHelper.GetResLoad(ModelReference, true, (o) =>
                {
                    resModelObj = o;
                });
            }
            else if (!string.IsNullOrEmpty(RoleModelName))
            {


                await MODHelper.LoadRoleModel(RoleModelName, (o) =>
                {
                    resModelObj = o;
                });
            }

            if (resModelObj == null)
            {
                return;
            }

            RoleModel loadModel = resModelObj.GetComponent<RoleModel>();
            if (loadModel == null)
            {
                return;
            }

            // The new model is attached at zero local offset and rotation. The early exits below
            // recycle it.
            resModelObj.transform.SetParent(role.transform);
            resModelObj.transform.localPosition = Vector3.zero;
            resModelObj.transform.localRotation = Quaternion.identity;


            //卸载并还原身上的道具到包里
            var tarRoleData = role.GetRoleData();
            if (tarRoleData == null)
            {
                GameHelper.Recycle(resModelObj.transform, true);
                return;
            }

            // Unequipping works on copies of Weapons and Equips. The copies' indices are reused as
            // weapon slots when re-equipping.
            List<MOD_Dynamic_Item> weaponList = new List<MOD_Dynamic_Item>();
            List<MOD_Dynamic_Item> equipList = new List<MOD_Dynamic_Item>();
            //卸掉武器
            if (tarRoleData.Weapons != null)
            {

                weaponList.AddRange(tarRoleData.Weapons);
                for (var i = 0; i < weaponList.Count; i++)
                {
                    if (weaponList[i] != null)
                    {
                        await weaponList[i].UnEquipWeapon(tarRoleData.Role, false);

                    }
                }
            }
            //卸掉装备
            if (tarRoleData.Equips != null)
            {
                equipList.AddRange(tarRoleData.Equips);
                for (var i = 0; i < equipList.Count; i++)
                {
                    if (equipList[i] != null)
                    {
                        await equipList[i].UnEquipItem(tarRoleData.Role, false);

                    }
                }
            }


            // Currency is read after unequipping. It is written back only in the RoleId branch.
            float goldNum = tarRoleData.Gold;
            int bulltNum = tarRoleData.Bullet;
            int partsNum = tarRoleData.Parts;
            int moonLightStoneNum = tarRoleData.MoonLightStone;

            var tmpItmes = new List<MOD_Dynamic_Item>();
            // AllItem is copied one element at a time into tmpItmes. The copy is re-added to
            // BagItems only when RoleId is non-zero.
            var unEquipTempBag = tarRoleData.Role.AllItem;


            for (var i = 0; i < unEquipTempBag.Count; i++)
            {
                tmpItmes.Add(unEquipTempBag[i]);
            }




            Game.BattleRole tarRoleInfo = tarRoleData.Role;
            if (tarRoleInfo == null)
            {
                GameHelper.Recycle(resModelObj.transform, true);
                return;
            }

            //移除掉原模型
            role.Model.UnInstall();
            // The old model is uninstalled and recycled before the new one is installed and
            // assigned to both the entity and the BattleRole.
            GameHelper.Recycle(role.Model.transform, true);

            //重新安装数据
            loadModel.Install(tarRoleInfo, role,true,false,true);

            role.Model = loadModel;

            //取消动画
            role.Model.enabled = false;

            tarRoleInfo.Model = loadModel;

            role.FreshDir(tmpDir);

            // RoleId 0 keeps the current identity. Any other value reloads config data and traits
            // for that id before restoring the saved currency and items.
            if (RoleId != 0)
            {
                tarRoleData.LoadConfigData(RoleId);

                await tarRoleData.InstallConfigTrait();

                // RoleModelName is stored in preference to a cloned ModelReference, which is the
                // reverse of the load order. If both are set, the model loads from the reference
                // but the name is what gets stored.
                if (!string.IsNullOrEmpty(RoleModelName))
                {
                    tarRoleData.Custom_RoleModelName = RoleModelName;
                }
                else if (ModelReference != null && !string.IsNullOrEmpty(ModelReference.Key))
                {
                    tarRoleData.Custom_ModelReference = GameHelper.Clone<PrefabResoureReference>(ModelReference);
                }

                tarRoleData.Gold = goldNum;
                tarRoleData.Bullet = bulltNum;
                tarRoleData.Parts = partsNum;
                tarRoleData.MoonLightStone = moonLightStoneNum;

                //重新加入数据
                for (var i = 0; i < tmpItmes.Count; i++)
                {
                    // Items are added on top of whatever BagItems holds after LoadConfigData.
                    tarRoleData.BagItems.Add(tmpItmes[i]);
                }

                tarRoleData.Role = tarRoleInfo;

                //先把身上的buff全部卸载
                if (tarRoleInfo.Data.BuffList != null)
                {
                    // The loop walks from the end, so removals from BuffList during the loop do
                    // not shift entries that have not been visited yet.
                    for (int i = tarRoleInfo.Data.BuffList.Count - 1; i >= 0; i--)
                    {
                        var buff = tarRoleInfo.Data.BuffList[i];
                        await BuffHelper.RemoveBuff(tarRoleInfo, buff.Id, true);
                    }

                }
            }
            else
            {
                if (!string.IsNullOrEmpty(RoleModelName))
                {
                    tarRoleData.Custom_RoleModelName = RoleModelName;
                }
                else if (ModelReference != null && !string.IsNullOrEmpty(ModelReference.Key))
                {
                    tarRoleData.Custom_ModelReference = GameHelper.Clone<PrefabResoureReference>(ModelReference);
                }
            }



            // When RemoveEquip is false, each weapon goes back to its original slot index i and
            // each equipment item is re-equipped. Otherwise they all stay unequipped.
            if (RemoveEquip == false)
            {
                for (var i = 0; i < weaponList.Count; i++)
                {
                    if (weaponList[i] != null)
                    {
                        await weaponList[i].EquipWeapon(tarRoleData.Role, i, true);

                    }
                }

            
                for (var i = 0; i < equipList.Count; i++)
                {
                    if (equipList[i] != null)
                    {
                        await equipList[i].EquipItem(tarRoleData.Role,true);

                    }
                }
            }
            // Clearing these local lists does not touch the role's data.
            weaponList.Clear();
            equipList.Clear();

            // Raised after all changes, with the BattleRole as its argument.
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.TeamChange, tarRoleInfo);
    
        }
    }
}
