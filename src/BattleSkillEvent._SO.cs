/*
 * Declares, inside the partial class BattleSkillEvent, the option and check classes that battle
 * skill events are configured with. They hold only fields and defaults, with no logic. Odin
 * ShowIf, HideIf, InfoBox and PropertyOrder attributes choose which fields the inspector shows for
 * the selected enum value, but every field still exists on the object whatever is shown. Some
 * options nest others: StealOption sits inside AddTempTriggerEventTimerOption and AddBuffOption,
 * and SummonFireVampireSkillOption bundles BattleSkillBaseOption and AddSummonRoleOption. Several
 * of these classes are saved and loaded by the ES3 serializer classes that follow.
 */
using System.Collections.Generic;
using UnityEngine;
using Cysharp.Text;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;

public partial class BattleSkillEvent
{
    /// <summary>
    /// Groups a list of per-value checks with two flags, CheckTargets and AnyReach; its ES3
    /// serializer writes and reads exactly these three fields.
    /// </summary>
    public class SelfValueCheck
    {
        /// <summary>
        /// Members take the implicit values 0, 1 and 2 in declaration order; the StateType field
        /// below defaults to Max and is shown only for buff layer checks.
        /// </summary>
        public enum ECheckStateType
        {
            Max,
            EqualOrMore,
            Less
            
        }

        /// <summary>
        /// The chosen value decides, through the ShowIf and HideIf attributes below, whether the
        /// inspector offers Attribute, Skill, ExtraAttr or the buff fields.
        /// </summary>
        public enum ECheckType
        {
            //当前Buff层数
            BuffLayer,
            //拥有属性
            Attribute,
            //拥有神通
            Skill,
            //拥有额外属性
            ExtraAttrType,
        }


        /// <summary>
        /// One check entry. BuffId starts at -1 and, like CheckBuffLayer and StateType, is shown
        /// only when CheckType is BuffLayer; PropertyOrder(5) places it after the fields that have
        /// no order set.
        /// </summary>
        public class SelfValueCheckData
        {
            /// <summary>
            /// The ShowIf and HideIf attributes refer to this field by the string "CheckType", so
            /// renaming it means updating those strings too, or the conditional fields stop
            /// resolving.
            /// </summary>
            public ECheckType CheckType;
            
            //属性
            [ShowIf("CheckType", ECheckType.Attribute)]
            public EHeroAttribute Attribute;

            //神通
            [ShowIf("CheckType", ECheckType.Skill)]
            public EExploreSkill Skill;
            //额外属性
            [ShowIf("CheckType", ECheckType.ExtraAttrType)]
            public ERoleExtraAttribute ExtraAttr;

            //checkBuff
            [ShowIf("CheckType", ECheckType.BuffLayer)]
            [PropertyOrder(5)]
            public int BuffId = -1;
            
            [ShowIf("CheckType", ECheckType.BuffLayer)]
            public bool CheckBuffLayer;


            /// <summary>
            /// Has no ShowIf, so it is shown for every CheckType and is paired with CompareValue.
            /// </summary>
            public ECompareType CompareType;
           
            public int CompareValue;

            [ShowIf("CheckType", ECheckType.BuffLayer)]
            public ECheckStateType StateType = ECheckStateType.Max;


            /// <summary>
            /// HideIf is the inverse of the buff ShowIf attributes, so this flag appears for
            /// Attribute, Skill and ExtraAttrType but not for BuffLayer.
            /// </summary>
            [HideIf("CheckType", ECheckType.BuffLayer)]
            //属性值和它的最大值比较
            public bool CompareWithMaxValue;
            
            /// <summary>
            /// Shown only while CompareWithMaxValue is true, because this ShowIf names that bool
            /// field; it defaults to 1 and is a float, unlike the int CompareValue.
            /// </summary>
            [ShowIf("CompareWithMaxValue")]
            public float MaxValueRatio = 1;
        }

        public bool CheckTargets;

        public bool AnyReach;
        
        /// <summary>
        /// Has no initializer, so a freshly constructed SelfValueCheck holds a null list until one
        /// is assigned or loaded.
        /// </summary>
        public List<SelfValueCheckData> ValueCheckList;

    }

    /// <summary>
    /// 临时触发事件的Option
    /// </summary>
    public class AddTempTriggerEventTimerOption
    {
        /// <summary>
        /// 对触发事件时间点的修饰，比如将时间点推迟1帧触发
        /// </summary>
        public CEventModify EventModify;

        /// <summary>
        /// 默认添加1个，通过该参数多添加几个
        /// </summary>
        public int ReDoCount = 0;
        /// <summary>
        /// 将下面这个参数开启后，使用额外对象，而不是当前事件的。
        /// </summary>
        public bool UseStealStrategy;

