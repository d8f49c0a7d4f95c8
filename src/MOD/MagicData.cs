/*
 * MagicData is a saved record that the ES3 user type reads and writes field by field, and
 * BuildMagicEffect post-processes it when MagicResultBuilder.Build runs. That method tags every
 * check in ShowCheckList and CheckList with a CRC32 of the item file path and initialises source
 * checks. It also fills a blank EditorSheetKey from the magic type. When CustomDamage is set, it
 * rewrites each damage action in MagicEffectList against that shared damage template. Any effect
 * that had a damage action replaced also gets one extra percentage-damage action for the attribute
 * chosen by DamageValueType.
 */
using System;
using System.Collections.Generic;
using BattleSkillEvent;

namespace MOD
{
    [ES3Serializable, Serializable]
    public class MagicData
    {
        public int Id;
        public LocalizationMagicKeyData Name;
        public LocalizationMagicKeyData MagicDesc;
        public LocalizationMagicKeyData EffectDesc;
        public string SpritePath;
        public TextureResourceReference SpritePathReference;
        public EMagicType Type;
        public bool CannotBeCancelled;
        public EMagicGetType MagicGetType;
        public List<BattleSkillBaseCheck> ShowCheckList;
        public bool AnyCheckReach;
        public bool DisableOverlay;
        /// <summary>
        /// A MagicData created with new, including one built by the ES3 reader, starts with NoLimit
        /// until a saved value overrides it.
        /// </summary>
        public ItemInfoData.EUseLimit UseLimit = ItemInfoData.EUseLimit.NoLimit;
        public List<TargetSelectData> TargetSelectDatas;

        public List<BattleSkillBaseCheck> CheckList;

        public bool AnyLimitCheckReach;
        public List<MagicCostData> Costs;

        public int CostRound;

        public bool NeedDice;

        public EDiceType DiceType;

        public EDiceCheckType DiceCheckType;

        public EDiceResultCheckType ResultCheckType;

        public DiceCheckConfigData DiceConfig;

        public int SkillValue;

        public bool NeedDamage;
        /// <summary>
        /// Acts as the switch for damage rewriting. When it is null, BuildMagicEffect stops after
        /// the sheet-key step and leaves MagicEffectList untouched.
        /// </summary>
        public DamageData CustomDamage;
        /// <summary>
        /// Copied into every converted damage action, and also selects the attribute bonus appended
        /// to effects.
        /// </summary>
        public EDamageValueType DamageValueType;

        public bool IsCritical;
        /// <summary>
        /// Defaults to 1 for new instances. BuildMagicEffect does not read it.
        /// </summary>
        public float DamageRatio = 1;

        public List<BattleSkillEffectData> MagicEffectList;

        public EffectShowData EffectShow;
        //是否只有人物身上可以用
        public bool BindingCharacter;
        //是否只有英雄身上可以用
        public bool BindingHero;
        //是否只有某个人身上可以用 -1表示没限制。<-1表示排除指定人物。>0表示限制在指定人物上使用
        public int BindingCharacterId = -1;
        public string EditorSheetKey;

