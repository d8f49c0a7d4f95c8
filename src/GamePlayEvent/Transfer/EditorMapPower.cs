/*
 * Changes the stored map action power in one of three ways chosen by flags: reset to the default,
 * set a new maximum and carry the current value along, or add a signed delta. Every branch writes
 * through BattleHelper's set-and-save calls, so the change is persisted at once. Afterwards, if
 * the map view panel exists and is open, its move-power display is refreshed. With no flag set,
 * only the display refresh runs.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using LitJson;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
namespace GamePlayEvent.Transfer
{
    [LabelText("修改地图行动力")]
    [HelpLink("https://docs.example/guide/options#IS1Hy")]
    public class EditorMapPower : BaseOption
    {
        /// <summary>
        /// The ShowIf expressions hide each flag while another is set, so the inspector lets only
        /// one mode be picked at a time; Run still checks them in order reset, target, delta.
        /// </summary>
        [LabelText("行动力重置")]
        [ShowIf("@!IsSetTarValue && !IsDeltaPower")]
        public bool IsResetPower = false;

        [LabelText("设置目标行动力")]
        [ShowIf("@!IsResetPower && !IsDeltaPower")]
        public bool IsSetTarValue = false;
        [LabelText("最大行动力"), ShowIf("@IsSetTarValue")]
        public int TarPower;

        [LabelText("行动力增减")]
        [ShowIf("@!IsResetPower && !IsSetTarValue")]
        public bool IsDeltaPower = false;
        [LabelText("修改数值"), ShowIf("@IsDeltaPower")]
        public int DeltaPower;



        /// <summary>
        /// movePower is assigned only in the target-value branch, so the reset and delta branches
        /// pass 0 to the display refresh.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            int movePower = 0;
            if (IsResetPower)
            {
                int target = BattleHelper.GetDefaultMapPower();
                BattleHelper.SetAndSaveMapPower(target);
            }
            else if (IsSetTarValue)
            {
                // Example: old max 5, TarPower 8, current 4 gives offset 3, so current becomes 7
                // and stays under 8; with TarPower 3 the offset is negative, current stays 4 and
                // is clamped down to 3.
                int curMax = BattleHelper.GetTarMapMaxPower();
                movePower = TarPower;
                BattleHelper.SetAndSaveMapMaxPower(movePower);
                int offsetPower = TarPower - curMax;

                int curPower = BattleHelper.GetTarMapPower();
                if (offsetPower > 0)
                {
                    curPower += offsetPower;
                }
                if (curPower > movePower)
                {
                    curPower = movePower;
                }
                BattleHelper.SetAndSaveMapPower(curPower);
            }
            else if (IsDeltaPower)
            {
                // Clamps the new value between 0 and the default map power, not the stored
                // maximum; example: current 4 with DeltaPower -6 gives -2, saved as 0.
                int power = BattleHelper.GetTarMapPower();
                power += DeltaPower;
                int maxPower = BattleHelper.GetDefaultMapPower();
                if (power < 0)
                {
                    power = 0;
                }
                else if(power > maxPower)
                {
                    power = maxPower;
                }
                BattleHelper.SetAndSaveMapPower(power);
            }

            // HasInstance is checked first so reading Instance does not act on a panel that does
            // not exist yet.
            if (PrefabSingleton<UIMapViewPanel>.HasInstance && PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIMapViewPanel>.Instance.UpdataMovePowerDisplay(movePower);
            }
        }
    }
}
