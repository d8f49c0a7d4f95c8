/*
 * Timeline steps that drive room cameras: each class overrides Run, reads its inspector-set
 * fields, and acts on a room's Cinemachine virtual camera or on the map camera's brain. Rooms are
 * found through BattleHelper by room name, by the acting unit's room, or from the fight or world
 * context. Size steps tween the lens orthographic size and then wait for the tween to end. Follow
 * steps activate the target's room before asking its room entity to follow a transform. The shake
 * step either swaps the noise settings on battle camera data or adds and removes a Perlin noise
 * component.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using DG.Tweening;
using Pathfinding;
using Cinemachine;
using UnityEngine.Playables;
using Game;
using GamePlayEvent.TimeLine;
namespace GamePlayEvent.TimeLine
{
    /// <summary>
    /// 摄像机设置距离
    /// </summary>
    [LabelText("摄像机设置距离")]
    [HelpLink("https://help.example/timeline-options#LzYKz")]
    public class CameraSizeOption : BaseOption
    {
        /// <summary>
        /// The room name is looked up through BattleHelper.MapContent.GetRoom when Run executes,
        /// and the dropdown offers the editor's room list.
        /// </summary>
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        [LabelText("目标房间")]
        public string RoomName;
        /// <summary>
        /// The target orthographic size for the room's virtual camera lens, tweened from whatever
        /// size the lens has when Run starts.
        /// </summary>
        [LabelText("摄像机距离")]
        public float Size;

        /// <summary>
        /// Seconds the tween takes; Run also waits this long before it finishes.
        /// </summary>
        [LabelText("过渡时间")]
        public float Duartion;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var room = BattleHelper.MapContent.GetRoom(RoomName);
            // The getter and setter lambdas tween the live lens value, so each tween step writes
            // straight into the room's virtual camera; for example, with the lens at 8, Size 5 and
            // Duartion 2, the size falls from 8 to 5 over two seconds.
            DOTween.To(() => room.RoomEntity.VirtualCam.m_Lens.OrthographicSize, x => room.RoomEntity.VirtualCam.m_Lens.OrthographicSize = x, Size, Duartion);
            // Waiting the same duration keeps the timeline on this step until the tween ends, so
            // the next step does not start while the size is still changing.
            await new WaitForSeconds(Duartion);
        }
    }


    /// <summary>
    /// 摄像机恢复
    /// </summary>
    [LabelText("摄像机距离恢复")]
    [HelpLink("https://help.example/timeline-options#huPe7")]
    public class BackRoomCameraSizeOption : BaseOption
    {
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        [LabelText("目标房间")]
        public string RoomName;
        [LabelText("过渡时间")]
        public float Duartion;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var room = BattleHelper.MapContent.GetRoom(RoomName);
            // The restore target is the room's own camera size from GetRoomCameraSize, so this
            // step undoes a CameraSizeOption on the same room with the same tween and wait.
            var size = room.RoomEntity.GetRoomCameraSize();
            DOTween.To(() => room.RoomEntity.VirtualCam.m_Lens.OrthographicSize, x => room.RoomEntity.VirtualCam.m_Lens.OrthographicSize = x, size, Duartion);
            await new WaitForSeconds(Duartion);
        }
    }

    /// <summary>
    /// 摄像机抖动
    /// </summary>
    [LabelText("摄像机抖动效果")]
    [HelpLink("https://help.example/timeline-options#NdGX4")]
    public class CameraShakeOption : BaseOption
    {
        /// <summary>
        /// Chooses a noise profile and gain pair: Shake uses amplitude 1 and frequency 1, and
        /// Handle uses 0.3 and 0.5.
        /// </summary>
        public enum EType
        {
            [LabelText("抖动")]
            Shake,
            [LabelText("手持抖动")]
            Handle
        }
        /// <summary>
        /// Used only outside battle; when it is empty, the camera of the acting unit's room is
        /// shaken instead.
        /// </summary>
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        [LabelText("目标房间")]
        [ShowIf("@IsBattle==false")]
        public string TarRoomKey;
        /// <summary>
        /// Selects the battle path, which works on the current fight room's camera data and ignores
        /// TarRoomKey.
        /// </summary>
        [LabelText("战斗房间")]
        public bool IsBattle;
        /// <summary>
        /// False switches the effect off: the battle path clears the noise, and the other path
        /// removes the Perlin component.
        /// </summary>
        [LabelText("开启")]
        public bool IsActive = true;
        [LabelText("抖动类型")]
        public EType Type;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (IsBattle)
            {
                if (IsActive)
                {
                    // The fight room's entity is cast to MOD_Entity_BattleRoom to reach its
                    // CameraData.
                    var roomEntity = BattleHelper.FightContent.Room.RoomEntity as MOD_Entity_BattleRoom;
                    // Both cases set the profile from ConfigureFactory first and then the gains
                    // through ChangeParam; any other type leaves the camera data untouched.
                    switch (Type)
                    {
                        case EType.Shake:
                            roomEntity.CameraData.SetNoise(ConfigureFactory.Instance.ShakeNoiseSetting);
                            roomEntity.CameraData.ChangeParam(1f,1f);
                            break;
                        case EType.Handle:
                            roomEntity.CameraData.SetNoise(ConfigureFactory.Instance.HandleNoiseSetting);
                            roomEntity.CameraData.ChangeParam(0.3f, 0.5f);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    var roomEntity = BattleHelper.FightContent.Room.RoomEntity as MOD_Entity_BattleRoom;
                    // Passing null as the noise setting turns the battle shake off.
                    roomEntity.CameraData.SetNoise(null);
                }
            }
            else
            {
                CinemachineVirtualCamera cam = null;
                // An explicit room key takes precedence over the acting unit's room.
                if (!string.IsNullOrEmpty(TarRoomKey))
                {
                    cam = BattleHelper.MapContent.GetRoom(TarRoomKey).RoomEntity.VirtualCam;
                }
                else
                {
                    cam = element.Room.RoomEntity.VirtualCam;
                }
                if (IsActive)
                {
                    // Outside battle, shake is applied by adding a Perlin noise component to the
                    // virtual camera and then filling in its profile and gains according to Type.
                    CinemachineBasicMultiChannelPerlin noise = cam.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
                    switch (Type)
                    {
                        case EType.Shake:
                            noise.m_NoiseProfile = ConfigureFactory.Instance.ShakeNoiseSetting;
                            noise.m_AmplitudeGain = 1f;
                            noise.m_FrequencyGain = 1f;
                            break;
                        case EType.Handle:
                            noise.m_NoiseProfile = ConfigureFactory.Instance.HandleNoiseSetting;
                            noise.m_AmplitudeGain = 0.3f;
                            noise.m_FrequencyGain = 0.5f;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Turning the effect off removes the Perlin component from the chosen camera.
                    cam.DestroyCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
                }
            }
        }


    }

    /// <summary>
    /// 摄像机跟随节点
    /// </summary>
    [LabelText("摄像机移动到节点")]
    [HelpLink("https://help.example/timeline-options#oczdR")]
    public class CameraFollowToNodeOption : BaseOption
    {
        /// <summary>
        /// The node to follow when no performance status matches; an empty or unresolved target
        /// falls back to the acting unit.
        /// </summary>
        [LabelText("目标节点")]
        public TargetData Target_Node = new TargetData() { ShowType = TargetData.EShowType.Node };
        /// <summary>
        /// The key looked up in the active room's performance status list; a match takes precedence
        /// over Target_Node.
        /// </summary>
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.PerformaceStatusList")]
        [LabelText("表演状态索引")]
        public string StatusKey;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // If the current active room holds a status whose Key equals StatusKey, the camera
            // follows that status's transform and Run returns without using Target_Node.
            var statusRoom = BattleHelper.WorldContent.CurrentActiveRoom;
            if (statusRoom != null)
            {
                statusRoom = BattleHelper.WorldContent.CurrentActiveRoom;
                if (statusRoom != null)
                {
                    var status = statusRoom.PerformaceStatusList.Find(o => o.Key == StatusKey);
                    if (status != null)
                    {
                        await statusRoom.RoomEntity.SetFollowCamera(status.transform);
                        return;
                    }
                }
            }

            var node = element;
            if (Target_Node != null)
            {
                node = Target_Node.GetTarget(element);
            }
            if (node == null)
            {
                node = element;
            }

            if (node != null)
            {
                // The target's room is activated before its room entity is asked to follow.
                BattleHelper.ActiveTargetRoom(node);
                // Units with a role are followed at the role model's centre transform, and other
                // units at their own transform.
                if (node.Role != null)
                    await node.Room.RoomEntity.SetFollowCamera(node.Role.Model.Trans_Center);
                else
                    await node.Room.RoomEntity.SetFollowCamera(node.transform);
            }
        }
    }

    /// <summary>
    /// 摄像机跟随npc
    /// </summary>
    [LabelText("摄像机移动到角色")]
    [HelpLink("https://help.example/timeline-options#nOorW")]
    public class CameraFollowToNpcOption : BaseOption
    {

        /// <summary>
        /// The role to follow; when it resolves to nothing, Run does nothing.
        /// </summary>
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };
        [LabelText("看向角色头部")]
        public bool IsShowHead;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role targetRole = null;
            if (Target_Role != null)
            {
                targetRole = Target_Role.GetTargetRole(element);
            }
            if (targetRole != null)
            {
                BattleHelper.ActiveTargetRoom(targetRole);
                // IsShowHead picks the model's head transform instead of its centre.
                if (IsShowHead)
                {
                    await targetRole.Room.RoomEntity.SetFollowCamera(targetRole.Model.Trans_Head);
                }
                else
                {
                    await targetRole.Room.RoomEntity.SetFollowCamera(targetRole.Model.Trans_Center);
                }
            }
        }
    }
    /// <summary>
    /// 摄像机跟随主人公
    /// </summary>
    [LabelText("摄像机移动到主人公")]
    [HelpLink("https://help.example/timeline-options#PUcwn")]
    public class BackCameraToHeroOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // ActiveTargetRoom runs first, and the follow call then goes through whatever room
            // CurrentActiveRoom holds afterwards, aiming at the hero model's centre.
            BattleHelper.ActiveTargetRoom(BattleHelper.WorldContent.HeroModel);
            await BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.SetFollowCamera(BattleHelper.WorldContent.HeroModel.Model.Trans_Center);
        }
    }

    /// <summary>
    /// 摄像机过渡设置
    /// </summary>
    [LabelText("摄像机设置过渡时间")]
    [HelpLink("https://help.example/timeline-options#nh9Xp")]
    public class SetCameraBlendTimeOption : BaseOption
    {
        /// <summary>
        /// Seconds written into the default blend of the map camera's Cinemachine brain; the value
        /// stays set until another step changes it.
        /// </summary>
        [LabelText("过渡时间")]
        public float SwitchTime;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // If the map camera has no brain, the step finishes with no effect.
            var brain = BattleHelper.MapCam.GetComponent<CinemachineBrain>();
            if (brain != null)
            {
                brain.m_DefaultBlend.m_Time = SwitchTime;
            }
        }
    }
}
