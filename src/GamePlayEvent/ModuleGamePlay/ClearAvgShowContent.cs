/*
 * Opens a fresh text page by passing this option to AvgPresenterHelper.ShowClearAvgPanel and
 * awaiting it; the hidden Title field travels on the instance that helper receives.
 */
using GamePlayEvent;
using GamePlayEvent.TimeLine;
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent.ModuleGamePlay
{
    /// <summary>
    /// 新建页面
    /// </summary>
    [LabelText("文字新建页面")]
    public class ClearAvgShowContent : BaseOption
    {
        [HideInInspector]
        [LabelText("标题")]
        public LocalizationKeyData Title = new LocalizationKeyData();
        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            await AvgPresenterHelper.ShowClearAvgPanel(this);
        }
    }
}
