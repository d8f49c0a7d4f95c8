/*
 * Battle enhancement sheet data, stored under FolderName and named by its Id. It has a base tier
 * and an advanced tier, each pairing a localized description with a list of enhancement options.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace MOD
{
    public class BattleEnhanceData :  BaseSheetData
    {
        public const string FolderName = "Game/BattleEnhance";
        
        public int Id;
        
        [TabGroup("基础效果")]
        [LabelText("基础效果描述")]
        public LocalizationBattleEnhanceKeyData BaseDesc = new LocalizationBattleEnhanceKeyData();
        [TabGroup("基础效果")]
        [LabelText("基础效果配置")]
        public List<BaseBattleEnhanceOption> BaseOpts = new List<BaseBattleEnhanceOption>();

        /// <summary>
        /// The advanced tier is a separate description and option list; nothing in this class
        /// merges it with the base tier.
        /// </summary>
        [TabGroup("强化效果")]
        [LabelText("强化效果描述")]
        public LocalizationBattleEnhanceKeyData AdvanceDesc = new LocalizationBattleEnhanceKeyData();
        [TabGroup("强化效果")]
        [LabelText("强化效果配置")]
        public List<BaseBattleEnhanceOption> AdvanceOpts = new List<BaseBattleEnhanceOption>();

        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }
}
