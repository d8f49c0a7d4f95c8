/*
 * Battle random event definition edited in the inspector: a read-only Id, localized name and
 * description keys, a once-per-battle flag, a list of checks, a draggable list of effects and a
 * read-only sheet key. Both lists start empty, so a new or partly loaded event holds no checks or
 * effects rather than null.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 战斗随机事件数据格式 只会作用于战斗
    /// </summary>
    [Serializable]
    public class BattleRandomEventData
    {
        [LabelText("编号【只读】")]
        [ReadOnly]
        public virtual int Id { get; set; } = 0;
        
        [GUIColor(0.7f, 1f, 0.7f, 1f)]
        [LabelText("事件名称Key")]
        public LocalizationBattleRandomEventKeyData Name;
        [GUIColor(0.7f, 1f, 1, 1f)]
        [LabelText("事件描述Key")]
        public LocalizationBattleRandomEventKeyData Desc;
        
        [LabelText("战斗中只生效一次")]
        public virtual bool DisposableInBattle { get; set; } = false;

        /// <summary>
        /// Unlike EventEffects, this list sets no DraggableItems option and hides its label.
        /// </summary>
        [LabelText("检测条件")]
        [ListDrawerSettings(OnBeginListElementGUI = "DrawSequDataBeginGUI", OnEndListElementGUI = "DrawSequDataEndGUI", ShowPaging = false)]
        [HideLabel]
        public List<BattleRandomEventBaseCheck> CheckList = new();
        
        [LabelText("事件效果")]
        [ListDrawerSettings(DraggableItems = true, OnBeginListElementGUI = "DrawSequDataBeginGUI", OnEndListElementGUI = "DrawSequDataEndGUI", ShowPaging = false)]
        public List<BattleRandomEventBaseOption> EventEffects = new();
        
        [LabelText("编辑器内表名【只读】")]
        [ReadOnly]
        public string EditorSheetKey = null;
        
    }
}
