/*
 * Shows a localized message popup and waits for it to close. With confirm buttons enabled, the
 * button captions come from localization keys or fall back to fixed defaults. After the player
 * answers, the confirm or the cancel option list runs in order with the original buff, target and
 * arguments. Without buttons, a single message is shown. Removal is passed to both lists whatever
 * the player chose.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using static UIMsgConfirmPanel;

namespace MOD
{
    [LabelText("显示确认弹窗")]
    public class Buff_ShowConfirmPopup:BaseBuffOption
    {

        [LabelText("弹窗内容多语言")]
        public LocalizationBuffKeyData ContentLoc = new LocalizationBuffKeyData();

        [LabelText("显示确认取消按钮")]
        public bool ShowConfirmButtons;

        [ShowIf("@ShowConfirmButtons == true")]
        [LabelText("确认按钮多语言(不填则默认为确认)")]
        public LocalizationBuffKeyData ConfirmLoc = new LocalizationBuffKeyData();

        [ShowIf("@ShowConfirmButtons == true")]
        [LabelText("取消按钮多语言(不填则默认为取消)")]
        public LocalizationBuffKeyData CancelLoc = new LocalizationBuffKeyData();


        [ShowIf("@ShowConfirmButtons == true")]
        [LabelText("确定效果")]
        public List<BaseBuffOption> ConfirmOpts = new List<BaseBuffOption>();


        [ShowIf("@ShowConfirmButtons == true")]
        [LabelText("取消效果")]
        public List<BaseBuffOption> CancelOpts = new List<BaseBuffOption>();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (ShowConfirmButtons)
            {
                // An empty input text on the key keeps the default caption, so only filled keys
                // are looked up.
                string confirmStr = "确定";
                if(ConfirmLoc != null && !string.IsNullOrEmpty(ConfirmLoc.InputText))
                {
                    confirmStr = ConfirmLoc.GetValue();
                }

                string cancelStr = "取消";
                if (CancelLoc != null && !string.IsNullOrEmpty(CancelLoc.InputText))
                {
                    cancelStr = CancelLoc.GetValue();
                }

                // Awaiting the panel means the answer is read only after the popup has closed.
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(ContentLoc.GetValue(), confirmStr, cancelStr, 
                    null, null, true, true,true);

                // Only Yes and No have a branch; any other state runs neither list.
                var state = PrefabSingleton<UIMsgConfirmPanel>.Instance.State;
                switch (state)
                {
                    case EState.Yes:
                        if (ConfirmOpts.Count > 0)
                        {
                            for (int i = 0; i < ConfirmOpts.Count; ++i)
                            {
                                // The options are awaited one after another, so a later one sees
                                // the effects of earlier ones.
                                await ConfirmOpts[i].OnAction(buff,target,paramArgs);
                            }
                        }
                        break;
                    case EState.No:
                        if (CancelOpts.Count > 0)
                        {
                            for (int i = 0; i < CancelOpts.Count; ++i)
                            {
                                await CancelOpts[i].OnAction(buff, target, paramArgs);
                            }
                        }
                        break;
                }
            }
            else
            {
               // Plain message only; no effect lists run in this mode.
               await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show(ContentLoc.GetValue());
            }
         
            
        }

        /// <summary>
        /// Runs even when ShowConfirmButtons is off, and it skips null lists but not null entries.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (ConfirmOpts != null && ConfirmOpts.Count > 0)
            {
                for (int i = 0; i < ConfirmOpts.Count; ++i)
                {
                    await ConfirmOpts[i].OnRemove(buff, target);
                }
            }

            if (CancelOpts != null && CancelOpts.Count > 0)
            {
                for (int i = 0; i < CancelOpts.Count; ++i)
                {
                    await CancelOpts[i].OnRemove(buff, target);
                }
            }
        }
    }
}
