/*
 * Registers or withdraws an extra-damage entry on a target role, keyed by the buff's SourceKey.
 * OnAction either removes the keyed entry when IsRemove is set, or copies the configured limits
 * and ratio settings into a new AdditionalDamageData and adds it. OnRemove undoes that add.
 * OnEnable and OnDisable forward to OnAction and OnRemove, so enabling and disabling the buff adds
 * and removes the same entry.
 */
using Game;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("额外伤害数据管理")]
    public class Buff_AdditionalDamageOption : BaseBuffOption
    {
        [LabelText("伤害来源限制"),ShowIf("@IsRemove == false",true)] public List<EDamageSourceType> DamageSourceLimits = new List<EDamageSourceType>();
        [LabelText("武器类型限制"),ShowIf("@IsRemove == false",true)]  public List<EWeaponType> WeaponTypeLimits = new List<EWeaponType>();
        [LabelText("额外属性限制"),ShowIf("@IsRemove == false",true)]  public List<EDamageAttr> DamageAttrLimits = new List<EDamageAttr>();
        [LabelText("攻击类型限制"),ShowIf("@IsRemove == false",true)]  public List<Game.SkillData.EAttackType> AttackTypeLimits =new List<Game.SkillData.EAttackType>(); 
        [LabelText("伤害类型限制"),ShowIf("@IsRemove == false",true)]  public List<Game.SkillData.EDamageType> DamageTypeLimits =new List<Game.SkillData.EDamageType>();
        [LabelText("是否移除")] public bool IsRemove;
        [LabelText("是否为受到伤害的额外值")] public bool IsGetDamage;
        [ShowIf("@IsRemove == false && RatioByBuffLayer == false",true)][LabelText("根据友方数量计算")] public bool UseAllyCount;
        [ShowIf("@IsRemove == false && UseAllyCount == false",true)][LabelText("根据buff层数计算倍数")] public bool RatioByBuffLayer;
        [ShowIf("@IsRemove == false && UseAllyCount == false&&RatioByBuffLayer == false",true)][LabelText("根据疯狂特质个数计算倍数")] public bool RatioByCrazyTrait;
        /// <summary>
        /// Copied unchanged into AdditionalDamageData.MaxRatio; the editor shows it only when one
        /// of the three ratio modes is chosen.
        /// </summary>
        [ShowIf("@IsRemove == false && (UseAllyCount||RatioByBuffLayer ||RatioByCrazyTrait)",true)]  [LabelText("倍数限制")] public int MaxRatio;
        /// <summary>
        /// Only relevant with RatioByBuffLayer, but it is copied into the data whatever mode is
        /// chosen.
        /// </summary>
        [ShowIf("@IsRemove == false && UseAllyCount == false && RatioByBuffLayer == true",true)] [LabelText("buff id")][ValueDropdown("@MODHelper.EditorConfigBuffList")]public int BuffId;
        
        [ShowIf("@IsRemove == false",true)] [LabelText("额外伤害值")] public string StrValue;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null || target == null)
                return;
            // Add and remove both use the pair SourceKey and IsGetDamage. An entry is therefore
            // removed only by a buff with the same source key and the same IsGetDamage setting.
            if (this.IsRemove)
            {
                target.Data.RemoveAdditionalDamageData(buff.SourceKey, IsGetDamage);
            }
            else
            {
                // The lists are copied element by element with AddRange, so later edits to this
                // option's lists leave an already added entry unchanged.
                var data = new AdditionalDamageData();
                data.SourceLimits.AddRange(this.DamageSourceLimits);
                data.WeaponTypeLimits.AddRange(this.WeaponTypeLimits);
                data.DamageAttrLimits.AddRange(this.DamageAttrLimits);
                data.AttackTypeLimits.AddRange(this.AttackTypeLimits);
                data.DamageTypeLimits.AddRange(this.DamageTypeLimits);
                data.UseAllyCount = this.UseAllyCount;
                data.UseBuffLayer = this.RatioByBuffLayer;
                data.UseCrazyTraitCount = this.RatioByCrazyTrait;
                data.BuffId = this.BuffId;
                data.StrValue = StrValue;
                data.MaxRatio = MaxRatio;
                target.Data.AddAdditionalDamageData(buff.SourceKey, data,IsGetDamage);
            }
        }
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if(buff == null||target == null)
            {
                return;
            }

            // An option set to remove has no entry of its own to undo, so only adding options
            // clean up their entry when the buff goes away.
            if (!this.IsRemove)
            {
                target.Data.RemoveAdditionalDamageData(buff.SourceKey, IsGetDamage);
            }
        }
        
        public override async Task OnEnable(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            await OnAction(buff,target,paramArgs);
        }
        public override async Task OnDisable(BuffData buff, BattleRole target)
        {
            await OnRemove(buff,target);
        }
    }
}
