/*
 * Configurable options run by mythical items. Each option derives from MythicalItemOption, which
 * supplies a lazily created key and an async Run that does nothing by default. The concrete
 * options add one random spell from a pool or a list of buffs to the current hero, using the
 * battle hero in battle and the scene hero otherwise.
 */
using Battlehub.RTHandles;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using System.Threading.Tasks;
using UnityEngine.UI;
using TMPro;
using Game;

namespace MOD.MythicalItemEven
{
    public class BaseMythicalItemCheck:MOD_ES3Data
    {
        public virtual bool IsReach()
        {
            // The base check is never reached; subclasses override IsReach to supply a condition.
            return false;
        }    
    }
    public class MythicalItemOption:MOD_ES3Data
    {
        [HideInInspector]
        public string _baseKey;
        [ShowInInspector]
        public string BaseKey { get => GetKey();  }
        public virtual string GetKey()
        {
            // The key is created from the object's hash code on first read and then kept in
            // _baseKey, so later reads return the same value.
            if (string.IsNullOrEmpty(_baseKey))
            {
                _baseKey = GetHashCode().ToString();
            }
            return _baseKey;
        }
        public virtual async Task Run()
        {
            return;
        }
    }

    [LabelText("添加法术")]
    public class AddMagicOption : MythicalItemOption
    {
        [LabelText("随机池")]
        public List<int> MagicPool = new List<int>();
        public async override Task Run()
        {
            if(MagicPool == null || MagicPool.Count == 0)
            {
                return;
            }

            // A new random generator seeded from a fresh GUID picks an index from 0 to Count - 1
            // in the pool.
            var id = (new System.Random(Guid.NewGuid().GetHashCode())).Next(0, MagicPool.Count);

            // The spell is granted with this option's hash code as the source key, which
            // AddMagicSkill records on the skill.
            await (BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData).Role.AddMagicSkill(MagicPool[id], GetHashCode().ToString());

        }
    }

    [LabelText("添加buff")]
    public class AddBuff_MythicalItemOption : MythicalItemOption
    {
        [LabelText("id列表")]
        public List<int> BuffList = new List<int>();
        public async override Task Run()
        {
            if (BuffList == null || BuffList.Count == 0)
            {
                return;
            }

            // Each buff is added with the hero as both target and source, in list order.
            var role = BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData;
            for (int i = 0; i < BuffList.Count; i++)
            {
                await BuffHelper.AddBuff(role.Role, role.Role, BuffList[i]);
            }
        }
    }
    [LabelText("添加额外携带物品")]
    public class AddExtraOption : MythicalItemOption
    {
        public List<int> ItemList = new List<int>();

        public async override Task Run()
        {
            new List<int>().AddRange(ItemList);
        }
    }
}
