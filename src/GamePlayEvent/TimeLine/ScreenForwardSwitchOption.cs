/*
 * Timeline option that switches the URP renderer of the current room's camera to Index. Unless
 * Duration is -1, it then waits Duration seconds and switches to RestId, or to renderer 0 when
 * SetRestIndex is off.
 */
using System;
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace GamePlayEvent.TimeLine
{
    [HelpLink("https://docs.example/option-guide#TWYHG")]
    [LabelText("显示摄像机后处理特效")]
    public class ScreenForwardSwitchOption : BaseOption
    {
        [LabelText("使用的效果ID")]
        public int Index;

        [LabelText("持续时间(-1为持续)")]
        public float Duration;

        [LabelText("不阻塞线程")]
        public bool IsNoWaitProcess;

        [LabelText("结束后效果切换")]
        public bool SetRestIndex;

        [ShowIf("@SetRestIndex == true")]
        [LabelText("新的效果ID")]
        public int RestId;

        #region ActionZone

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // With IsNoWaitProcess the switch is started without awaiting, so the timeline moves
            // on during the Duration wait.
            if (IsNoWaitProcess)
            {
                OnRun(element);
            }
            else
            {
                await OnRun(element);
            }
        }

        private async Task OnRun(MOD_Entity_BaseUnit element)
        {
            // The camera is looked up on each run, so the switch applies to whichever room is
            // active at that moment.
            var data = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Cam
                .GetComponent<UniversalAdditionalCameraData>();
            
            data.SetRenderer(Index);

            if (SetRestIndex)
            {
                // Duration -1 leaves Index in place; any other value, including 0, waits first.
                // Example: Index 2, Duration 1.5 and RestId 4 show renderer 2 for 1.5 seconds,
                // then renderer 4.
                if (Duration != -1)
                {
                    await new WaitForSeconds(Duration);
                    data.SetRenderer(RestId);
                }
            }
            else
            {
                // Without SetRestIndex the camera returns to renderer index 0, the first entry in
                // the pipeline's renderer list.
                if (Duration != -1)
                {
                    await new WaitForSeconds(Duration);
                    data.SetRenderer(0);
                }
            }
        }

        #endregion
    }
}
