using System.Collections.Generic;
using System.Threading.Tasks;
using Game.Role;
using Game.Role.AI;
using Game.SkillData;
using LitJson;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

/// <summary>
/// 角色数据 战斗行动体系使用
/// </summary>
public partial class RoleData : MOD_ES3Data
{
    /// <summary>
    /// 战斗AI设置
    /// </summary>
    [LabelText("战斗AI设置")]
    public BattleBaseAI AI = new BattleBaseAI();

    /// <summary>
    /// 默认头像的Reference路径
    /// </summary>
    public TextureResourceReference DefaultAvatarReference = new TextureResourceReference
    {
        ReferenceType = ETextureReferenceType.HeadIcon,
        Key = "icon_head_default"
    };

    /// <summary>
    /// Created with the role, so it is never null.
    /// </summary>
    private LocalizationKeyData _cacheNameKeyData = new LocalizationKeyData();

    //神话道具适配列表
    public List<MythicalGradeData> RoleMythicalItemDatas = new List<MythicalGradeData>();

    // 角色Tag
    [LabelText("角色tag")]
    public List<ERoleTag> RoleTags = new List<ERoleTag>();

    //幸运值,正常范围0-100
    public VariableData<int> Luck = new VariableData<int>(0, 100);

    // 当前生命值
    public VariableData<int> Hp = new VariableData<int>();

    // 当前魔法值
    public VariableData<int> Mp = new VariableData<int>();

    // 当前精神值
    public VariableData<int> San = new VariableData<int>();

    // 每回合生命恢复
    [LabelText("每回合生命回复")]
    public VariableData<int> AutoRecoverHp = new VariableData<int>();

    // 每回合魔法值恢复
    [LabelText("每回合魔法值回复")]
    public VariableData<int> AutoRecoverMp = new VariableData<int>();

    // 护甲值
    [LabelText("护甲值")]
    public VariableData<int> Armor = new VariableData<int>(0, int.MaxValue);

    /// <summary>
    /// 警戒距离
    /// </summary>
    [LabelText("警戒距离")]
    public float AlertDis = 5;

    /// <summary>
    /// 行动速度 
    /// </summary>
    [LabelText("行动速度")]
    public float ActionSpeed = 1;

    // 额外闪避值
    public VariableData<int> ExtraDodgeValue = new VariableData<int>();

    //最大闪避值：默认为80
    public VariableData<int> MaxDodgeValue = new VariableData<int>(80);

    // 额外速度
    public VariableData<int> ExtraSpeed = new VariableData<int>();

    // 存活状态
    public ELifeState _lifeState = ELifeState.Healthy;

    // 额外的经验特质限制
    public VariableData<int> AdditionalExperienceTraitLimit = new VariableData<int>();

    #region 系统类属性

    /// <summary>
    /// 系统类属性
    /// </summary>
    [LabelText("系统类属性")]
    public SystemAttribute SystemAttribute = new SystemAttribute();

    #endregion


    // Buff列表
    public List<BuffData> BuffList = new List<BuffData>();

    //免疫Buff列表 
    public ImmuneBuffsData ImmuneBuffData = new ImmuneBuffsData();

    //免疫伤害类型
    public ImmuneDamageTypesData ImmuneDamageData = new ImmuneDamageTypesData();

    //切换特质需要消耗的资源 
    public SwitchCostTypesData SwitchCostData = new SwitchCostTypesData();

    //角色自身拥有的职业的Id列表
    public List<int> ProfessionIds = new List<int>();

    [LabelText("技能")]
    public List<RoleSkill> RoleSkills = new List<RoleSkill>();

    [LabelText("战斗技能")]
    public List<BattleSkillData> BattleSkills = new List<BattleSkillData>();

    [LabelText("法术")]
    public List<MagicSkillData> MagicSkills = new List<MagicSkillData>();

    [LabelText("携带武器列表")]
    public List<MOD_Dynamic_Item> Weapons = new List<MOD_Dynamic_Item>();

    // 额外的伤害
    public DiceValueData DamageBonus = new DiceValueData();

    [LabelText("装备的道具列表")]
    public List<MOD_Dynamic_Item> Equips = new List<MOD_Dynamic_Item>();

    [LabelText("背包内道具列表")]
    public List<MOD_Dynamic_Item> BagItems = new List<MOD_Dynamic_Item>();

    [LabelText("角色特质")]
    public List<MOD_Dynamic_Trait> Traits = new List<MOD_Dynamic_Trait>();

    [LabelText("特质切换记录")]
    public TraitSwitchRecord TraitSwitch = new TraitSwitchRecord();

    [LabelText("固定骰子结果记录")]
    public FixedDiceResultData FixedDiceResults = new FixedDiceResultData();

