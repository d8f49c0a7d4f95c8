/*
 * Random battle event sheet data, stored under FolderName and named by its Id. It holds a
 * localized name and description, a list of condition checks and a list of effect options.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class BattleRandomEventData : BaseSheetData
    {
        public const string FolderName = "Game/BattleRandomEvent";
        
        [LabelText("Id")]
        public int Id;
        
        /// <summary>
        /// Flag marking the event as usable once per battle; this class only stores it.
        /// </summary>
        [LabelText("仅可使用一次")]
        public bool DisposableInBattle;
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }

        [LabelText("事件名")]
        public LocalizationBattleRandomEventKeyData Name = new LocalizationBattleRandomEventKeyData();
        [LabelText("事件描述")]
        public LocalizationBattleRandomEventKeyData Desc = new LocalizationBattleRandomEventKeyData();
        [LabelText("生效条件")]
        public List<BattleRandomEventBaseCheck> CheckList = new List<BattleRandomEventBaseCheck>();
        [LabelText("事件效果")]
        public List<BattleRandomEventBaseOption> EventEffects = new List<BattleRandomEventBaseOption>();
    }
}
