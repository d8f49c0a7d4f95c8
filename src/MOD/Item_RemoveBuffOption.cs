/*
 * Item effect that removes each configured buff id from one role: the scene hero if RemoveHero is
 * set, else the item user if RemoveSource is set, else the target. During the battle result stage,
 * each visible removal is written to the fight log. GetOptionLocalization builds the comma-joined
 * removal description.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;
using Game;
using LitJson;

namespace MOD
{
    [LabelText("移除Buff")]
    public class Item_RemoveBuffOption : ItemBaseOption
    {
        [LabelText("Buff列表"), ValueDropdown("@MODHelper.EditorConfigBuffList")] public List<int> BuffList = new List<int>();
        /// <summary>
        /// The inspector shows only one of these two flags at a time. RemoveHero wins if both are
        /// set.
        /// </summary>
        [LabelText("移除玩家角色buff"), ShowIf("@RemoveSource == false")] public bool RemoveHero = false;
        [LabelText("移除道具使用者buff"), ShowIf("@RemoveHero == false")] public bool RemoveSource = false;

        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            for (int i = 0; i < BuffList.Count; i++)
            {
                if (RemoveHero)
                {
                    await BuffHelper.RemoveBuff(BattleHelper.SceneHeroInfo, BuffList[i]);
                }
                else
                {
                    if (RemoveSource)
                    {
                        await BuffHelper.RemoveBuff(source, BuffList[i]);
                    }
                    else
                    {
                        await BuffHelper.RemoveBuff(target, BuffList[i]);
                    }
                }
                // Logs only in the result stage with a recorder present. The entry is attached to
                // target with the added flag false.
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

                    // A config with a null Name falls back to its id as text, so buff 88 is logged
                    // as "88".
                    if (name == null)
                    {
                        LocalizationGlobalKeyData globalName = new LocalizationGlobalKeyData();
                        globalName.InputText = BuffList[i] + "";
                        name = globalName;
                    }

                    // Buffs with IsShowUI false are still removed but not logged.
                    if (isShowUI)
                    {
                        BattleSkillEffectLogData logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.BuffChange, BuffId = BuffList[i] };
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, false, name);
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

                    // Ids not found among the loaded buffs are omitted from the text.
                    var buff = buffs.Find(o => o.Id == BuffList[i]);
                    if (buff != null)
                    {
                        string name = buff.Id.ToString();
                        if (buff.Name != null && !string.IsNullOrEmpty(buff.Name.InputText))
                        {
                            name = buff.Name.GetValue();
                        }
                        string desc = Singleton<LocalizationHandler>.Instance.GetGlobalValue("移除") + " " + name;
                        descs.Add(desc);
                    }
                }
            }

            // Entries are comma-joined, so an empty or fully unmatched list returns an empty
            // string.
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
