/*
 * Unlocks partners in the hall world and, outside the hall, shows a hint listing the names that
 * were newly unlocked. The single-ID option builds a one-element UnlockPartnerOption and calls its
 * Run directly, so no second plot key or trigger node is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("解锁伙伴")]
    public class UnlockLibraryPartnerOption : BaseOption
    {
        [LabelText("伙伴ID")]
        [ValueDropdown("@MODHelper.EditorPartnerList")]
        public int Id;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var opt = new UnlockPartnerOption();
            opt.Ids = new List<int>();
            opt.Ids.Add(Id);
            await opt.Run(element);
        }
    }

    [LabelText("解锁伙伴-带提示")]
    public class UnlockPartnerOption : BaseOption
    {
        [LabelText("伙伴ID")]
        [ValueDropdown("@MODHelper.EditorPartnerList")]
        public List<int> Ids = new List<int>();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            string unlockTxt = "";
            // IDs with no partner config, or for which CheckPartnerExit returns true, are skipped
            // and left out of the hint.
            for (int i = 0; i < Ids.Count; i++)
            {
                var config = Singleton<ResManager>.Instance.PartnerFactory.Find(Ids[i]);
                if (config != null && !Singleton<HallWorld>.Instance.CheckPartnerExit(Ids[i]))
                {
                    Singleton<HallWorld>.Instance.UnlockPartner(Ids[i]);
                    if (!string.IsNullOrEmpty(unlockTxt))
                    {
                        unlockTxt += ",";
                    }
                    // Names are joined with commas: unlocking IDs whose names are A and B gives
                    // "A,B".
                    unlockTxt += config.CharacterName.GetValue();
                }
            }

            // No popup appears in the hall or when nothing was unlocked; otherwise the localized
            // template is formatted with the name list as its first argument.
            if (!BattleHelper.IsInHall && !string.IsNullOrEmpty(unlockTxt))
            {
                var msg = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("伙伴解锁提示"), unlockTxt);
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(msg, true);
            }

        }
    }
}
