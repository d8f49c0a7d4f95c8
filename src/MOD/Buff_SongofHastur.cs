/*
 * Moves negative buffs off a role onto one random role of the other side, keeping their layer
 * counts. In the non-add mode, every negative buff on the buff's target role that is not in
 * BuffList is recorded with its layer count and removed. A receiver is then picked, from
 * current-wave enemies for an ally or from all allies for an enemy, and is given each recorded
 * buff. In add mode the same transfer runs only when the extra arguments name a negative,
 * non-excluded buff and the trigger flag is true.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    
    /// <summary>
    /// Id and layer count of one buff taken from the source role, kept until it is given to the
    /// receiver.
    /// </summary>
    public class BuffLayerData
    {
        public int Layer;
        public int Id;
    }
    /// <summary>
    /// 升天之歌特殊效果
    /// </summary>
    [LabelText("哈斯塔之歌效果（非通用效果）")]
    public class Buff_SongofHasturOption : BaseBuffOption
    {
        /// <summary>
        /// Buff ids listed here are never moved, in either mode.
        /// </summary>
        [LabelText("Buff剔除列表")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]   
        public List<int> BuffList = new List<int>();

        /// <summary>
        /// False moves debuffs whenever OnAction runs; true expects the new buff id in paramArgs
        /// and moves debuffs only when that buff qualifies.
        /// </summary>
        [LabelText("添加时触发")]
        public bool IsAdd;
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (!IsAdd)
            {
                List<Game.BattleRole> targetList = new List<Game.BattleRole>();
                // The side is chosen from buff.TargetRole, not from the target argument.
                targetList.AddRange(
                    buff.TargetRole.IsAlly ? BattleHelper.FightContent.CurWaveEnemies : BattleHelper.FightContent.AllAllies);
                
                // With no role on the other side, no buff is removed.
                if (targetList.Count == 0)
                {
                    return;
                }
                List<BuffLayerData> buffList = new List<BuffLayerData>();
                // Walking from the end means entries that RemoveBuff may take out of the list do
                // not shift the ones still to visit.
                for (int i = buff.TargetRole.Data.BuffList.Count - 1; i >= 0; i--)
                {
                    var tmpData = buff.TargetRole.Data.BuffList[i];
                    if (tmpData.Config != null && !BuffList.Contains(tmpData.Id))
                    {
                        if (tmpData.Config.BuffEffectType == EBuffEffectType.Negative)
                        {
                            var movedBuff = new BuffLayerData();
                            movedBuff.Layer = tmpData.CurLayer;
                            // A buff with layer 0 still counts as one layer on the receiver.
                            if (movedBuff.Layer == 0)
                            {
                                movedBuff.Layer = 1;
                            }
                            movedBuff.Id = tmpData.Id;
                            buffList.Add(movedBuff);
                            await tmpData.RemoveBuff(buff.TargetRole);
                        }
                    }
                }

                //随机一个目标
                var receiver = targetList[BattleHelper.RandomRange(0, targetList.Count)];
                if (receiver != null)
                {
                    //赋予buff
                    for (int i = 0; i < buffList.Count; i++)
                    {
                        var addLayer = 0;
                        var movedBuff = buffList[i];
                        // When the receiver lacks the buff, it is added and only the difference
                        // goes on top: 3 moved layers and a new buff starting at 1 give 2 more,
                        // for a total of 3. When the receiver already has the buff, all moved
                        // layers stack, so 2 held plus 3 moved gives 5.
                        if (!BuffHelper.HaveBuff(receiver, movedBuff.Id))
                        {
                            await BuffHelper.AddBuff(receiver, receiver, movedBuff.Id, true);
                            var addedBuff = BuffHelper.GetBuff(receiver, movedBuff.Id);
                            if (addedBuff != null)
                            {
                                addLayer = movedBuff.Layer - addedBuff.CurLayer;
                            }
                        }
                        else
                        {
                            addLayer = movedBuff.Layer;
                        }

                        // If the buff cannot be found on the receiver, its layers are left
                        // unchanged.
                        var receiverBuff = BuffHelper.GetBuff(receiver, movedBuff.Id);
                        if (receiverBuff != null)
                        {
                            await receiverBuff.ChangeLayer(receiver, addLayer, false, false);
                        }
                    }
                }
            }
            else
            {
                if (paramArgs == null)
                {
                    return;
                }

                int buffId = 0;
                bool triggerNow = false;
                // Two arguments are read as buff id and trigger flag; any other length reads only
                // the buff id and triggers at once. Both casts expect boxed int and bool values.
                if (paramArgs.Length == 2)
                {
                    buffId = (int)paramArgs[0];
                    triggerNow = (bool)paramArgs[1];
                }
                else
                {
                    buffId = (int)paramArgs[0];
                    triggerNow = true;
                }
                
                if (triggerNow)
                {
                    //当次立刻转移debuff到其他阵营角色身上
                    if (BuffList != null && BuffList.Contains(buffId))
                    {
                        return;
                    }
                    // An incoming buff in BuffList already stopped the call above; one missing
                    // from the buff table or not negative also leaves all debuffs in place.
                    var conf = Singleton<ResManager>.Instance.BuffFactory.Find(buffId);
                    if (conf != null && conf.BuffEffectType == EBuffEffectType.Negative)
                    {
                        List<Game.BattleRole> targetList = new List<Game.BattleRole>();
                        targetList.AddRange(
                            buff.TargetRole.IsAlly ? BattleHelper.FightContent.CurWaveEnemies : BattleHelper.FightContent.AllAllies);
                
                        if (targetList.Count == 0)
                        {
                            return;
                        }
                        // From here the transfer matches the non-add branch: every qualifying
                        // debuff is moved, not only the incoming one.
                        List<BuffLayerData> buffList = new List<BuffLayerData>();
                        for (int i = buff.TargetRole.Data.BuffList.Count - 1; i >= 0; i--)
                        {
                            var tmpData = buff.TargetRole.Data.BuffList[i];
                            if (tmpData.Config != null && !BuffList.Contains(tmpData.Id))
                            {
                                if (tmpData.Config.BuffEffectType == EBuffEffectType.Negative)
                                {
                                    var movedBuff = new BuffLayerData();
                                    movedBuff.Layer = tmpData.CurLayer;
                                    if (movedBuff.Layer == 0)
                                    {
                                        movedBuff.Layer = 1;
                                    }
                                    movedBuff.Id = tmpData.Id;
                                    buffList.Add(movedBuff);
                                    await tmpData.RemoveBuff(buff.TargetRole);
                                }
                            }
                        }

                        //随机一个目标
                        var receiver = targetList[BattleHelper.RandomRange(0, targetList.Count)];
                        if (receiver != null)
                        {
                            //赋予buff
                            for (int i = 0; i < buffList.Count; i++)
                            {
                                var addLayer = 0;
                                var movedBuff = buffList[i];
                                if (!BuffHelper.HaveBuff(receiver, movedBuff.Id))
                                {
                                    await BuffHelper.AddBuff(receiver, receiver, movedBuff.Id, true);
                                    var addedBuff = BuffHelper.GetBuff(receiver, movedBuff.Id);
                                    if (addedBuff != null)
                                    {
                                        addLayer = movedBuff.Layer - addedBuff.CurLayer;
                                    }
                                }
                                else
                                {
                                    addLayer = movedBuff.Layer;
                                }

                                var receiverBuff = BuffHelper.GetBuff(receiver, movedBuff.Id);
                                if (receiverBuff != null)
                                {
                                    await receiverBuff.ChangeLayer(receiver, addLayer, false, false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
