/*
 * Item option that teaches the target one random magic skill it does not know yet. Run starts from
 * MagicPool, or from every id in the magic table when the pool is empty. It filters out skills the
 * target already has and those _CanAddMagic rejects, then adds one of the rest under the item's
 * SourceKey. When nothing is left, it shows a popup instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Game.SkillData;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 随机增加一个未学会的法术
    /// </summary>
    [LabelText("随机增加法术")]
    public class Item_RandomAddMagicOption : ItemBaseOption
    {
        /// <summary>
        /// Ids here that are not in the magic table are dropped by _CanAddMagic.
        /// </summary>
        [LabelText("法术池(不添加表示从所有法术中随机)")]
        public List<int> MagicPool = new List<int>();
        ///脚本入口函数
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target,
            MOD_Dynamic_Item sourceItem = null)
        {
            var pools = new List<int>();
            if (this.MagicPool != null && this.MagicPool.Count > 0)
            {
                pools.AddRange(this.MagicPool);
            }
            else
            {
                pools = Singleton<ResManager>.Instance.MagicSkillData.Select(o => o.Id).ToList();
            }

            // Known skills are matched by Id against target.Data.MagicSkills, and the remaining
            // ids must also pass _CanAddMagic.
            pools = pools.Where(o => target.Data.MagicSkills.Find((r) => { return r.Id == o; }) == null && this._CanAddMagic(o, target)).ToList();
            if (pools.Count > 0)
            {
              await target.AddMagicSkill(pools[BattleHelper.RandomRange(0,pools.Count)], item.SourceKey);
            }
            else
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("无可学习法术提示");
            }
        }

        /// <summary>
        /// Rejects ids missing from the table, hero-bound magic for non-heroes, and character-bound
        /// magic whose bound id differs from the target's ConfigId.
        /// </summary>
        private bool _CanAddMagic(int id, BattleRole target)
        {
            var magicData = Singleton<ResManager>.Instance.MagicSkillData.Find((o) => { return o.Id == id; });
            if (magicData == null)
            {
                return false;
            }

            if (magicData.BindingHero && !target.IsHero)
            {
                return false;
            }

            if (magicData.BindingCharacter && magicData.BindingCharacterId != target.Data.ConfigId)
            {
                return false;
            }

            return true;
        }


        public override string GetOptionLocalization()
        {
            // The description is fixed: it reads as adding one random magic whatever the pool
            // holds.
            return $"{Singleton<LocalizationHandler>.Instance.GetGlobalValue("增加")} 1 {Singleton<LocalizationHandler>.Instance.GetGlobalValue("随机法术")}";
        }
    }
}
