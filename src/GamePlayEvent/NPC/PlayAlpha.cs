/*
 * Fades the combined sprite alpha of a target unit to a set value. Run resolves Target and adds an
 * FXGroupSpriteAlpha component to the unit if it lacks one. With a zero Duartion it sets Alpha at
 * once; otherwise it tweens the value with DOTween over Duartion seconds and waits that same time,
 * so the option finishes only after the fade.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using Newtonsoft.Json;
using Pathfinding;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;
using LitJson;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    //播放透明度变化
    [LabelText("播放透明度变化")]
    public class PlayAlpha:BaseOption
    {
        [LabelText("目标")]
        public TargetData Target = new TargetData();
        [LabelText("透明度")]
        public float Alpha = 1;
        [LabelText("过渡时间")]
        public float Duartion = 1;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var unit = Target.GetTarget(element);
            if (unit!=null)
            {
                var groupAlpha = unit.GetComponent<FXGroupSpriteAlpha>();
                if (groupAlpha==null)
                {
                    groupAlpha = unit.gameObject.AddComponent<FXGroupSpriteAlpha>();
                }

                if (Duartion==0)
                {
                    groupAlpha.Alpha = Alpha;
                }
                else
                {
                    // After the wait the final value is written directly and the tween killed, so
                    // the unit ends at exactly Alpha even if the tween fell short; for example,
                    // Alpha 0.5 over 1s ends at 0.5.
                    var tween = DOTween.To(() => groupAlpha.Alpha, x => groupAlpha.Alpha = x, Alpha, Duartion);
                    await new WaitForSeconds(Duartion);
                    groupAlpha.Alpha = Alpha;
                    tween.Kill();
                    tween = null;
                }
            }
        }
    }
}
