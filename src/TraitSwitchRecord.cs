/*
 * Stores a saved list of requested trait state switches for a role and recomputes the state of the
 * role's traits from it. AddOrFresh and Remove edit the list and then call ActionSwitchState. That
 * method sorts entries by trait priority, writes FutureState on the matching traits, and wakes or
 * sleeps each trait to match. IsAdjusting blocks re-entry during the awaits, and IsNeedAdjust
 * records a request made meanwhile so that one more pass runs at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MOD;

/// <summary>
/// 保存的数据有点多，事实上应该考虑把存档数量在删一些才行
/// 但是目前的项目大爹和我制定的方案可能会限制了这个功能所以暂时这样
/// </summary>
public class TraitSwitchRecord : MOD_ES3Data
{
    /// <summary>
    /// These runtime-only flags are not saved. They are set by AddOrFresh and Remove and consumed
    /// by ActionSwitchState.
    /// </summary>
    [ES3NonSerializable]
    public bool IsNeedAdjust = false;
    [ES3NonSerializable]
    public bool IsAdjusting = false;

    /// <summary>
    /// AddOrFresh keeps at most one entry per TraitKey.
    /// </summary>
    public List<SwitchRecordData> Switchs = new();
    
    /// <summary>
    /// One switch: the key of the source trait, the target sleep flag, a trait Id, and a type with
    /// a Count of traits of that type to switch.
    /// </summary>
    public class SwitchRecordData : MOD_ES3Data
    {
        public string TraitKey;
        public bool IsSleep;
        public int Id;
        public ETraitType Type;
        public int Count;

        /// <summary>
        /// Priority of the trait behind TraitKey; a missing trait sorts as 0.
        /// </summary>
        public int GetPriority(RoleData role)
        {
            var trait = TraitHelper.GetTraitData(TraitKey, role);
       
            //无效特质，当默认优先级
            if (trait == null)
            {
                return 0;
            }
            return trait.GetPriority();
        }
    }

    public async Task AddOrFresh(RoleData role, MOD_Dynamic_Trait trait, bool isSleep, ETraitType Type, int id, int count)
    {
        // An existing entry for this SourceKey is overwritten in place rather than duplicated.
        var data = Switchs.Find(o => o.TraitKey == trait.SourceKey);
        if (data == null)
        {
            data = new SwitchRecordData();
            data.TraitKey = trait.SourceKey;
            Switchs.Add(data);
        }
        data.IsSleep = isSleep;
        data.Count = count;
        data.Id = id;
        data.Type = Type;
        IsNeedAdjust = true;
        await ActionSwitchState(role);
    }

    public async Task Remove(RoleData role, MOD_Dynamic_Trait trait)
    {
        //以可能出现相同ID 迭代删除
        for (int i = Switchs.Count - 1; i >= 0; i--)
        {
            // The backwards loop lets RemoveAt run without skipping the next entry.
            if (Switchs[i].TraitKey == trait.SourceKey)
            {
                Switchs.RemoveAt(i);
            }
        }
        IsNeedAdjust = true;
        await ActionSwitchState(role);
    }


    /// <summary>
    /// 应用切换关系，这个执行有异步，并且会写文件等，不可并行调用的情况下
    /// 所以需要限制不能重复执行这个方法，且如果执行过程中触发了again
    /// 结束之后再执行一次
    /// 不会对性能造成太大的损耗嗯
    /// </summary>
    public async Task ActionSwitchState(RoleData role)
    {
        if (role == null || role.Traits == null)
        {
            return;
        }

        // A call that arrives mid-pass returns at once. The IsNeedAdjust flag set by its caller
        // triggers the rerun at the end.
        if (IsAdjusting)
        {
            return;
        }
        IsNeedAdjust = false;
        IsAdjusting = true;
        // Sorted ascending, so entries for higher-priority traits are applied later and overwrite
        // FutureState set by earlier ones.
        Switchs = Switchs.OrderBy(q => q.GetPriority(role)).ToList(); //根据优先级进行排序

        //修正ourCount 的次数
        var expTraits = role.Traits.Where(o => o.Config != null && o.Config.Type == ETraitType.Experience).ToList();
        // Each type list keeps role.Traits order, so a Count of n switches the first n traits of
        // that type.
        var persTraits = role.Traits.Where(o => o.Config != null && o.Config.Type == ETraitType.Personality).ToList();
        var encTraits = role.Traits.Where(o => o.Config != null && o.Config.Type == ETraitType.Encounter).ToList();
        var conProTraits = role.Traits.Where(o => o.Config != null && o.Config.Type == ETraitType.Concept).ToList();

        for (int i = 0; i < Switchs.Count; i++)
        {
            // The entry's own Id selects one trait, which gets the target state whatever its type.
            var trait = TraitHelper.GetTraitData(role, Switchs[i].Id);
            if (trait != null)
            {
                trait.FutureState = Switchs[i].IsSleep ? ETraitState.Sleepy : ETraitState.Wake;
            }

            // Example: Type Personality, Count 2 and IsSleep true mark the first two personality
            // traits Sleepy. Indexes past the list end are skipped, type None uses the experience
            // list, and other types match nothing.
            for (int j = 0; j < Switchs[i].Count; j++)
            {
                List<MOD_Dynamic_Trait> traits = null;
                switch (Switchs[i].Type)
                {
                    case ETraitType.Encounter: traits = encTraits; break;
                    case ETraitType.Personality: traits = persTraits; break;
                    case ETraitType.Concept: traits = conProTraits; break;
                    case ETraitType.None:
                    case ETraitType.Experience: traits = expTraits; break;

                }
                if (traits != null && j < traits.Count)
                {
                    traits[j].FutureState = Switchs[i].IsSleep ? ETraitState.Sleepy : ETraitState.Wake;
                }
            }

        }
 
        // Traits whose FutureState is None are left alone. The others are woken, with buff and
        // achievement steps, or put to sleep. An unchanged state does not re-run event effects,
        // but AwakeTrait's crazy steps still run.
        for (int n = 0; n < role.Traits.Count; n++)
        {
            switch (role.Traits[n].FutureState)
            {
                case ETraitState.Wake:
                    await role.Traits[n].AwakeTrait(false, true, true);
                    break;
                case ETraitState.Sleepy:
                    await role.Traits[n].SleepTrait();
                    break;
            }
        }
        IsAdjusting = false;
        //在更新中如果update Trait数据结构，那么就会触发需要再次更新，也可能执行挂起next tick的时候 外部调用了切换数据结构
        //于是这时候需要在这里检测
        if (IsNeedAdjust)
        {
            // Runs again for requests made during the pass, repeating until a pass completes with
            // no new request.
            await ActionSwitchState(role);
        }
    }
}
