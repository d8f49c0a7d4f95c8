/*
 * Data-only check option reporting EBuffType.GetStorageItemCheck. It holds an item flag and id, an
 * extra attribute, a source-role flag and a character id, and does no checking itself.
 */
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 拿道具检查效果
    /// </summary>
    [ES3Serializable]
    public class Buff_GetStorageItemCheck : BuffOptionBase
    {
        public override EBuffType BuffType { get; } = EBuffType.GetStorageItemCheck;


        public bool IsItem;

        public int ItemId;

        public ERoleExtraAttribute ExtraAttr;

        /// <summary>
        /// 是否判定给道具的角色
        /// </summary>
        public bool CheckSourceRole;


        public int CharacterId;

    }
}
