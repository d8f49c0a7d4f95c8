/*
 * Battle room entity that opens with music and camera settings and places battle roles at the
 * room's node positions. OpenRoom picks the override or configured music, sets camera size and
 * follow offset, adds the Light and RoleBuff layers to the culling mask, and can turn on camera
 * noise. The list overload of SetRole computes each slot from the list's count and index and picks
 * a starting animation from NPC unit data; the single-role overload takes slot and count from the
 * caller and picks between battle_idle and plain idle.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cinemachine;
using DG.Tweening;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 战斗房间实体
    /// </summary>
    public class MOD_Entity_BattleRoom : MOD_Entity_BaseRoom
    {
        /// <summary>
        /// 获取操控中角色
        /// </summary>
        public RoleModel ControlRole
        {
            // Read from BattleHelper on every access, never cached.
            get { return BattleHelper.FightHero; }
        }
        
        
        /// <summary>
        /// 战斗房间配置
        /// </summary>
        public BattleRoomConfig RoomConfig
        {
            // Null when Config is not a BattleRoomConfig.
            get { return Config as BattleRoomConfig; }
        }

        public override async Task Install(BaseRoomConfig config)
        {
            await base.Install(config);
            
        }

        public override void FreshNode()
        {
            base.FreshNode();
        }

        protected override void FreshData()
        {
            base.FreshData();
        }

        public override async Task OpenRoom(AudioTrigger overrideAudio = null)
        {
            // An override track wins; with none, the configured audio plays if present, else the
            // music is left unchanged.
            if (overrideAudio == null)
            {
                if (Config.Auido != null)
                {
                    Config.Auido.PlayBgm();
                }
            }
            else
            {
                overrideAudio.PlayBgm();
            }

            SetRoomCameraSize(RoomConfig.CameraSize);
            // A zero offset means the offset is left alone; only x and y of the follow offset
            // change, z stays.
            if (CameraData != null && RoomConfig.CameraOffset != Vector2.zero)
            {
                var Transposer = CameraData.LookControlRole.GetCinemachineComponent<CinemachineTransposer>();
                Transposer.m_FollowOffset.x = RoomConfig.CameraOffset.x;
                Transposer.m_FollowOffset.y = RoomConfig.CameraOffset.y;
            }

            // OR-ing adds the two layers while keeping every layer already in the mask.
            Cam.cullingMask = Cam.cullingMask | (1 << LayerMask.NameToLayer("Light")) |
                              (1 << LayerMask.NameToLayer("RoleBuff"));
            if (RoomConfig.IsNoise && CameraData != null)
            {
                CameraData.SetNoise(ConfigureFactory.Instance.HandleNoiseSetting);
                CameraData.ChangeParam(0.3f, 0.5f);
            }
        }


        /// <summary>
        /// 设置角色
        /// </summary>
        /// <param name="roleList"></param>
        /// <param name="isAlly"></param>
        public async Task SetRole(List<BattleRole> roleList, bool isAlly)
        {
            // Slots come from the full list count and index, nulls included, so a null at index 1
            // of three roles leaves slot 1 empty and the others still take slots 0 and 2.
            for (int i = 0; i < roleList.Count; i++)
            {
                var role = roleList[i];
                if (role == null)
                {
                    continue;
                }

                if (role.Model == null)
                {
                    // Roles without a model are logged and skipped; this reads role.Data.Name for
                    // the message.
                    Debug.LogError("角色模型不存在:" + role.Data.Name);
                    continue;
                }

                // Awaited one role at a time, so roles enter the room in list order.
                await role.Model.MapModel.EnterBattleRoom(BattleHelper.FightContent.Room,
                    NodeData.GetPosTransform(roleList.Count, i, isAlly));
                // A hidden model is shown again before its animation is set.
                if (!role.Model.gameObject.activeSelf)
                {
                    role.Model.gameObject.SetActive(true);
                }

                // Stays empty unless the NPC unit data supplies a usable initial animation; empty
                // means plain idle below.
                string defaultBattleAnim = "";
                if (role.Model.MapModel.Npc != null && role.Model.MapModel.Npc.GetNpcUnitData() != null)
                {
                    var unitData = role.Model.MapModel.Npc.GetNpcUnitData();

                    // All three must hold: an initial animation exists, its name is non-empty, and
                    // it is flagged for use in battle.
                    if (unitData.InitAnim != null && !string.IsNullOrEmpty(unitData.InitAnim.SpriteAnimName) &&
                        unitData.InitAnim.UseDefaultAnimInBattle)
                    {
                        defaultBattleAnim = unitData.InitAnim.SpriteAnimName;
                    }
                }

                // A dead role plays the death animation whatever initial animation was found.
                if (role.IsDeath)
                {
                    role.Model.PlaySpriteAnim("death", 1);
                }
                else
                {
                    if (string.IsNullOrEmpty(defaultBattleAnim))
                    {
                        role.Model.PlayIdle(true);
                    }
                    else
                    {
                        role.Model.PlaySpriteAnim(defaultBattleAnim, 1);
                    }
                }
            }
        }

        /// <summary>
        /// 设置角色
        /// </summary>
        /// <param name="role"></param>
        /// <param name="isAlly"></param>
        /// <param name="pos"></param>
        /// <param name="totalRoleCount"></param>
        public async Task SetRole(BattleRole role, bool isAlly, int pos,
            int totalRoleCount)
        {
            if (role == null)
            {
                return;
            }

            // Same null and missing-model handling as the list overload, but slot and total come
            // from the caller.
            if (role.Model == null)
            {
                Debug.LogError("角色模型不存在:" + role.Data.Name);
                return;
            }

            await role.Model.MapModel.EnterBattleRoom(BattleHelper.FightContent.Room,
                NodeData.GetPosTransform(totalRoleCount, pos, isAlly));


            // Unlike the list overload, this one neither reactivates the model nor reads NPC unit
            // data.
            if (role.IsDeath)
            {
                role.Model.PlaySpriteAnim("death", 1);
            }
            else
            {
                // Without a battle_idle clip, idle plays with false; with one, battle_idle becomes
                // the default name and idle plays with true.
                if (!role.Model.SpriteAnim.CheckExitAnim("battle_idle"))
                {
                    role.Model.PlayIdle(false);
                }
                else
                {
                    role.Model.SpriteAnim.DefaultName = "battle_idle";
                    role.Model.PlayIdle(true);
                }
            }
        }
    }
}
