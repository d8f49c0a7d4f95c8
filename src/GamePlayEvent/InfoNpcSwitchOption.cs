/*
 * Steps a shared OrderIndex counter by one on each run and wraps it within 0..Max. NumLoopOption
 * holds the counter, the bound and the direction in fields that are hidden from the inspector and
 * excluded from ES3 saving, so other code must assign them before Run.
 */
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent
{
    public class OrderIndex: MOD_ES3Data
    {
        [HideInInspector]
        public int Index;
    }
    /// <summary>
    /// 循环切换指令-自增排序
    /// </summary>
    [LabelText("循环切换-自增排序")]
    public class NumLoopOption : BaseOption
    {
        [ShowIf("@false")]
        [ES3NonSerializable]
        public OrderIndex OptionIndex;
        [ShowIf("@false")]
        [ES3NonSerializable]
        public int Max;
        [ShowIf("@false")]
        [ES3NonSerializable]
        public bool IsAdd;
      

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // When IsAdd is true the index moves down; otherwise it moves up.
            if (IsAdd)
            {
                OptionIndex.Index -= 1;
            }
            else
            {
                OptionIndex.Index += 1;
            }
            
            // With Max 3, an index of 3 stepped up becomes 4 and resets to 0. The early return
            // skips the lower check.
            if(OptionIndex.Index > Max)
            {
                OptionIndex.Index = 0;
                return;
            }
            // Stepping down from 0 gives -1, which wraps to Max.
            if(OptionIndex.Index < 0)
            {
                OptionIndex.Index = Max;
            }
   
        }

    }
}
