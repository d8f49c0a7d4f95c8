/*
 * Config sheet for one mythical item, stored under FolderName with its Index as the config name,
 * holding localized texts, icons and the event data that fires its effects.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class MythicalItemData : BaseSheetData
    {
        public const string FolderName = "Game/MythicalItem";
        [LabelText("配置索引")]
        public int Index;
        [LabelText("关联物品Id")]
        public int ItemId;

        [LabelText("名称")]
        public LocalizationMythicalItemKeyData Localization_Name = new LocalizationMythicalItemKeyData();
        [LabelText("关联物品介绍")]
        public LocalizationMythicalItemKeyData Localization_Des = new LocalizationMythicalItemKeyData();
        [LabelText("效果说明")]
        public LocalizationMythicalItemKeyData Localization_Effct = new LocalizationMythicalItemKeyData();
        /// <summary>
        /// Falls back step by step: this item's own description when present, else the linked
        /// item's ItemDes found by ItemId, else a new empty key. Because Localization_Des is
        /// created on construction, the lookup only runs if that field has been set to null; for
        /// example, with it null and ItemId 0 the result is a new empty LocalizationKeyData.
        /// </summary>
        public LocalizationKeyData DesKeyData
        {
            get
            {
                if (this.Localization_Des != null)
                {
                    return this.Localization_Des;
                }
                if (this.ItemId != 0)
                {
                    var item_Data = Singleton<ResManager>.Instance.ItemFactory.Find(this.ItemId);
                    if (item_Data != null && item_Data.ItemDes != null)
                    {
                        return item_Data.ItemDes;
                    }
                }
                return new LocalizationKeyData();
            }
        }
        [LabelText("默认解锁")]
        public bool DefaultUnLock;
        public TextureResourceReference IconReference = new TextureResourceReference() { ReferenceType = ETextureReferenceType.Mythological };
        public TextureResourceReference ProjectionIconReference = new TextureResourceReference() { ReferenceType = ETextureReferenceType.Mythological };
        [LabelText("触发列表")]
        public MythicalItemEvenData TriggerEven = new MythicalItemEvenData();
        public override string GetConfigName()
        {
            return this.Index.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
        /// <summary>
        /// Excluded from ES3 serialization, so its value is not saved with the sheet.
        /// </summary>
        [ES3NonSerializable]
        public bool IsMod;
    }
}
