/*
 * Enhancement definition with an Id and a sheet key that are read-only in the inspector, plus base
 * and advanced tiers, each made of a localized description key and a draggable option list. Both
 * lists start empty rather than null, so a new instance can be iterated at once, and a load
 * without those properties keeps them empty.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace MOD
{
    [Serializable]
    public class BattleEnhanceData
    {
        [LabelText("编号【只读】")]
        [ReadOnly]
        public int Id;
        
        [GUIColor(0.7f, 1f, 0.7f, 1f)]
        [LabelText("基础描述Key")]
        public LocalizationBattleEnhanceKeyData BaseDesc;

        [LabelText("基础效果")] 
        [ListDrawerSettings(DraggableItems = true, OnBeginListElementGUI = "DrawSequDataBeginGUI", OnEndListElementGUI = "DrawSequDataEndGUI", ShowPaging = false)]
        public List<BaseBattleEnhanceOption> BaseOpts = new();
        
        [GUIColor(0.7f, 1f, 1, 1f)]
        [LabelText("进阶描述Key")]
        public LocalizationBattleEnhanceKeyData AdvanceDesc;
        [LabelText("进阶效果")] 
        [ListDrawerSettings(DraggableItems = true, OnBeginListElementGUI = "DrawSequDataBeginGUI", OnEndListElementGUI = "DrawSequDataEndGUI", ShowPaging = false)]
        public List<BaseBattleEnhanceOption> AdvanceOpts = new();

        [LabelText("编辑器内表名【只读】")]
        [ReadOnly]
        public string EditorSheetKey;
        
    }
}
