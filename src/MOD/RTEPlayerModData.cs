/*
 * Sheet describing one player module event: localized name and description, start and end dates as
 * text, the entered works and the ids of the judging players.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class RTEPlayerModData : BaseSheetData
    {
        public const string FolderName = "Game/RTEPlayerModData/";

        [LabelText("活动Id")]
        public int Id;
        public override string GetFolderName()
        {
            return FolderName;
        }

        /// <summary>
        /// Returns a fixed name regardless of Id, so every instance maps to the same config within
        /// FolderName.
        /// </summary>
        public override string GetConfigName()
        {
            return "RTEPlayerModData";
        }

        [LabelText("活动名称")]
        public LocalizationRTEDataKeyKeyData Name = new LocalizationRTEDataKeyKeyData();

        [LabelText("介绍")]
        public LocalizationRTEDataKeyKeyData Des = new LocalizationRTEDataKeyKeyData();

        /// <summary>
        /// Kept as raw strings; no parsing happens here.
        /// </summary>
        [LabelText("活动开始时间")]
        public string StartDate = "yyyy.MM.dd";

        [LabelText("活动结束时间")]
        public string EndDate = "yyyy.MM.dd";

        [LabelText("作品数据")]
        public List<PlayerWorksData> PlayerDatas = new List<PlayerWorksData>();

        [LabelText("参与评选玩家ID")]
        public List<string> JudgesList = new List<string>();
    }
}
