/*
 * Item effect that adds each configured buff id to one role, chosen by three flags checked in
 * priority order: the scene hero, then the item user, then the target's current attack targets,
 * falling back to the given target. During the battle result stage, each visible buff is also
 * written to the fight log. GetOptionLocalization builds the comma-joined description shown for
 * the item.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;
using Game;
using LitJson;

namespace MOD
{
    [LabelText("增加Buff")]
    public class Item_AddBuffOption : ItemBaseOption
    {
        [LabelText("Buff列表"), ValueDropdown("@MODHelper.EditorConfigBuffList")] public List<int> BuffList = new List<int>();

        /// <summary>
        /// The inspector hides each of AddToHero and AddToSource while the other is set. If both
        /// still end up true, the code checks AddToHero first.
        /// </summary>
        [LabelText("添加到玩家角色"), ShowIf("@AddToSource == false")] public bool AddToHero = false;
        [LabelText("添加到道具使用者"), ShowIf("@AddToHero == false")] public bool AddToSource = false;
        [LabelText("添加到当前攻击目标")] public bool AddToAttackTarget = false;
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            for (int i = 0; i < BuffList.Count; i++)
            {
                if (AddToHero)
                {
                    await BuffHelper.AddBuff(BattleHelper.SceneHeroInfo, source, BuffList[i]);
                }
                else
                {
                    if (AddToSource)
                    {
                        await BuffHelper.AddBuff(source, source, BuffList[i]);
                    }
                    else
                    {
                        // Applies only inside a battle, to every role the target is currently
                        // acting on. Outside battle, or when the target has no behaviour targets,
                        // this buff is skipped.
                        if (AddToAttackTarget)
                        {
                            if(BattleHelper.IsInBattle && target.CurrentBehaviourData != null && target.CurrentBehaviourData.Targets.Count > 0)
                            {
                                for (int j = 0; j < target.CurrentBehaviourData.Targets.Count; j++)
                                {
                                    await BuffHelper.AddBuff(target.CurrentBehaviourData.Targets[j], source, BuffList[i]);
                                }
                            }
                        }
                        else
                        {
                            await BuffHelper.AddBuff(target, source, BuffList[i]);
                        }
                    }
                }

                // Log entries are recorded only while the fight is in its result stage and a
                // recorder exists. The entry is attached to target with the added flag true.
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage && BattleHelper.FightContent.LogRecorder != null)
                {
                    LocalizationKeyData name = new LocalizationKeyData();
                    bool isShowUI = true;
                    var buffData = Singleton<ResManager>.Instance.BuffFactory.GetConfig(BuffList[i]);
                    if (buffData != null)
                    {
                        name = buffData.Name;
                        isShowUI = buffData.IsShowUI;
                    }

                    // A found config with a null Name falls back to a text key holding the id, so
                    // buff 1203 is logged as "1203".
                    if (name == null)
                    {
                        LocalizationGlobalKeyData globalName = new LocalizationGlobalKeyData();
                        globalName.InputText = BuffList[i] + "";
                        name = globalName;
                    }

                    // Buffs configured with IsShowUI false are still applied but not logged. A
                    // missing config counts as visible.
                    if (isShowUI)
                    {
                        BattleSkillEffectLogData logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.BuffChange, BuffId = BuffList[i] };
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, true, name);
                    }
                }
            }
        }

        public override string GetOptionLocalization()
        {
            string showContent = "";
            List<string> descs = new List<string>();

            var buffs = Singleton<ResManager>.Instance.BuffFactory.Buffs;

            if (BuffList != null && BuffList.Count > 0)
            {
                for (int i = 0; i < BuffList.Count; i++)
                {

                    // Ids with no matching loaded buff are left out of the text entirely.
                    var buff = buffs.Find(o => o.Id == BuffList[i]);
                    if (buff != null)
                    {
                        string name = buff.Id.ToString();
                        // The id string stays as the name when the buff has no localized name
                        // text.
                        if (buff.Name != null && !string.IsNullOrEmpty(buff.Name.InputText))
                        {
                            name = buff.Name.GetValue();
                        }
                        string desc = Singleton<LocalizationHandler>.Instance.GetGlobalValue("增加") + " " + name;
                        descs.Add(desc);
                    }
                }
            }

            // Joins entries with commas and no trailing comma. With X as the localized add text,
            // two buffs give "X A,X B", and an empty list gives an empty string.
            for (int i = 0; i < descs.Count; i++)
            {
                showContent += descs[i];
                if (i < descs.Count - 1)
                {
                    showContent += ",";
                }
            }

            return showContent;
        }
    }

}