    [LabelText("遭受伤害时的增减伤变化记录")]
    public DamageChangePercentData BeDamageChangePercentData = new DamageChangePercentData();

    [LabelText("造成伤害时的增减伤变化记录")]
    public DamageChangePercentData CauseDamageChangePercentData = new DamageChangePercentData();

    [LabelText("自身失效的buff数据")]
    public DisableBuffsData DisableBuffsData = new DisableBuffsData();

    [LabelText("自身无法叠加层数的buff数据")]
    public DisableOverlayBuffData DisableOverlayBuffData = new DisableOverlayBuffData();

    [LabelText("法术解锁结果")]
    public List<MagicUnlockData> MagicUnlockRecord = new List<MagicUnlockData>();

    [LabelText("攻击检定时的奖惩骰数据")]
    public DiceVariableData AttackExtraDice = new DiceVariableData();

    [LabelText("额外的伤害相关数据")]
    public CommonDamageExtraData ExtraDamageData = new CommonDamageExtraData();

    [LabelText("战斗技能固定结果数据")]
    public BattleSkillFixedResultData BattleSkillFixedResultData =
        new BattleSkillFixedResultData();

    [LabelText("探索中与npc交互技能的固定结果数据")]
    public ExploreSkillFixedResultData ExploreSkillFixedResultData =
        new ExploreSkillFixedResultData();

    [LabelText("无需检定的战斗技能记录")]
    public BattleSkillSkipDiceCheckData BattleSkillSkipDiceCheckData =
        new BattleSkillSkipDiceCheckData();

    [LabelText("覆写信念特质效果")]
    public OverrideConceptTraitEffectData OverrideConceptTraitEffect =
        new OverrideConceptTraitEffectData();
    
    [LabelText("能否在探索中减少精神值")]
    public VariableBool CanReduceSanInExplore = new VariableBool();
    
    [LabelText("特定属性的骰子边界值数据")]
    public List<DiceBorderChangeData> DiceBorderDataList = new List<DiceBorderChangeData>();
    
    /// <summary>
    /// Both bottom limits share the same inspector label; SanBottomLimit applies to San even though
    /// its label says HP.
    /// </summary>
    [LabelText("血量底线限制")]
    public AttributeBottomLimitData HpBottomLimit = new AttributeBottomLimitData();
    //精神底线限制
    [LabelText("血量底线限制")]
    public AttributeBottomLimitData SanBottomLimit = new AttributeBottomLimitData();
    [LabelText("固定伤害类型")]
    public FixedDamageTypeData FixedDamageTypeData = new FixedDamageTypeData();
    [LabelText("奖惩骰无效数据")]
    public List<DisableRewardAndPunishDiceData> DisableRewardAndPunishDiceDatas =
        new List<DisableRewardAndPunishDiceData>();
    
    [LabelText("战斗胜利后的额外掉落配置")]
    public AdditionalBattleSuccessGetItemData AdditionalBattleSuccessGetItemData =
        new AdditionalBattleSuccessGetItemData();

    [LabelText("自定义技能的通用额外骰数据")]
    public DiceVariableData CommonExDice = new DiceVariableData();
    
    [LabelText("当前精神值额外骰数据")]
    public DiceVariableData CurrentSanExDice = new DiceVariableData();
    
    [LabelText("闪避额外骰数据")]
    public DiceVariableData DodgeExDice = new DiceVariableData();
    
