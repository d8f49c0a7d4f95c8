/*
 * Interlude option that gives a role one trait. It first tries a random trait from RandomTrait
 * that the role does not yet have, and only when none is left picks any entry of FixedTrait. The
 * chosen id is stored on the interlude panel before the trait is added.
 */
using Game;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// AddRoleRandomTrait中特质ID列表获取
    /// 应对获得不同的随机特质/相同的固定特质
    /// 如果没有随机特质可用的情况下会尝试添加固定特质
    /// 随机特质池中存在多个特质的情况下 建议使用触发器 配合黑名单 防止特质重复添加
    /// </summary>
    [LabelText("添加随机特质到人物")]
    [HelpLink("https://docs.example/interlude#Bbgg7")]
    public class AddRoleRandomTrait : InterludeBaseOption
    {
        [LabelText("随机特质池")]
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        public List<int> RandomTrait = new List<int>();

        [LabelText("固定特质池")]
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        public List<int> FixedTrait = new List<int>();

        public override async Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            // The option only proceeds when called without an interlude control.
            if (interludeCtrl != null)
                return;
            var list = new List<int>();
            for (int i = 0; i < RandomTrait.Count; i++)
            {
                var id = RandomTrait[i];
                var data = TraitHelper.GetTraitData(roleData, id);
                // A null lookup means the role lacks the trait, so only unowned random traits
                // become candidates.
                if (data == null)
                {
                    // 如果未拥有随机特质
                    list.Add(id);
                }
            }

            // Example: pool a, b, c with b already owned leaves a, c; the int Range excludes its
            // upper bound, so the index is 0 or 1.
            if (list.Count > 0)
            {
                // 如果有可用随机特质 随机添加其中一个
                var idx = UnityEngine.Random.Range(0, list.Count);
                var addId = list[idx];
                PrefabSingleton<UIInterludePanel>.Instance.AddTraitId = addId;
                await TraitHelper.AddTrait(roleData, addId);
            }
            else if (FixedTrait.Count > 0)
            {
                // 否则从固定特质中随机添加一个
                int addIdx = Random.Range(0, FixedTrait.Count);
                // Fixed traits are picked without an ownership check, so a trait the role already
                // has can be chosen; with both pools empty nothing happens.
                int addId = FixedTrait[addIdx];
                PrefabSingleton<UIInterludePanel>.Instance.AddTraitId = addId;
                await TraitHelper.AddTrait(roleData, addId);
            }
        }
    }
}
