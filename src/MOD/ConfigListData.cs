/*
 * Splits All into pages so the inspector can edit one page at a time. EditorNodes holds the
 * visible page, and PreviousNodes and NextNodes hold the items before and after it. Of these lists
 * only All is serialized. A view must be built by OnShowEditorList or OnShowSelectList before
 * Save, which stitches the three lists back into All.
 */
using ES3Types;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class ConfigListData<T> : MOD_ES3Data where T : class
    {
        [LabelText("配置列表")]
        [PropertyOrder(3)]
        [ES3NonSerializable]
        public List<T> EditorNodes = new();
        
        private int _paperIndex;
        [ES3NonSerializable]
        private bool _viewBuilt;
        [LabelText("当前页签")]
        [ShowInInspector]
        [PropertyOrder(2)]
        [OnValueChanged("OnShowEditorList")]
        [ES3NonSerializable]
        public int PaperIndex
        {
            get
            {
                // The highest page is floor(count / page size). For example, 25 items at 10 per
                // page give pages 0 to 2, and 2 holds items 20 to 24.
                var max = Mathf.FloorToInt((float)All.Count / PaperShowCount);
                return Mathf.Clamp(_paperIndex, 0, max);
            }
            set
            {
                var max = Mathf.FloorToInt((float)All.Count / PaperShowCount);
                _paperIndex = Mathf.Clamp(value, 0, max);
            }
        }

        [LabelText("显示数量")]
        [OnValueChanged("OnShowEditorList")]
        [PropertyOrder(1)]
        [ES3NonSerializable]
        public uint PaperShowCount = 10;

        [HideInInspector]
        public List<T> All = new();
        
        [HideInInspector]
        [ES3NonSerializable]
        public List<T> PreviousNodes = new();
        
        [HideInInspector]
        [ES3NonSerializable]
        public List<T> NextNodes = new();

        public void OnShowEditorList()
        {
            // current is the first index of the page. Page 2 at 10 per page gives 20, so items 0
            // to 19 go before, 20 to 29 are shown, and 30 onward come after.
            var current = PaperIndex * (int)PaperShowCount;
            _viewBuilt = true;
            PreviousNodes = All.Take(current).ToList();
            EditorNodes = All.Skip(current).Take((int)PaperShowCount).ToList();
            NextNodes = All.Skip(current + (int)PaperShowCount).ToList();
        }

        public void Save()
        {
            // Nothing is written back until a view has been built, so an unbuilt view never clears All.
            if (_viewBuilt)
            {
                All.Clear();
                All.AddRange(PreviousNodes);
                All.AddRange(EditorNodes);
                All.AddRange(NextNodes);
            }
        }

        /// <summary>
        /// Shows a chosen subset instead of a page. After Save the chosen items follow all the
        /// others. For example, All [a,b,c,d] with inList [b,d] becomes [a,c,b,d].
        /// </summary>
        public void OnShowSelectList(List<T> inList)
        {
            _viewBuilt = true;
            PreviousNodes = All.Where(o => !inList.Contains(o)).ToList();
            // The caller's list itself becomes EditorNodes, so later edits through either
            // reference reach the same list.
            EditorNodes = inList;
            NextNodes = new List<T>();
        }
    }
}
