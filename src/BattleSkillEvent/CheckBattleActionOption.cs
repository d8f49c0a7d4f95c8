/*
 * Condition that inspects a battle role's action, either the one in progress
 * (CurrentBehaviourData) or the previous one (LastSkillRecord), and matches it by skill id, action
 * type or skill kind. The ShowIf rules only shape the inspector; IsReach reads the flags in a
 * fixed priority: CheckId, then CheckBattleSkillType, IsBattleSkill, IsMagicSkill, IsAttackSkill,
 * and the first true flag decides. GetBattleSkillId fills the SkillId dropdown to match the chosen
 * skill kind.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("检查战斗行为")]
    public class CheckBattleActionOption : BattleSkillBaseCheck
    {
        /// <summary>
        /// Chooses what IsReach reads: true reads source.LastSkillRecord, false reads
        /// source.CurrentBehaviourData.
        /// </summary>
        [LabelText("检查上一回合战斗行为")]
        public bool CheckLastUseRecord;

        /// <summary>
        /// Only read when CheckLastUseRecord is true; it then replaces every other test with "a
        /// previous record exists that holds a battle skill or a magic".
        /// </summary>
        [LabelText("检查上一回合战斗行为是否存在")]
        [ShowIf("@CheckLastUseRecord == true")]
        public bool CheckHaveLastRecord;

        /// <summary>
        /// Takes priority over the type and kind flags below; when true, SkillId is compared with
        /// the magic id or the battle skill id.
        /// </summary>
        [LabelText("检查技能id")]
        [ShowIf("@CheckHaveLastRecord == false")]
        public bool CheckId;
        [LabelText("检查怪物技能")]
        [ShowIf("@CheckHaveLastRecord == false && CheckId == true && CheckMagicSkill == false")]
        public bool CheckMonsterSkill;
        /// <summary>
        /// Wins over CheckMonsterSkill in both the dropdown and IsReach when both are set, so
        /// SkillId is then compared only with the magic id.
        /// </summary>
        [LabelText("检查法术")]
        [ShowIf("@CheckHaveLastRecord == false && CheckId == true && CheckMonsterSkill == false")]
        public bool CheckMagicSkill;
        [LabelText("技能id")]
        [ShowIf("@CheckHaveLastRecord == false && CheckId == true")]
        [ValueDropdown("GetBattleSkillId")]
        public int SkillId;

        /// <summary>
        /// These three are tested in this order. A battle skill counts as an attack when its
        /// SkillType is Attack or All, and a magic counts when its config type is Attack.
        /// </summary>
        [LabelText("是否为普通技能")]
        [ShowIf("@CheckHaveLastRecord == false && IsMagicSkill == false && IsAttackSkill == false && CheckId == false")]
        public bool IsBattleSkill;
        [LabelText("是否为法术技能")]
        [ShowIf("@CheckHaveLastRecord == false && IsBattleSkill == false && IsAttackSkill == false && CheckId == false")]
        public bool IsMagicSkill;

        [LabelText("是否为主动攻击技能")]
        [ShowIf("@CheckHaveLastRecord == false && IsBattleSkill == false && IsMagicSkill == false && CheckId == false")]
        public bool IsAttackSkill;

        /// <summary>
        /// For the previous record its own ActionType is compared. For the current action the
        /// battle skill config's ActionType is used, or a configured magic counts as
        /// EBattleActionType.Magic.
        /// </summary>
        [LabelText("检查技能类型")]
        [ShowIf("@CheckHaveLastRecord == false && IsBattleSkill == false && IsMagicSkill == false && IsAttackSkill == false && CheckId == false")]
        public bool CheckBattleSkillType;
        [LabelText("技能类型")]
        [ShowIf("@CheckHaveLastRecord == false && CheckBattleSkillType == true")]
        public EBattleActionType BattleSkillType;

        [LabelText("取反")]
        public bool Not;


        /// <summary>
        /// Picks the magic id list when CheckMagicSkill is set, otherwise monster skill ids when
        /// CheckMonsterSkill is set, otherwise role skill ids; the empty list created first is
        /// discarded.
        /// </summary>
        public ValueDropdownList<int> GetBattleSkillId()
        {
            ValueDropdownList<int> ids = new ValueDropdownList<int>();
            if (CheckMagicSkill)
            {
                ids =  MODHelper.EditorMagicIdList;
            }
            else if (CheckMonsterSkill)
            {
                ids = MODHelper.EditorMonsterSkillIdList;
            }
            else
            {
                ids = MODHelper.EditorRoleSkillIdList;
            }
            return ids;
        }




        public override bool IsReach(Game.BattleRole source)
        {
            // Outside battle the result is false even with Not set. Inside battle a null source
            // leaves isUse false, so Not makes it true.
            if (!BattleHelper.IsInBattle)
            {
                return false;
            }
            bool isUse = false;
            if (source != null)
            {
                if (CheckLastUseRecord)
                {
                    Game.HeroSkillRecord lastUse = source.LastSkillRecord;
                    if (CheckHaveLastRecord)
                    {
                        // A record whose BattleSkillData and MagicData are both null counts as
                        // absent.
                        isUse = lastUse != null && (lastUse.BattleSkillData != null || lastUse.MagicData != null);
                    }
                    else
                    {
                        if (lastUse != null)
                        {
                            if (CheckId)
                            {
                                // For a battle skill id the monster flag must agree: with
                                // CheckMonsterSkill off, a monster skill with the same SkillId
                                // fails. A record holding only a magic fails any non-magic id
                                // check.
                                if (CheckMagicSkill)
                                {
                                    isUse = lastUse.MagicData != null && lastUse.MagicData.Id == SkillId;
                                }
                                else if (lastUse.BattleSkillData != null)
                                {
                                    if (CheckMonsterSkill)
                                    {
                                        isUse = lastUse.BattleSkillData.IsMonsterSkill && lastUse.BattleSkillData.Id == SkillId;
                                    }
                                    else
                                    {
                                        isUse = !lastUse.BattleSkillData.IsMonsterSkill && lastUse.BattleSkillData.Id == SkillId;
                                    }
                                }
                            }
                            else if (CheckBattleSkillType)
                            {
                                isUse = lastUse.ActionType == BattleSkillType;
                            }
                            else if (IsBattleSkill)
                            {
                                isUse = lastUse.BattleSkillData != null;
                            }
                            else if (IsMagicSkill)
                            {
                                isUse = lastUse.MagicData != null;
                            }
                            else if (IsAttackSkill)
                            {
                                // Battle skill data is checked first, and the magic is consulted
                                // only when no battle skill is present; a magic without config
                                // fails.
                                if (lastUse.BattleSkillData != null)
                                {
                                    isUse = lastUse.BattleSkillData.SkillType == Game.SkillData.ESkillType.Attack || lastUse.BattleSkillData.SkillType == Game.SkillData.ESkillType.All;
                                }
                                else if (lastUse.MagicData != null)
                                {
                                    isUse = lastUse.MagicData.Config != null && lastUse.MagicData.Config.Type == MOD.EMagicType.Attack;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Applies the same tests to the action being performed now; null behaviour
                    // data leaves isUse false until Not is applied.
                    BattleActiveBehaviorData data = source.CurrentBehaviourData;
                    if (data != null)
                    {
                        if (CheckId)
                        {
                            if (CheckMagicSkill)
                            {
                                isUse = data.MagicData != null && data.MagicData.Id == SkillId;
                            }
                            else if (data.BattleSkillData != null)
                            {
                                if (CheckMonsterSkill)
                                {
                                    isUse = data.BattleSkillData.IsMonsterSkill && data.BattleSkillData.Id == SkillId;
                                }
                                else
                                {
                                    isUse = !data.BattleSkillData.IsMonsterSkill && data.BattleSkillData.Id == SkillId;
                                }
                            }
                        }
                        else if (CheckBattleSkillType)
                        {
                            // With neither a configured battle skill nor a configured magic, isUse
                            // stays false.
                            if (data.BattleSkillData != null && data.BattleSkillData.Config != null)
                            {
                                isUse = data.BattleSkillData.Config.ActionType == BattleSkillType;
                            }
                            else if (data.MagicData != null && data.MagicData.Config != null)
                            {
                                // Every configured magic maps to the Magic action type, so
                                // EBattleActionType.Magic matches any configured magic, and any
                                // other type fails for it.
                                isUse = BattleSkillType == EBattleActionType.Magic;
                            }
                        }
                        else if (IsBattleSkill)
                        {
                            isUse = data.BattleSkillData != null;
                        }
                        else if (IsMagicSkill)
                        {
                            isUse = data.MagicData != null;
                        }
                        else if (IsAttackSkill)
                        {
                            if (data.BattleSkillData != null)
                            {
                                isUse = data.BattleSkillData.SkillType == Game.SkillData.ESkillType.Attack || data.BattleSkillData.SkillType == Game.SkillData.ESkillType.All;
                            }
                            else if (data.MagicData != null)
                            {
                                isUse = data.MagicData.Config != null && data.MagicData.Config.Type == MOD.EMagicType.Attack;
                            }
                        }
                    }
                }
            }
            // Not is applied once at the end, so it also inverts cases that failed only because
            // data was missing, such as a null record.
            if (Not)
            {
                return !isUse;
            }
            return isUse;
        }
    }
}