        /// <summary>
        /// Read together with UseStealStrategy above; starts null because it has no initializer.
        /// </summary>
        public StealOption         StealTarget;
    }

    /// <summary>
    /// Wraps the filter enum and the per-entry filter data and has no fields of its own.
    /// </summary>
    public class BattleTraitFilter
    {
        public enum ETraitFilterType
        {
            IsHasTrait,//有没有特性
            IsHasSingleState,//有没有身上的某个特性
            IsHasSpecificState,//有没有对应的特性状态（一个状态可能对应多个特性）
            HasStateType,//是否有特性状态
            IsHasSkill,//是否有神通
            IsBeAttr,//是否是某属性
        }

        /// <summary>
        /// One filter entry, saved and loaded field by field by
        /// ES3UserType_BattleSkillEvent_SelfTraitFilterData.
        /// </summary>
        public class SelfTraitFilterData
        {
            public ETraitFilterType FilterType;

            /// <summary>
            /// Carries ShowIf for three filter types, IsHasSingleState, IsHasTrait and IsHasSkill,
            /// and its InfoBox notes that leaving it unset means no check.
            /// </summary>
            [ShowIf("FilterType", ETraitFilterType.IsHasSingleState)] [ShowIf("FilterType", ETraitFilterType.IsHasTrait)] [ShowIf("FilterType", ETraitFilterType.IsHasSkill)] [InfoBox("不选表示不检查")] [PropertyOrder(10)] 
            public int TraitId;

            /// <summary>
            /// Starts as an empty list rather than null, so a new entry can be used before anything
            /// is added.
            /// </summary>
            [ShowIf("FilterType", ETraitFilterType.IsHasTrait)] [InfoBox("不选表示不检查")] [PropertyOrder(10)] 
            public List<ETraitType> TraitTypes = new List<ETraitType>();

            /// <summary>
            /// Defaults to ETraitState.None and carries ShowIf for the IsHasSpecificState and
            /// HasStateType filters.
            /// </summary>
            [ShowIf("FilterType", ETraitFilterType.IsHasSpecificState)] [ShowIf("FilterType", ETraitFilterType.HasStateType)] [InfoBox("不选表示不检查")] [PropertyOrder(10)] 
            public ETraitState TraitState = ETraitState.None;
            
            public bool Not;            //取反
        }
    }

    /// <summary>
    /// Couples buff parameters with the same steal pair, UseStealStrategy and StealTarget, that
    /// AddTempTriggerEventTimerOption carries.
    /// </summary>
    public class AddBuffOption
    {
        public BuffManager.AddBuffParams AddBuffParams;
        
        public bool UseStealStrategy;

        public StealOption StealTarget;
    }

    /// <summary>
    /// LocData holds one localization key and RandomPool a list of them, with UseRandomPool as the
    /// flag between the two; the ES3 serializer saves all five fields.
    /// </summary>
    public class ShowHUDTextOption
    {
        public bool UseRandomPool;
        
        public LocalizationBattleSkillKeyData LocData;

        public List<LocalizationBattleSkillKeyData> RandomPool;
        
        public ETargetType         TargetType;
        
        public bool                IsUnBlock;
    }

    /// <summary>
    /// Fx is a plain string and is saved together with IsUnBlock by its ES3 serializer.
    /// </summary>
    public class ShowFXSreenOption
    {
        public string Fx;
        public bool   IsUnBlock;
    }
    

    /// <summary>
    /// 添加一次降低/增加技能消耗回合的效果
    /// </summary>
    public class AddCDOnceOption
    {
        public int SkillId;
        public int CD;
    }

    /// <summary>
    /// Initializers give a new instance IsInTeam true, Range 5, HpBase 1 and DelayAction 0.02;
    /// HpMultiplication starts at 0 and HpFormula at null.
    /// </summary>
    public class OutRangeOption
    {
        public bool IsInTeam = true;
        /// <summary>
        /// 离主角超过Range将扣血
        /// </summary>
        public int Range = 5;
        /// <summary>
        /// 如果HpFormula有值就扣HpFormula， 没有就扣HpMultiplication 和 HpBase
        /// </summary>
        public int HpMultiplication;
        public int HpBase = 1;
        public string HpFormula;
        /// <summary>
        /// -1时秒死
        /// </summary>
        public float DelayAction = 0.02f;
    }

    public class BudaOption
    {
        public bool IsOpenPromisePanel;
        public bool IsOpenGetSkillUI;
        public bool IsOpenGetEquipUI;
    }

    /// <summary>
    /// 偷取模式
    /// </summary>
    public enum EStealPowerType
    {
        /// <summary>
        /// First member, so it has the value 0; it is also set explicitly as the default of
        /// StealPowerType below.
        /// </summary>
        Percent,
        /// <summary>
        /// 范围是 0%~percent ，如果x<min, 使用min；如果x>max，使用max（会被min覆盖）
        /// </summary>
        Random, //使用区间随机，只有isUseAttr=true时生效，区间是 0%~Percent     Delta1=min;Delta2=max   x>max:max    x<min:min
    }

