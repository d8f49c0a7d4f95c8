/*
 * Changes attributes, explore skills or extra attributes of one target role, and optionally of
 * that role's side. Each ChangeAttrData entry works out its amount (fixed, or rolled from a dice
 * string) and applies it. It then sets the life state and copies the change to teammates. Before
 * and after values are gathered into one ChangeInfoData, which is shown in a tip panel only when
 * the target is the map hero. SetRoleLifeStateDeath is reused for non-healthy life states.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using Debug = UnityEngine.Debug;
using System;

namespace GamePlayEvent
{
    [LabelText("角色修改属性")]
    [HelpLink("https://docs.example/mod-commands#eUUm2")]
    public class ChangeRoleValueOption : BaseOption
    {
        [LabelText("目标人物")] public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc, };

        [LabelText("属性列表")] public List<ChangeAttrData> ChangeDatas = new List<ChangeAttrData>() { };

        /// <summary>
        /// When set, every entry is also applied to the target's own side. For an ally this is the
        /// battle allies or the hero team; for anyone else it is the current wave's enemies, and
        /// only while in battle.
        /// </summary>
        [LabelText("应用到所有队友")] public bool IncludeTeammates;
        /// <summary>
        /// When set, Run starts ChangeRoleValue without awaiting it, so the event moves on while
        /// the changes are still running.
        /// </summary>
        [LabelText("不阻塞线程")] public bool IsUnBlock;

        private DiceData _curDiceData;
        /// <summary>
        /// Holds the amount for the entry being processed. It is overwritten for each entry and is
        /// shared by the damage paths for the target and for the teammates.
        /// </summary>
        private int _tarChangeVaule;

        /// <summary>
        /// One inspector row. The ShowIf conditions hide the other two kinds once one of hero
        /// attribute, skill or extra attribute is not None, so normally only one kind is set.
        /// </summary>
        [LabelText("属性数据")]
        public class ChangeAttrData : MOD_ES3Data
        {
            [ShowIf("@EattrType== ERoleExtraAttribute.None&&EskillType== EExploreSkill.None")]
            [LabelText("属性")]
            public EHeroAttribute EheroType;

            [ShowIf("@EattrType== ERoleExtraAttribute.None&&EheroType== EHeroAttribute.None")]
            [LabelText("技能")]
            public EExploreSkill EskillType;

            [ShowIf("@EheroType== EHeroAttribute.None&&EskillType== EExploreSkill.None")]
            [LabelText("额外属性")]
            public ERoleExtraAttribute EattrType;

            [LabelText("生命状态")] public ELifeState ELifeState;

            /// <summary>
            /// Chooses between ChangeValue and ConfigStr. ConfigStr is a dice string that
            /// DiceValueData.FreshDiceValue parses when the change is applied.
            /// </summary>
            [LabelText("是否启用随机数值")] public bool IsRandomVaule;

            [ShowIf("@IsRandomVaule== false")]
            [LabelText("固定值")]
            public int ChangeValue;

            [ShowIf("@IsRandomVaule== true")]
            [LabelText("随机值")]
            public string ConfigStr;

            /// <summary>
            /// Builds the MOD change record. When several kinds are set, only one is filled, in the
            /// order extra attribute, then hero attribute, then skill. The value is ConfigStr when
            /// random, or else ChangeValue as text, so 5 becomes "5". If all kinds are None, the
            /// record comes back with no fields set.
            /// </summary>
            public MOD.ChangeAttrData ToNewData()
            {
                MOD.ChangeAttrData changeAttrData = new MOD.ChangeAttrData();
                if (EattrType != ERoleExtraAttribute.None)
                {
                    changeAttrData.RoleExAttr = new MOD.RoleParamVariableData<ERoleExtraAttribute>()
                    {
                        Type = EattrType,
                        Value = IsRandomVaule ? ConfigStr : ChangeValue.ToString()
                    };
                }
                else if (EheroType != EHeroAttribute.None)
                {
                    changeAttrData.RoleAttr = new MOD.RoleParamVariableData<EHeroAttribute>()
                    {
                        Type = EheroType,
                        Value = IsRandomVaule ? ConfigStr : ChangeValue.ToString()
                    };
                }
                else if (EskillType != EExploreSkill.None)
                {
                    changeAttrData.RoleSkill = new MOD.RoleParamVariableData<EExploreSkill>()
                    {
                        Type = EskillType,
                        Value = IsRandomVaule ? ConfigStr : ChangeValue.ToString()
                    };
                }

                return changeAttrData;
            }
        }

        /// <summary>
        /// IsUnBlock decides whether the caller waits. Without await, any exception from
        /// ChangeRoleValue is not seen by Run.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (IsUnBlock)
            {
                ChangeRoleValue(element);
            }
            else
            {
                await ChangeRoleValue(element);
            }
        }

        /// <summary>
        /// Resolves the target through Target_Role. If there is no target, or it has no Role,
        /// nothing is changed and no tip is shown.
        /// </summary>
        public async Task ChangeRoleValue(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role targetRole = null;
            if (Target_Role != null)
            {
                MOD_Entity_BaseUnit roleInfo = Target_Role.GetTarget(element);
                if (roleInfo != null)
                {
                    targetRole = roleInfo.Role;
                }
            }

            if (targetRole != null)
            {
                ChangeInfoData changeData = new ChangeInfoData();
                changeData.TitleType = EChangeType.Attr;
                changeData.SetDefaultTitleStr(changeData.TitleType);
                // Entries are handled in list order. Each entry's before value, change, life
                // state, teammate copy and after value are finished before the next entry starts.
                for (int i = 0; i < ChangeDatas.Count; i++)
                {
                    var nowData = ChangeDatas[i];
                    // Random entries roll a new value each run. The roll is stored in
                    // _tarChangeVaule, which the damage branch below uses.
                    if (nowData.IsRandomVaule)
                    {
                        DiceValueData diceValueData = new DiceValueData();
                        diceValueData.FreshDiceValue(nowData.ConfigStr);
                        _tarChangeVaule = diceValueData.GetValue();
                    }
                    else
                    {
                        _tarChangeVaule = nowData.ChangeValue;
                    }

                    // upValue is the value before the change. The checks run one after another, so
                    // if more than one kind were set, the last match (skill) would win.
                    bool changeAttr = false;
                    int upValue = 0;
                    int value = 0;
                    if (nowData.EheroType != EHeroAttribute.None)
                    {
                        changeAttr = true;
                        upValue = targetRole.GetRoleData().GetAttributeValue(nowData.EheroType);
                    }

                    if (nowData.EattrType != ERoleExtraAttribute.None)
                    {
                        changeAttr = true;
                        upValue = targetRole.GetRoleData().GetRoleExtraAttrValue(nowData.EattrType);
                    }

                    if (nowData.EskillType != EExploreSkill.None)
                    {
                        changeAttr = true;
                        upValue = targetRole.GetRoleData().GetSkillValue(nowData.EskillType);
                    }

                    // A CurrentHp change of zero or less is applied as damage of its absolute
                    // value instead of through ChangeAttr. For example, -7 deals 7 damage and 0
                    // deals 0.
                    if (nowData.EattrType == ERoleExtraAttribute.CurrentHp && _tarChangeVaule <= 0)
                    {
                        targetRole.GetRoleData().Role.SetDamage((uint)Mathf.Abs(_tarChangeVaule), true, false);
                    }
                    else
                    {
                        // Every other case goes through ChangeAttr with the record built by
                        // ToNewData.
                        await targetRole.GetRoleData().ChangeAttr(true, nowData.ToNewData(), string.Empty, true, false);
                    }

                    // Non-None life states are applied by running a SetRoleLifeStateDeath with the
                    // same target. That step recovers or damages the role as the state needs and
                    // raises the life state event.
                    if (nowData.ELifeState != ELifeState.None)
                    {
                        SetRoleLifeStateDeath lifeState = new SetRoleLifeStateDeath();
                        lifeState.Target_Role = this.Target_Role;
                        lifeState.ELifeState = nowData.ELifeState;
                        await lifeState.Run(element);
                    }

                    if (IncludeTeammates)
                    {
                        //队伍成员同样应用属性修改
                        List<Game.BattleRole> teammates = new List<Game.BattleRole>();
                        // The side is chosen by IsAlly. Outside battle, a non-ally gets an empty
                        // list, so only the target itself is changed.
                        Game.BattleRole role = targetRole.GetRoleData().Role;
                        if (role.IsAlly)
                        {
                            if (BattleHelper.IsInBattle)
                            {
                                teammates.AddRange(BattleHelper.FightContent.Allies);
                            }
                            else
                            {
                                teammates.AddRange(BattleHelper.GetHeroTeamRoleList());
                            }

                            // The target is taken out of the list so it does not get the change a
                            // second time.
                            if (teammates.Contains(role))
                            {
                                teammates.Remove(role);
                            }
                        }
                        else
                        {
                            if (BattleHelper.IsInBattle)
                            {
                                teammates.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                            }

                            if (teammates.Contains(role))
                            {
                                teammates.Remove(role);
                            }
                        }


                        for (int j = 0; j < teammates.Count; j++)
                        {
                            Game.BattleRole teammate = teammates[j];
                            // Teammates without Data are skipped. For the others, the same damage
                            // or ChangeAttr rule as for the target is used, but their life state
                            // is only ever set to Healthy, never to the other states.
                            if (teammate.Data != null)
                            {
                                if (nowData.EattrType == ERoleExtraAttribute.CurrentHp && _tarChangeVaule <= 0)
                                {
                                    teammate.SetDamage((uint)Mathf.Abs(_tarChangeVaule), true, false);
                                }
                                else
                                {
                                    await teammate.Data.ChangeAttr(true, nowData.ToNewData(), string.Empty, true, false);
                                }

                                if (nowData.ELifeState == ELifeState.Healthy)
                                {
                                    teammate.Data.LifeState = nowData.ELifeState;
                                }
                            }
                        }
                    }

                    // The after value is read once all changes for this entry, including teammates
                    // and life state, are done. For example, an attribute of 10 with ChangeValue
                    // -3 is recorded as 10 to 7.
                    if (changeAttr)
                    {
                        if (nowData.EheroType != EHeroAttribute.None)
                        {
                            value = targetRole.GetRoleData().GetAttributeValue(nowData.EheroType);
                            changeData.CreatAttrData(nowData.EheroType, upValue, value);
                        }

                        if (nowData.EattrType != ERoleExtraAttribute.None)
                        {
                            value = targetRole.GetRoleData().GetRoleExtraAttrValue(nowData.EattrType);
                            changeData.CreatExtraData(nowData.EattrType, upValue, value);
                        }

                        if (nowData.EskillType != EExploreSkill.None)
                        {
                            value = targetRole.GetRoleData().GetSkillValue(nowData.EskillType);
                            changeData.CreatSkillData(nowData.EskillType, upValue, value);
                        }
                    }

                    // Healthy is also written straight to the target, after the
                    // SetRoleLifeStateDeath run above.
                    if (nowData.ELifeState == ELifeState.Healthy)
                    {
                        targetRole.GetRoleData().LifeState = nowData.ELifeState;
                    }
                }

                // The tip panel appears only for the map hero, and only if at least one entry
                // recorded a before/after pair.
                if (changeData.Datas.Count > 0 && targetRole == BattleHelper.MapHero)
                {
                    await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeData, false);
                }
            }
        }

        /// <summary>
        /// Looks up the current value through BattleHelper rather than any target role. The order
        /// is extra attribute, then hero attribute, then skill, and it returns 0 when all three are
        /// None.
        /// </summary>
        public int GetHeroVauleStr(ERoleExtraAttribute curAttrType, EHeroAttribute heroAttr, EExploreSkill skillType)
        {
            int toInfo = 0;
            if (curAttrType != ERoleExtraAttribute.None)
            {
                toInfo = BattleHelper.GetExtraVaule(curAttrType);
            }
            else if (heroAttr != EHeroAttribute.None)
            {
                toInfo = BattleHelper.GetAttrVaule(heroAttr);
            }
            else if (skillType != EExploreSkill.None)
            {
                toInfo = BattleHelper.GetSkillVaule(skillType);
            }

            return toInfo;
        }
    }
}
