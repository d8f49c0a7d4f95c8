/*
 * Record of one player-made module entered in an event: its cover, name, type, mod and player
 * keys, award name and award category.
 */
using System;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace MOD
{
    public class PlayerWorksData : MOD_ES3Data
    {
        /// <summary>
        /// The Texture itself is not saved and is shown only while the editor is not playing;
        /// IconPath is the serialized field.
        /// </summary>
        [ES3NonSerializable]
        [LabelText("模组封面配置")]
        [ShowIf("@UnityEngine.Application.isPlaying == false")]
        public Texture Icon;
        public string IconPath;

        [LabelText("模组名称")]
        public string Name;

        [LabelText("模组类型")]
        public EModuleType ModuleType;

        [LabelText("Mod编号")]
        public string ModKey;

        [LabelText("玩家名字")]
        public string PlayerKey;

        [LabelText("获奖名称")]
        public LocalizationRTEDataKeyKeyData AwardName = new LocalizationRTEDataKeyKeyData();

        [LabelText("获奖类别")]
        public ModuleAwardsType Type;

        /// <summary>
        /// Shown in the inspector only when Type is BestWork.
        /// </summary>
        [LabelText("是否为最佳")]
        [ShowIf("@Type == ModuleAwardsType.BestWork")]
        public bool IsBest;

        public void FreshIcon(){}

        public void FreshPath(){}

        /// <summary>
        /// None (0) is the default for a work with no award.
        /// </summary>
        public enum ModuleAwardsType
        {
            None = 0,
            [LabelText("最佳作品")]
            BestWork,
            [LabelText("最受欢迎")]
            MostPopular,
            [LabelText("优秀作品")]
            OutstandingWork,
            [LabelText("其他参与作品")]
            Other,
        }
    }
}