    /// <summary>
    /// Starts as an empty string rather than null.
    /// </summary>
    public string RoleSaveStr = string.Empty;

#if OTHER_VERSION // uses AttrEffector, ChangeAttrData.Value, VariableData.ChangeValue, BattleRole.RoleAdapter, Tables, GameManager, which this version lacks; nothing calls it (RoleData.EquipAndAttributes.cs holds ChangeAttr)
    /// <summary>
    /// 设置角色动态属性
    /// </summary>
    /// <param name="attrData"></param>
    /// <param name="sourceKey"></param>
    /// <param name="IsAdd"></param>
    /// <param name="changeInfo"></param>
    public async Task SetChangeAttr(ChangeAttrData attrData, string sourceKey, bool IsAdd, ChangeInfoData changeInfo = default, bool showChangeInfo =true,bool playAnim=true)
    {
        // Every case returns straight away; an effector not listed here changes nothing.
        switch (attrData.AttrEffector)
        {
            case AttrEffector.LUCK:
                // Luck was built with bounds (0, 100); how a change past them is handled is left
                // to VariableData.
                await Luck.ChangeValue(sourceKey, attrData.Value, IsAdd);
                return;
            case AttrEffector.HP:
                // Any changeInfo passed in is replaced; the signed delta follows IsAdd, so Value 5
                // with IsAdd false gives ChangeHp -5.
                changeInfo = new ChangeInfoData()
                {
                    ChangeHp = IsAdd ? attrData.Value : -attrData.Value,
                    ChangeSan = 0,
                    ChangeMp = 0
                };
                // Hp changes whether or not showChangeInfo is set; the flag only controls the
                // hit effect.
                {
                    // The do/while(false) lets a blocked heal break out and skip both the value
                    // change and the hit effect; the effect itself only plays when playAnim and
                    // showChangeInfo are set.
                    do
                    {
                        var CanSelfAddHp = true;
                        // Branches on the raw Value, not on IsAdd, so a positive Value with IsAdd
                        // false still goes through the heal check and the heal path.
                        if (attrData.Value > 0)
                        {
                            // When the adapter refuses healing, Hp stays unchanged and no hit
                            // effect plays.
                            CanSelfAddHp = Role.RoleAdapter.SelfCanAddHp();
                            if (!CanSelfAddHp)
                            {
                                break;
                            }

                            await Hp.ChangeValue(sourceKey, attrData.Value, IsAdd, changeInfo);
                        }
                        else
                        {
                            // Non-positive values pass through the adapter's setHPData first, and
                            // whatever it returns is applied to Hp; huDunDelta is not used here.
                            await Hp.ChangeValue(sourceKey,
                                Role.RoleAdapter.setHPData(attrData.Value, out int huDunDelta, 0), IsAdd, changeInfo);
                        }
                        if (playAnim && showChangeInfo)
                        {
                            Debug.Log("Show Effect");
                            Role.DOMeshWrapCharacter(attrData.Value);
                        }
                    } while (false);
                }

                return;
            case AttrEffector.SAN:
                // As with HP, the passed changeInfo is overwritten and ChangeSan takes the sign
                // from IsAdd.
                changeInfo = new ChangeInfoData()
                {
                    ChangeHp = 0,
                    ChangeSan = IsAdd ? attrData.Value : -attrData.Value,
                    ChangeMp = 0
                };

                // The message is shown before San changes, so SanLevel in the text reflects the
                // level before this change.
                if (showChangeInfo)
                {
                    #region 消息盒子

                    // The message box is skipped for ids with no character name entry, but San is
                    // still changed below.
                    var cn = Tables.GetCharacterName.getData(Id);
                    if (cn != null)
                    {
                        // A zero change falls into the else branch and shows as "心智 -0".
                        var changeValue = IsAdd ? attrData.Value : -attrData.Value;
                        var changeInfoStr = $"{SanLevel.ToStringDescription()}";
                        if (changeValue > 0)
                        {
                            //增加精神值提示
                            changeInfoStr = changeInfoStr.Color("#0FFF50") + $" 心智 +{Mathf.Abs(changeValue)}";
                        }
                        else
                        {
                            // 减少精神值提示
                            changeInfoStr = changeInfoStr.Color("#D84315") + $" 心智 -{Mathf.Abs(changeValue)}";
                        }

                        UIMessageBox.ShowMsgBox(cn.Name + "  " + changeInfoStr);
                    }

                    #endregion
                }

                // As with Hp, San changes whether or not showChangeInfo is set.
                await San.ChangeValue(sourceKey, attrData.Value, IsAdd, changeInfo);
                return;
            case AttrEffector.MP:
                // Mp and Armor changes carry no changeInfo.
                await Mp.ChangeValue(sourceKey, attrData.Value, IsAdd);
                return;
            case AttrEffector.ARMOR:
                await Armor.ChangeValue(sourceKey, attrData.Value, IsAdd);
                return;
            case AttrEffector.DODGE_VALUE:

                await ExtraDodgeValue.ChangeValue(sourceKey, attrData.Value, IsAdd);
                return;
            case AttrEffector.SPEED:
                // This call is not awaited, so the method can finish before the speed change
                // completes.
                ExtraSpeed.ChangeValue(sourceKey, attrData.Value, IsAdd);
                return;
            case AttrEffector.DAMAGE:
                // DamageBonus is dice data and takes no sourceKey, so changes here are not tied to
                // a source.
                DamageBonus.ChangeValue(attrData.Value, IsAdd);
                return;
            // Handled elsewhere or not at all; this case only ends the call.
            case AttrEffector.SAN_EFFECT:
                return;
            case AttrEffector.RESOURCE:
                // The bool passed to ChangeResourceValue is the inverse of IsAdd: false for
                // gaining currency, true for spending it.
                if (IsAdd)
                {
                    //新增货币
                    GameManager.instance.Player.ChangeResourceValue(attrData.Value, false);
                }
                else
                {
                    //减去货币
                    GameManager.instance.Player.ChangeResourceValue(attrData.Value, true);
                }

                return;
        }
    }
#endif
}
