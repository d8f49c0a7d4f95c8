/*
 * Config sheet for one tutorial, named by its Id and linked to a room by RoomKey, with a localized
 * title, a summary and a table of contents.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace MOD
{
    public class TutorialData : BaseSheetData
    {
        public const string FolderName = "Game/Tutorial";
        public int Id;
        [LabelText("关联房间Key")]
        public string RoomKey;
        [LabelText("标题")]
        public LocalizationTutorialKeyData Title = new LocalizationTutorialKeyData();
        [LabelText("简介")]
        public LocalizationTutorialKeyData Des = new LocalizationTutorialKeyData();
        /// <summary>
        /// One localized key per contents entry.
        /// </summary>
        [LabelText("目录")]
        public List<LocalizationTutorialKeyData> Points = new List<LocalizationTutorialKeyData>();

        public override string GetConfigName()
        {
            return this.Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }
}
