/*
 * Item script option that adds or removes magic skills on the target role when the item runs, and
 * builds a short localized description of the change. Run does nothing without a target. Removal
 * passes the configured id, or 0 when Magic is unset, together with the random flag to
 * RemoveMagicSkill. Addition either grants the configured id or draws RandomCount distinct ids
 * from the magic table entries whose get type is Collect. Every grant and removal is keyed by the
 * item's SourceKey, and GetOptionLocalization reads the same ResManager magic table to name the
 * configured skill.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 道具脚本选项 法术增加
    /// </summary>
    [LabelText("法术变化")]
    public class Item_AddMagicOption : ItemBaseOption
    {
        /// <summary>
        /// Hidden in the inspector when IsRandom is set, but Run still reads it for removal, where
        /// a null value becomes id 0.
        /// </summary>
        [LabelText("法术id")] [ShowIf("@!IsRandom")]
        public NameToId Magic;

        [LabelText("移除法术")]
        public bool IsRemove;

        [LabelText("随机")]
        public bool IsRandom;
        /// <summary>
        /// Only shown for random adds. The draw loop stops early once the pool is empty, so a count
        /// larger than the pool grants only as many skills as the pool holds.
        /// </summary>
        [LabelText("随机个数")]
        [ShowIf("@IsRandom&&!IsRemove")]
        public int RandomCount = 1;

        ///脚本入口函数
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target,
            MOD_Dynamic_Item sourceItem = null)
        {
            if (target != null)
            {
                //移除
                if (this.IsRemove)
                {
                    // Id 0 is what RemoveMagicSkill receives when no magic is configured, as in a
                    // random removal.
                    int magic = 0;
                    if (Magic != null)
                    {
                        magic = Magic.Id;
                    }

                    // IsRandom is forwarded so that RemoveMagicSkill decides how the skill to
                    // remove is picked.
                    await target.RemoveMagicSkill(magic, item.SourceKey, this.IsRandom);
                }
                else
                {
                    if (!IsRandom)
                    {
                        await target.AddMagicSkill(Magic.Id, item.SourceKey);
                    }
                    else
                    {
                        //随机
                        var addPool = new List<int>();
                        // The pool is filled only with ids whose MagicGetType is Collect, so magic
                        // with any other get type is never drawn.
                        List<MagicData> templist = Singleton<ResManager>.Instance.MagicSkillData;
                        for (int i = 0; i < templist.Count; i++)
                        {
                            MagicData data = templist[i];
                            if (data.MagicGetType == EMagicGetType.Collect)
                            {
                                addPool.Add(data.Id);
                            }
                        }

                        for (int i = 0; i < RandomCount; i++)
                        {
                            if (addPool.Count == 0)
                            {
                                return;
                            }

                            // The drawn index reads the pool directly, and removing the drawn id
                            // leaves later draws in this loop to pick from what is left. For
                            // example, with pool {4,7,9} and RandomCount 2, two different ids are
                            // granted.
                            int randomIndex = BattleHelper.RandomRange(0, addPool.Count);
                            int addId = addPool[randomIndex];
                            addPool.Remove(addId);
                            await target.AddMagicSkill(addId, item.SourceKey);
                        }
                    }
                }
            }
        }

        public override string GetOptionLocalization()
        {
            var desc = "";
            var descList = new List<string>();
            List<MagicData> templist = Singleton<ResManager>.Instance.MagicSkillData;
            if (this.Magic != null)
            {
                MagicData magicData = templist.Find((o) => { return o.Id == this.Magic.Id; });
                if (magicData != null)
                {
                    // Falls back to the numeric id as the name when the magic has no localized
                    // name text.
                    string magicName = magicData.Id.ToString();
                    if (magicData.Name != null && !string.IsNullOrEmpty(magicData.Name.InputText))
                    {
                        magicName = magicData.Name.GetValue();
                    }

                    // The verb is the global localization value for remove or add, depending on
                    // IsRemove, followed by the magic name.
                    string addDesc = $"{(IsRemove ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("移除") : Singleton<LocalizationHandler>.Instance.GetGlobalValue("增加"))} {magicName}";
                    descList.Add(addDesc);
                }
            }

            // Joins entries with commas. At most one entry is ever added here, so the result is
            // either empty or a single phrase.
            for (int i = 0; i < descList.Count; i++)
            {
                desc += descList[i];
                if (i < descList.Count - 1)
                {
                    desc += ",";
                }
            }

            return desc;
        }
    }
}
