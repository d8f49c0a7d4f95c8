/*
 * Heals living targets and strips some of their listed ailments. A fallen target instead gets the
 * first-aid buff, carrying the same heal range and removal list. RecoverHp is parsed once into a
 * min and max, and a random subset of CanRemoveBuffList is chosen once; both are then applied to
 * every target. Healing someone other than the caster also fires the heal-other concept trait, at
 * most once per battle, guarded by a fight record.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;

namespace BattleSkillEvent
{
    [LabelText("急救")]
    [HelpLink("https://help.example/battle-skill-options#SUsBP")]
    public class FirstAidOption : BattleSkillBaseOption
    {
        //恢复的血量
        [LabelText("恢复的血量")]
        public string RecoverHp; 

        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("可移除的异常状态")]
        public List<int> CanRemoveBuffList = new List<int>();

        [LabelText("移除的异常状态数量")]
        public int RemoveBuffCount;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // RecoverHp accepts three forms. A plain integer sets min and max equal ("5" gives 5
            // and 5), text containing D or d is read as dice notation, and "a-b" splits into a
            // range ("3-8" gives 3 and 8). Anything else leaves both at zero, which disables
            // direct healing.
            int minRecoverHp = 0;
            int maxRecoverHp = 0;
            int number = 0;
            if (int.TryParse(this.RecoverHp, out number))
            {
                minRecoverHp = number;
                maxRecoverHp = number;
            }
            else
            {
                bool isDice = this.RecoverHp.Contains("D") ? true : this.RecoverHp.Contains("d");
                if (isDice == true)
                {
                    // For dice text, GetValue(false) is stored as the minimum and GetValue(true)
                    // as the maximum.
                    DiceValueData diceData = new DiceValueData();
                    diceData.FreshDiceValue(this.RecoverHp);
                    minRecoverHp = diceData.GetValue(false);
                    maxRecoverHp = diceData.GetValue(true);
                }
                else
                {
                    // A range needs exactly two parts around one hyphen, and each part goes
                    // through int.Parse.
                    string[] range = this.RecoverHp.Split('-');
                    if (range != null && range.Length == 2)
                    {
                        minRecoverHp = int.Parse(range[0]);
                        maxRecoverHp = int.Parse(range[1]);
                    }
                }
            }
            List<int> toRemoveBuff = new List<int>();
            if (this.CanRemoveBuffList.Count > 0)
            {
                // When RemoveBuffCount is at least the list size, every listed buff is removed and
                // no draw is made.
                if(this.RemoveBuffCount >= this.CanRemoveBuffList.Count)
                {
                    toRemoveBuff.AddRange(this.CanRemoveBuffList);
                }
                else
                {
                    // Draws without repeats by removing each picked id from a copy. With the list
                    // [A, B, C] and a count of 2, the first draw picks from three ids and the
                    // second from the remaining two. A count of zero or less picks none.
                    List<int> tempBuffList = new List<int>();
                    tempBuffList.AddRange(this.CanRemoveBuffList);
                    for (int i = 0; i < this.RemoveBuffCount; i++)
                    {
                        int index = BattleHelper.RandomRange(0, tempBuffList.Count);
                        int id = tempBuffList[index];
                        toRemoveBuff.Add(id);
                        tempBuffList.RemoveAt(index);
                    }
                }
            }
            
            for (int i = 0; i < data.Targets.Count; i++)
            {
                BattleRole target = data.Targets[i];
                // Fallen targets are not healed directly; each one gets the first-aid buff, with
                // its own copy of the removal list in the param data.
                if (target.IsDeath == true)
                {
                    FirstAidParamData addDeathData = new FirstAidParamData();
                    addDeathData.MinRecoverHp = minRecoverHp;
                    addDeathData.MaxRecoverHp = maxRecoverHp;
                    addDeathData.ToRemoveBuffs = new List<int>();
                    addDeathData.ToRemoveBuffs.AddRange(toRemoveBuff);
                    await BuffHelper.AddBuff(target, target, GameConstants.FIRST_AID_BUFF_ID, true, new object[] { addDeathData });
                }
                else
                { 
                    // Healing happens only when both bounds are positive, and equal bounds heal
                    // that exact amount.
                    if(minRecoverHp > 0 && maxRecoverHp > 0)
                    {
                        if(minRecoverHp == maxRecoverHp)
                        {
                            await target.RecoverSelf(minRecoverHp, false, data.Self);
                        }
                        else
                        {
                            // The upper bound is passed as max + 1; for "3-8" the call is
                            // RandomRange(3, 9).
                            int iRecoverHp = BattleHelper.RandomRange(minRecoverHp, maxRecoverHp + 1);
                            await target.RecoverSelf(iRecoverHp, false, data.Self);
                        }
                        
                    }
                    if(toRemoveBuff.Count > 0)
                    {
                        for (int j = 0; j < toRemoveBuff.Count; j++)
                        {
                            int buffId = toRemoveBuff[j];
                            await BuffHelper.RemoveBuff(target, buffId, true);
                        }
                    }
                } 
                // Healing oneself never triggers the trait. The record key is set right after the
                // trigger, so later heals in the same battle that check this key skip it.
                if (data.Self != target && BattleHelper.IsInBattle == true)
                {
                    if(BattleHelper.FightContent.CreateInfo != null &&
                        BattleHelper.FightContent.HaveBattleRecord(BattleFightContent.HEAL_TRAIT_TRIGGER_RECORD_KEY) == false)
                    {
                        await TraitHelper.TriggerConceptTrait(data.Self, MOD.EConceptTraitTrigger.HealOtherInBattle, 0, 0, 
                            BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                        BattleHelper.FightContent.AddBattleRecord(BattleFightContent.HEAL_TRAIT_TRIGGER_RECORD_KEY, 1, 0);
                    }
                }
            }
        }
    }
}
