/*
 * Describes one dice check: what is rolled (a skill, a hero attribute, an extra attribute or a
 * custom maximum), the target value and which role rolls. It also works out how many extra dice
 * that role gets. Each constructor localizes TypeName, creates CheckDetailAddData, hands it to
 * BattleHelper.GetFinalCheckValue for CheckValue, and stores RollType, RollId and Source.
 * GetExDiceCount computes ExtraCount through BattleHelper, can fire the role's buffs around that,
 * and keeps a per-role RoleExDiceRecordData in the list held by the UIDicePanel singleton; a count
 * already stored there for the role replaces the computed one. ClearExTempDice clears the
 * temporary dice on whatever was checked.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Game;
using MOD;
using Sirenix.Utilities;

using UnityEngine;
/// <summary>
/// Extra-dice entry for one role in UIDicePanel.RoleExDiceRecords; the hero's entry is found by
/// IsHero, other roles' entries by RoleKey. CalculateExDiceCount creates an entry the first time a
/// role rolls with buffs triggered, seeding ExDiceCount with the count computed then, and
/// GetExDiceCount reads ExDiceCount back.
/// </summary>
public class RoleExDiceRecordData
{
    public bool IsHero;
    public bool IsReverse;
    public string RoleKey;
    public int ExDiceCount;
    /// <summary>
    /// The last check this role rolled for; these three fields are overwritten on each
    /// buff-triggered calculation, even on an existing entry.
    /// </summary>
    public GamePlayEvent.EExploreSkill CheckSkill;
    public ERoleExtraAttribute ExtraAttr;
    public EHeroAttribute Attr;
    public RoleExDiceRecordData(int count = 0, bool isHero = false, string key = "")
    {
        this.IsHero = isHero;
        this.ExDiceCount = count;
        this.RoleKey = key;
    }
}
public class CheckDiceData
{
    public string TypeName;
    /// <summary>
    /// Target value from BattleHelper.GetFinalCheckValue, or the given maximum for a custom roll;
    /// stays 0 when the extra-attribute constructor gets a null role.
    /// </summary>
    public int CheckValue;

    public int RewardDiceCount;
    /// <summary>
    /// Signed value: the extra-data constructors subtract ExtraDiceValueData.DiceCount from it, and
    /// on the shop path ExtraCount becomes its negation.
    /// </summary>
    public int PunishDiceCount;

    public EDiceValueType RollType;
    /// <summary>
    /// The checked skill, hero attribute or extra attribute cast to int, matching RollType; stays 0
    /// for a custom roll.
    /// </summary>
    public int RollId;
    /// <summary>
    /// Role whose values are checked; when null, _GetExDiceCount and ClearExTempDice replace it
    /// with BattleHelper.SceneHeroInfo and keep that.
    /// </summary>
    public Game.BattleRole Source;
    //检定技能
    public GamePlayEvent.EExploreSkill CheckSkill;
    //检定六围
    public EHeroAttribute RoleAttr;
    //检定额外六维
    public ERoleExtraAttribute HeroAttr;
    //暗骰
    public bool IsDarkDice;
    public MOD_Entity_BaseUnit Element;
    /// <summary>
    /// 是否为商店配置
    /// </summary>
    public bool UsShopConfig;
    /// <summary>
    /// When true, GetExDiceCount returns 0 at once, with no buffs fired and no record read or
    /// written.
    /// </summary>
    public bool isBreakReward;
    public CheckDetailAdditionalData CheckDetailAddData;
    /// <summary>
    /// 骰子的固定结果
    /// </summary>
    public EDiceResult FixedResult;
    /// <summary>
    /// 伪随机检定数据
    /// </summary>
    public PseudorandomDiceResultData PseudorandomDiceData;
    /// <summary>
    /// Extra dice for this check; reset to 0 on each calculation, then possibly replaced by the
    /// count stored for the role.
    /// </summary>
    public int ExtraCount;

    public CheckDiceData()
    {
        CheckDetailAddData = new CheckDetailAdditionalData();
    }

    /// <summary>
    /// IsSkillCheck and the compare flag are put into CheckDetailAddData before it is passed to
    /// GetFinalCheckValue, so the value is computed with them.
    /// </summary>
    public CheckDiceData(GamePlayEvent.EExploreSkill skill, Game.BattleRole battleRole, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalizationKeyData(skill).GetValue();
        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.IsSkillCheck = true;
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        CheckValue = BattleHelper.GetFinalCheckValue( battleRole, EDiceValueType.Skill, (int)skill, CheckDetailAddData );
        RollType = EDiceValueType.Skill;
        RollId = (int)skill;
        CheckSkill = skill;

        Source = battleRole;
    }

    /// <summary>
    /// Like the plain skill constructor, plus the skill selection (and its State when one is given)
    /// in the detail data and a shift of PunishDiceCount taken from extraData.
    /// </summary>
    public CheckDiceData(GamePlayEvent.EExploreSkill skill, Game.BattleRole battleRole, ExtraDiceValueData extraData, SkillSelectData skillSelectData, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalizationKeyData(skill).GetValue();
        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.IsSkillCheck = true;
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        CheckDetailAddData.SelectData = skillSelectData;
        if (skillSelectData != null)
        {
            CheckDetailAddData.SelectState = skillSelectData.State;
        }
        CheckValue = BattleHelper.GetFinalCheckValue( battleRole, EDiceValueType.Skill, (int)skill, CheckDetailAddData );
        RollType = EDiceValueType.Skill;
        // Net effect is PunishDiceCount -= DiceCount: DiceCount 2 gives -2, DiceCount -3 gives +3,
        // and 0 leaves it unchanged.
        if ( extraData.DiceCount > 0 )
        {
            PunishDiceCount -= Mathf.Abs( extraData.DiceCount );
        }
        else
        {
            PunishDiceCount += Mathf.Abs( extraData.DiceCount );
        }

        RollId = (int)skill;
        CheckSkill = skill;

        Source = battleRole;
    }

    public CheckDiceData(EHeroAttribute attr, Game.BattleRole battleRole, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalizationKeyData(attr).GetValue();
        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        CheckValue = BattleHelper.GetFinalCheckValue( battleRole, EDiceValueType.Attr, (int)attr, CheckDetailAddData );
        RollType = EDiceValueType.Attr;
        RollId = (int)attr;

        RoleAttr = attr;
        Source = battleRole;
    }

    /// <summary>
    /// Attribute counterpart of the skill-with-extra-data constructor; IsSkillCheck stays false
    /// here.
    /// </summary>
    public CheckDiceData(EHeroAttribute attr, Game.BattleRole battleRole, ExtraDiceValueData extraData, SkillSelectData skillSelectData, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalizationKeyData(attr).GetValue();
        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        CheckDetailAddData.SelectData = skillSelectData;
        if (skillSelectData != null)
        {
            CheckDetailAddData.SelectState = skillSelectData.State;
        }
        CheckValue = BattleHelper.GetFinalCheckValue( battleRole, EDiceValueType.Attr, (int)attr, CheckDetailAddData );
        RollType = EDiceValueType.Attr;
        if ( extraData.DiceCount > 0 )
        {
            PunishDiceCount -= Mathf.Abs( extraData.DiceCount );
        }
        else
        {
            PunishDiceCount += Mathf.Abs( extraData.DiceCount );
        }
        RollId = (int)attr;

        RoleAttr = attr;
        Source = battleRole;
    }

    /// <summary>
    /// With a null role both CheckValue and Source stay unset, so later calculations fall back to
    /// the scene hero.
    /// </summary>
    public CheckDiceData(ERoleExtraAttribute attr, RoleData role, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalization(attr).GetValue();
        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        // The check value is only computed when a role is given.
        if ( role != null )
        {
            CheckValue = BattleHelper.GetFinalCheckValue( role.Role, EDiceValueType.ExtraAttr, (int)attr, CheckDetailAddData );
        }
        RollType = EDiceValueType.ExtraAttr;
        RollId = (int)attr;
        HeroAttr = attr;

        if ( role != null )
        {
            Source = role.Role;
        }
    }

    public CheckDiceData(ERoleExtraAttribute attr, Game.BattleRole battleRole, ExtraDiceValueData extraData, SkillSelectData skillSelectData, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalization(attr).GetValue();
        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.SelectData = skillSelectData;
        if (skillSelectData != null)
        {
            CheckDetailAddData.SelectState = skillSelectData.State;
        }
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        CheckValue = BattleHelper.GetFinalCheckValue( battleRole, EDiceValueType.ExtraAttr, (int)attr, CheckDetailAddData );
        RollType = EDiceValueType.ExtraAttr;
        if ( extraData.DiceCount > 0 )
        {
            PunishDiceCount -= Mathf.Abs( extraData.DiceCount );
        }
        else
        {
            PunishDiceCount += Mathf.Abs( extraData.DiceCount );
        }
        RollId = (int)attr;
        HeroAttr = attr;

        Source = battleRole;
    }

    /// <summary>
    /// Reads the role from RoleData.Role, so self must not be null.
    /// </summary>
    public CheckDiceData(RoleData self, GamePlayEvent.EExploreSkill skill, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalizationKeyData(skill).GetValue();

        Source = self.Role;

        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.IsSkillCheck = true;
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        CheckValue = BattleHelper.GetFinalCheckValue( self.Role, EDiceValueType.Skill, (int)skill, CheckDetailAddData );
        RollType = EDiceValueType.Skill;
        RollId = (int)skill;
        CheckSkill = skill;
    }
    public CheckDiceData(RoleData self, EHeroAttribute attr, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalizationKeyData(attr).GetValue();

        Source = self.Role;

        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        CheckValue = BattleHelper.GetFinalCheckValue( self.Role, EDiceValueType.Attr, (int)attr, CheckDetailAddData );
        RollType = EDiceValueType.Attr;
        RollId = (int)attr;

        RoleAttr = attr;
    }


    /// <summary>
    /// 远距离信息检定
    /// </summary>
    /// <param name="self"></param>
    /// <param name="targets"></param>
    /// <param name="skill"></param>
    public CheckDiceData(Game.BattleRole self, List<Game.BattleRole> targets, GamePlayEvent.EExploreSkill skill, bool isCompareDice)
    {
        TypeName = BattleHelper.GetLocalizationKeyData(skill).GetValue();

        CheckDetailAddData = new CheckDetailAdditionalData();
        CheckDetailAddData.IsSkillCheck = true;
        CheckDetailAddData.IsSkillCompareCheck = isCompareDice;
        CheckValue = BattleHelper.GetFinalCheckValue( self, EDiceValueType.Skill, (int)skill, CheckDetailAddData );
        Source = self;
        RollType = EDiceValueType.Skill;
        RollId = (int)skill;
        CheckSkill = skill;
    }
    /// <summary>
    /// Custom roll: CheckValue is the given maximum and no skill or attribute is set, so RollId
    /// stays 0 and ClearExTempDice finds nothing to clear.
    /// </summary>
    public CheckDiceData(Game.BattleRole self, int max, string name)
    {
        TypeName = name;
        CheckValue = max;
        CheckDetailAddData = new CheckDetailAdditionalData();
        RollType = EDiceValueType.Custom;

        Source = self;
    }
    /// <summary>
    /// Shop path: with Source null, UsShopConfig true and PunishDiceCount -2, ExtraCount becomes 2
    /// without asking BattleHelper. Otherwise a missing Source becomes SceneHeroInfo, and a role
    /// without Data gets 0.
    /// </summary>
    private void _GetExDiceCount()
    {
        ExtraCount = 0;
        if (this.Source == null)
        {
            if (this.UsShopConfig == true)
            {
                ExtraCount = PunishDiceCount * -1;
                return;
            }
            this.Source = BattleHelper.SceneHeroInfo;
        }
        if (this.Source == null || this.Source.Data == null)
        {
            return;
        }

        ExtraCount = BattleHelper.GetExDiceCount(this.Source, this.RollType, this.RollId, CheckDetailAddData);
    }
    /// <summary>
    /// 随机额外骰值
    /// </summary>
    private async void CalculateExDiceCount(bool triggerBuff = false)
    {
        // With triggerBuff set, BeforeExtraDice buffs are awaited before the count is computed,
        // and ExtraDice buffs after the record is updated.
        if (this.Source != null && triggerBuff == true)
        {
            await this.Source.TriggerBuffs(EBuffTriggerType.BeforeExtraDice);
        }
        _GetExDiceCount();
        if (this.Source != null && (triggerBuff == true))
        {
            var all = new RoleExDiceRecordData();
            // Non-hero roles are keyed by the RoleKey of their map NPC's unit data; with no model,
            // map model or NPC the key stays empty and only the unstored local object below gets
            // the check fields.
            if (Source.IsHero == false)
            {
                var roleKey = "";
                if (Source.Model != null)
                {
                    if (Source.Model.MapModel != null)
                    {
                        if (Source.Model.MapModel.Npc != null)
                        {
                            roleKey = Source.Model.MapModel.Npc.GetNpcUnitData().RoleKey;
                        }
                    }
                }
                if (string.IsNullOrEmpty(roleKey) == false)
                {
                    all = PrefabSingleton<UIDicePanel>.Instance.RoleExDiceRecords.Find(o => o.RoleKey == roleKey);
                    // First roll for this role: the record is seeded with the count just computed,
                    // while an existing record keeps its ExDiceCount.
                    if (all == null)
                    {
                        all = new RoleExDiceRecordData(ExtraCount, false, roleKey);
                        PrefabSingleton<UIDicePanel>.Instance.RoleExDiceRecords.Add(all);
                    }
                }
            }
            else
            {
                all = PrefabSingleton<UIDicePanel>.Instance.RoleExDiceRecords.Find(o => o.IsHero == true);
                if (all == null)
                {
                    all = new RoleExDiceRecordData(ExtraCount, true);
                    PrefabSingleton<UIDicePanel>.Instance.RoleExDiceRecords.Add(all);
                }
            }
            all.CheckSkill = this.CheckSkill;
            all.Attr = this.RoleAttr;
            all.ExtraAttr = this.HeroAttr;
        }
        if (triggerBuff == true)
        {
            await this.Source.TriggerBuffs(EBuffTriggerType.ExtraDice);
        }
    }

    /// <summary>
    /// Runs the calculation, then returns the role's stored ExDiceCount when a record exists,
    /// instead of the computed value. With triggerBuff false no record is ever created, so a role
    /// with no record gets the computed count.
    /// </summary>
    public int GetExDiceCount(bool triggerBuff = false)
    {
        if (isBreakReward)
        {
            return 0;
        }
        this.CalculateExDiceCount(triggerBuff);
        if (this.Source != null)
        {
            var all = new RoleExDiceRecordData();
            // Same key lookup as in CalculateExDiceCount, but it only reads records and never adds
            // one.
            if (Source.IsHero == false)
            {
                var roleKey = "";
                if (Source.Model != null)
                {
                    if (Source.Model.MapModel != null)
                    {
                        if (Source.Model.MapModel.Npc != null)
                        {
                            roleKey = Source.Model.MapModel.Npc.GetNpcUnitData().RoleKey;
                        }
                    }
                }
                if (string.IsNullOrEmpty(roleKey) == false)
                {
                    all = PrefabSingleton<UIDicePanel>.Instance.RoleExDiceRecords.Find(o => o.RoleKey == roleKey);
                    if (all != null)
                    {
                        this.ExtraCount = all.ExDiceCount;
                    }
                }
            }
            else
            {
                all = PrefabSingleton<UIDicePanel>.Instance.RoleExDiceRecords.Find(o => o.IsHero == true);
                if (all != null)
                {
                    this.ExtraCount = all.ExDiceCount;
                }
            }
        }
        return this.ExtraCount;
    }

    /// <summary>
    /// Of the extra attributes only CurrentSan and Dodge are cleared; others are left untouched. A
    /// null Source falls back to SceneHeroInfo as in _GetExDiceCount.
    /// </summary>
    public void ClearExTempDice()
    {

        if (this.Source == null)
        {
            this.Source = BattleHelper.SceneHeroInfo;
        }
        if (this.Source == null || this.Source.Data == null)
        {
            return;
        }
        // None means not checked; each field that was set is cleared on its own, so more than one
        // can be cleared.
        if (CheckSkill != GamePlayEvent.EExploreSkill.None)
        {
            if (Source.Data.RoleSkills != null)
            {
                var s = Source.Data.RoleSkills.Find(o => o.SkillType == CheckSkill);
                if (s != null)
                {
                    s.SkillValue.ClearTmpDice();
                }
            }
        }
        if (RoleAttr != EHeroAttribute.None && Source.Data.Attribute != null)
        {
            Source.Data.Attribute.AttrDict[RoleAttr].ClearTmpDice();
        }
        if (HeroAttr != ERoleExtraAttribute.None)
        {
            switch (HeroAttr)
            {
                case ERoleExtraAttribute.CurrentSan:
                    Source.Data.CurrentSanExDice.ClearTmpDice();
                    break;
                case ERoleExtraAttribute.Dodge:
                    Source.Data.DodgeExDice.ClearTmpDice();
                    break;
            }
        }
    }
}

/// <summary>
/// 伪随机检定数据
/// </summary>
public class PseudorandomDiceResultData
{
    /// <summary>
    /// 是否伪随机
    /// </summary>
    public bool IsPseudorandom;
    /// <summary>
    /// 伪随机骰子结果
    /// </summary>
    public List<EDiceResult> PseudorandomResultList = new List<EDiceResult>();
    /// <summary>
    /// 在相同的伪随机下 是否使用相同的骰子序列
    /// </summary>
    public bool AgainSamePseudorandomResult = true;
    /// <summary>
    /// 当AgainSamePseudorandomResult为真 记录下一次的结果
    /// </summary>
    public List<EDiceResult> AgainPseudorandomResultList = new List<EDiceResult>();

}