        /// <summary>
        /// Mutates this instance in place in a fixed order: hashing the checks, then the sheet key,
        /// then an early return when CustomDamage is null, then the damage replacement. The sheet
        /// key is therefore set even when there is no custom damage.
        /// </summary>
        public void BuildMagicEffect()
        {
            // Stays empty when CommonUtils reports no item file path, so every check then gets an
            // empty HashValue.
            string hash = "";
            if (!string.IsNullOrEmpty(CommonUtils.GetItemFileFullPath()))
            {
                hash = HashUtils.GetCRC32(CommonUtils.GetItemFileFullPath());
            }

            if (ShowCheckList != null)
            {
                foreach (var item in ShowCheckList)
                {
                    item.HashValue = hash;

                    // Checks that are also SourceCheckAttribute get InitSource after their hash is
                    // set; other checks only receive the hash.
                    var sourceCheck = item as SourceCheckAttribute;
                    sourceCheck?.InitSource();
                }
            }

            if (CheckList != null)
            {
                foreach (var item in CheckList)
                {
                    item.HashValue = hash;

                    var sourceCheck = item as SourceCheckAttribute;
                    sourceCheck?.InitSource();
                }
            }

            // Only a null, empty or whitespace key is replaced, so a key set in data is kept.
            // Example: Type ActiveHero gives HeroSheetTypeValue, and any type outside the four
            // hero and friend values gives MonsterSheetTypeValue.
            if (string.IsNullOrWhiteSpace(EditorSheetKey))
            {
                bool isHero = Type is EMagicType.PassiveFriend or EMagicType.PassiveHero or EMagicType.ActiveFriend or EMagicType.ActiveHero;
                if (isHero)
                {
                    EditorSheetKey = EditorUtils.HeroSheetTypeValue;
                }
                else
                {
                    EditorSheetKey = EditorUtils.MonsterSheetTypeValue;
                }
            }
            
            if (CustomDamage == null) return;
            // Created empty so the loop below can run. With no effects, nothing is replaced and no
            // bonus is added.
            if (MagicEffectList == null)
            {
                MagicEffectList = new List<BattleSkillEffectData>();
            }
            //替换掉魔法的通用伤害
            foreach (var effect in MagicEffectList)
            {
                bool replace = false;
                // An indexed loop, because matching actions are swapped in place at index i. The
                // bonus action is added only after this loop, so it is never visited here.
                for (int i = 0; i < effect.ActionList.Count; i++)
                {
                    ActionEffectBase baseEffect = effect.ActionList[i];
                    if (baseEffect is not ActionAddDamageEffect addDamagetAction) continue;
                    var baseData = addDamagetAction.DamageData;
                    var damageData = ActionAddDamageEffectConv.Conv(baseData);
                    damageData.DamageValueType = DamageValueType;
                    // An action whose DamageData is null is skipped and keeps its place unchanged.
                    if (baseData == null) continue;
                    replace = true;
                    damageData.IsCritical = baseData.IsCritical;
                            
                    // Cleared first so the converted list holds only the chosen source.
                    damageData.DamageRange.Clear();
                    
                    // Range, targets and fixed damage all follow the same rule: the action's own
                    // list wins when its Override flag is set, otherwise the CustomDamage list is
                    // used, and the flag is carried over. Example: with OverrideRange false, the
                    // converted range becomes a copy of CustomDamage.DamageRange.
                    if (baseData.OverrideRange)
                    {
                        damageData.DamageRange.AddRange(baseData.DamageRange);
                        damageData.OverrideRange = true;
                    }
                    else
                    {
                        damageData.DamageRange.AddRange(CustomDamage.DamageRange);
                        damageData.OverrideRange = false;
                    }
                    
                    damageData.Targets.Clear();
                    if (baseData.OverrideTarget)
                    {
                        damageData.Targets.AddRange(baseData.Targets);
                        damageData.OverrideTarget = true;
                    }
                    else
                    {
                        damageData.Targets.AddRange(CustomDamage.Targets);
                        damageData.OverrideTarget = false;
                    }
                    
                    damageData.FixDamageData.Clear();
                    if (baseData.OverrideFixDamage)
                    {
                        damageData.FixDamageData.AddRange(baseData.FixDamageData);
                        damageData.OverrideFixDamage = true;
                    }
                    else
                    {
                        damageData.FixDamageData.AddRange(CustomDamage.FixDamageData);
                        damageData.OverrideFixDamage = false;
                    }

                    // Reuses the action's own property line object, or a new one when it has none,
                    // but always replaces its CalculateList with CustomDamage's. That list is null
                    // when CustomDamage has no property line, and the reused object is the one the
                    // original action's data also points to.
                    damageData.DamagePropertyLine = baseData.DamagePropertyLine ?? new PropertyLine();
                    damageData.DamagePropertyLine.CalculateList = CustomDamage.DamagePropertyLine?.CalculateList;
                    effect.ActionList[i] = damageData;
                }

                // Effects with no replaced damage action get no bonus.
                if (!replace) continue;
                {//额外处理技能属性加成
                    EffectShowData effectShowData = new EffectShowData()
                    {
                        EffectShowType = EEffectShowType.Attribute,
                        DamageShowData = new DamageShowData()
                    };
                    DamageType damageType;
                    // Example: with DexClash, an effect whose two damage actions were replaced
                    // keeps those two converted actions and gains one percentage action of type
                    // Dex, so the list grows from 2 to 3. Other value types map to None and add
                    // nothing.
                    switch (DamageValueType)
                    {
                        case EDamageValueType.AthleticsCheck:
                            effectShowData.DamageShowData.ValueShow.Add(new ValueShow()
                            {
                                ValueType = EShowValueType.ModuleAthleticsValue,
                                Before = ""
                            });
                            damageType = DamageType.Strength;
                            break;
                        case EDamageValueType.AthletecsClash:
                            effectShowData.DamageShowData.ValueShow.Add(new ValueShow()
                            {
                                ValueType = EShowValueType.ModuleAthleticsValue,
                                Before = ""
                            });
                            damageType = DamageType.Strength;
                            break;
                        case EDamageValueType.DexCheck:
                            effectShowData.DamageShowData.ValueShow.Add(new ValueShow()
                            {
                                ValueType = EShowValueType.ModuleDexValue,
                                Before = ""
                            });
                            damageType = DamageType.Dex;
                            break;
                        case EDamageValueType.DexClash:
                            effectShowData.DamageShowData.ValueShow.Add(new ValueShow()
                            {
                                ValueType = EShowValueType.ModuleDexValue,
                                Before = ""
                            });
                            damageType = DamageType.Dex;
                            break;
                        default:
                            damageType = DamageType.None;
                            break;
                    }

                    if (damageType != DamageType.None)
                    {
                        // The bonus uses a fresh instant DamageData over range All and carries the
                        // attribute display built above.
                        effect.ActionList.Add(new ActionAddPercentageDamageEffect()
                        {
                            DamageData = new DamageData(DamageTrigger.Instant)
                            {
                                DamagePropertyLine = new PropertyLine(),
                                DamageShowData = effectShowData,
                                DamageType = damageType,
                                DamageRange = new List<string>() { DamageRangeConst.All },
                            }
                        });
                    }
                }
            }
        }
    }
}
