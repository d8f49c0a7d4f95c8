/*
 * Marks one matching bag item as the skill's selected item and picks which of that item's effect
 * entries the skill will use. It scans the caster's items for the first in-bag copy whose Id
 * equals ItemId and adds it to the skill as a one-item selection. It then works out a target type:
 * the editor-set TargetType if the skill config says so, or else the current target selection's
 * type, which the hand weapon's type can override. The first effect entry that passes its usage
 * checks, has targets left after its role filter, and matches that target type is stored in
 * EffectItemInfo for later trigger options to use.
 */
using MOD;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("选取背包中的道具")]
    [HelpLink("https://docs.example/battle-skill-options#ZR1Fz")]
    public class ChooseItemOption : BattleSkillBaseOption
    {
        [LabelText("道具id"), ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int ItemId;

        [LabelText("目标类型")]
        public ETargetSelect TargetType;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // The skill data is needed both to store the selection and to read its config, so
            // without it nothing is chosen.
            if (data == null || data.BattleSkillData == null) return;
            List<MOD_Dynamic_Item> items = data.Self.AllItem;
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    MOD_Dynamic_Item item = items[i];
                    if (item.Id == ItemId)
                    {
                        // A copy with the right Id that is not in the bag is passed over, and the
                        // search goes on to later items.
                        if (item.InState == EItemInState.InBag)
                        {
                            data.BattleSkillData.AddSelectItem(new List<MOD_Dynamic_Item>() { item });
                            // If neither branch below sets it, the type stays None, and only
                            // effect entries whose TargetSelect is None can then be chosen.
                            ETargetSelect targetType = ETargetSelect.None;
                            //1. 道具使用目标选择
                            if (data.BattleSkillData.Config.UseItemTargetType)
                            {
                                // When the skill config sets UseItemTargetType, the value set on
                                // this option wins over any current target selection.
                                targetType = TargetType;
                            }
                            else if (data.BattleSkillData.CurValidTargetSelectData != null)
                            {
                                targetType = data.BattleSkillData.CurValidTargetSelectData.TargetType;
                                //1.1 优先获取武器的目标类型
                                if (data.BattleSkillData.CurValidTargetSelectData.UseWeaponTargetType &&
                                    data.BattleSkillData.MasterHandWeapon != null &&
                                    data.BattleSkillData.MasterHandWeapon.Config != null &&
                                    data.BattleSkillData.MasterHandWeapon.Config.Weapon != null)
                                {
                                    // The weapon's type replaces the selection's type only when
                                    // the selection asks for it and the whole weapon chain up to
                                    // Weapon is present.
                                    targetType = data.BattleSkillData.MasterHandWeapon.Config.Weapon.TargetSelect;
                                }
                            }

                            //2. 选择道具生效配置
                            for (int j = 0; j < item.Config.ConfigData.Count; j++)
                            {
                                MOD.ItemInfoData configData = item.Config.ConfigData[j];
                                //2.1当前属性/状态的达成判定
                                bool isReach = true;
                                // A null or empty UsageCheck list leaves isReach true, so such an
                                // entry always passes this stage.
                                if (configData.UsageCheck != null && configData.UsageCheck.Count > 0)
                                {
                                    for (int k = 0; k < configData.UsageCheck.Count; k++)
                                    {
                                        ItemEvent.BaseItemCheck isReachParam = configData.UsageCheck[k];
                                        // An entry whose checks are not all reached is skipped.
                                        if (!isReachParam.IsReach(item, data.Self))
                                        {
                                            isReach = false;
                                            break;
                                        }
                                    }
                                }
                                // Entries that fail a check are not considered further, so a later
                                // entry of the same item can still be chosen.
                                if (!isReach)
                                {
                                    continue;
                                }

                                // An entry only needs targets when it has a non-empty role filter.
                                // Candidates are all allies plus the current wave's enemies in
                                // battle, or the main and backup hero teams outside battle.
                                if (configData.TargetFilter != null && configData.TargetFilter.RoleFilter.Count > 0)
                                {
                                    List<Game.BattleRole> targetRoles = new List<Game.BattleRole>();
                                    if (BattleHelper.IsInBattle)
                                    {
                                        targetRoles.AddRange(BattleHelper.FightContent.Allies);
                                        targetRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                                    }
                                    else
                                    {
                                        targetRoles.AddRange(BattleHelper.GetHeroTeamRoleList());
                                        targetRoles.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                                    }
                                    
                                    configData.TargetFilter.Filter(BattleHelper.BattleHeroInfo, targetRoles);
                                    // The code reads FilterResult after calling Filter. An empty
                                    // result means this entry could hit no one, so it is skipped.
                                    if (configData.TargetFilter.FilterResult.Count == 0)
                                    {
                                        continue;
                                    }
                                }
                                
                                //2.2 行动前需要选择的道具列表
                                if (configData.TargetSelect == targetType)
                                {
                                    data.BattleSkillData.EffectItemInfo = configData;
                                    break;
                                }
                            }

                            // The search stops at the first in-bag match, whether or not an effect
                            // entry was found for it.
                            break;
                        }
                    }
                }
            }
        }
    }
}