    /// <summary>
    /// 偷取数值模式
    /// </summary>
    public enum EStealValueType
    {
        /// <summary>
        /// Direct has the value 0, so StealValueType defaults to it, since that field has no
        /// initializer.
        /// </summary>
        Direct, //直接偷target的value
        Predicate
    }
    
    /// <summary>
    /// 使攻击方掠夺受击方一定比例属性
    /// </summary>
    public class StealOption
    {
        /// <summary>
        /// The only field the ES3 serializer for this class writes and reads; after loading, the
        /// other fields keep their initializers, for example IsPositive true and StealPowerType
        /// Percent.
        /// </summary>
        public int Id;

        public EHeroAttribute Attack;
        /// <summary>
        /// 使用的偷取数值随机比例
        /// </summary>
        public float Percent;

        /// <summary>
        /// Random最大值
        /// </summary>
        public float RandomMax;
        
        /// <summary>
        ///  Random最小值
        /// </summary>
        public float RandomMin;

        //自己属性增加上限  当isUseAttr=true时，上限=攻击者属性*Percent;当isUseAttr=false时，上限=受击方属性*Percent；
        public float Mod;

        //用偷取自己属性增加正式数值加成
        public string Formula;
        
        //双方属性 为 true时计算方式等于 受击者属性*Percent = base+（攻击者属性-受击者属性）* Percent^2 。=false时 计算就是 攻击者属性*Percent
        public bool IsUseAttr = false;
        //true表示先随机选择一个属性然后进行照猫画虎，  false表示选择指定属性然后直接改
        public bool IsRandomAttr = false;
        //true表示攻击者，false表示受击者
        public bool IsPositive = true;
        //true表示直接改变当前属性， false表示 改变成长属性
        public bool IsRefreshCurrent = true;
        //true表示改变的数值也会改变最大值（应该是会使成长属性会变大）
        public bool IsChangeMax = false;

        public EStealPowerType StealPowerType = EStealPowerType.Percent;

        public EStealValueType StealValueType;
    }

    public class SetSecondaryAttributeOption
    {
        public string                  Delta;
        public List<ERoleExtraAttribute> ExtraAttrs;
    }

    public class SetRoleLayerOption
    {
        public int Layer;
    }

    public class SwitchRoleModelOption
    {
        public bool                    IsSelf;
        public int                     CharacterId;
        public PrefabResoureReference  ModelReference;
        public string                  RoleModelName;
    }
    
    /// <summary>
    /// Bundles a base skill option, a summon option and a separate skill id; both nested options
    /// start null.
    /// </summary>
    public class SummonFireVampireSkillOption
    {
        public             BattleSkillBaseOption Opt;
        public             AddSummonRoleOption   SummonOpt;
        public             int                   MagicSkillId;
    }
    
    /// <summary>
    /// 陷阱类技能触发isPositive是false，如果是false，那么就不触发
    /// </summary>
    public class StrickBackOption
    {
        /// <summary>
        /// Both fields default to ETargetType.CUSTOM_HANDLE, and a loaded object keeps that default
        /// when the save lacks the matching property.
        /// </summary>
        public ETargetType       SourceType = ETargetType.CUSTOM_HANDLE;
        public ETargetType       TargetType = ETargetType.CUSTOM_HANDLE;
    }


    /// <summary>
    /// 技能类型检查
    /// </summary>
    public class SkillTargetTypeCheck
    {
        //目标类型
        public ETargetSelect TargetType = ETargetSelect.None;

        //true则判断当前不是目标类型
        public bool Not;
    }

    /// <summary>
    /// Also nested inside SummonFireVampireSkillOption as Opt.
    /// </summary>
    public class BattleSkillBaseOption
    {
        public int SkillId;
        public int BuffId;
    }

    /// <summary>
    /// Nested inside SummonFireVampireSkillOption as SummonOpt; IsCelestialSummon is set to false
    /// explicitly, which equals the bool default.
    /// </summary>
    public class AddSummonRoleOption
    {
        public int RoleUnitId;
        public int DisappearRound;

        public bool NeedPay;
        public int PayCount;

        public bool IsCelestialSummon = false;
        public bool IsMonkeysAttack;
    }

    public class RemoveSummonRoleOption
    {
        public int RoleUnitId;
    }

    /// <summary>
    /// 下克上
    /// </summary>
    public class UpsetOption
    {
        public bool IsJudgeBuff;
        /// <summary>
        /// Starts as an empty set; as a HashSet it stores each buff id once, so adding the same id
        /// twice leaves one entry.
        /// </summary>
        public HashSet<int> JudgeBuffIdSet = new HashSet<int>();
    }

}
