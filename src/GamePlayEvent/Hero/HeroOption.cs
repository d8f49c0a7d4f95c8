/*
 * Options that act on the map hero and other roles. They cover model switching, position and
 * facing, stopping or auto-moving the hero, adding or removing buffs (optionally across a whole
 * side), and map-transfer flags and the map view panel. Each Run reads its inspector fields and
 * mostly calls into the global BattleHelper state, such as MapHero, WorldContent and FightContent.
 * Options that resolve a target through TargetData return quietly when no target is found.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.Hero
{
    [LabelText("角色替换模型(过时)")]
    public class NpcSwitchModelOption : BaseOption
    {
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };
        [LabelText("绑定标识")]
        public string SwitchKey;
        /// <summary>
        /// Needs both an NPC target and a MOD_Extend_RoleBind component on it. Without either, it
        /// returns without switching.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Npc Target = null;
            if (Target_Role != null)
            {
                var entity = Target_Role.GetTarget(element);
                Target = entity != null ? entity.Npc : null;
            }
            if (Target == null)
                return;

            MOD_Extend_RoleBind bind = Target.GetComponent<MOD_Extend_RoleBind>();
            if (bind == null) return;
            await bind.SwitchModel(SwitchKey,Target);
            
        }
    }

    [LabelText("主人公刷新坐标(过时)")]
    public class FreshHeroPosOption : BaseOption
    {
        [LabelText("设置类型")]
        public ESet Set = ESet.PosAndDir;

        [LabelText("目标位置")]
        [ShowIf("@Set!=ESet.Dir")]
        public Vector3 Pos;
        [LabelText("为相对位置")]
        [ShowIf("@Set!=ESet.Dir")]
        public bool IsLoacl = false;

        [LabelText("方向")]
        [ShowIf("@Set!=ESet.Pos")]
        public ERoleDir Dir;

        public enum ESet
        {
            [LabelText("设置位置和朝向")]
            PosAndDir,
            [LabelText("设置位置")]
            Pos,
            [LabelText("设置朝向")]
            Dir
        }

        /// <summary>
        /// PosAndDir applies both steps. Pos skips the direction step, and Dir skips the position
        /// step.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (Set != ESet.Dir)
            {
                if (IsLoacl)
                {
                    BattleHelper.MapHero.transform.localPosition = Pos;
                }
                else
                {
                    BattleHelper.MapHero.transform.position = Pos;
                }
                // Whether the local or the world position was set, FreshPos receives the resulting
                // world position.
                BattleHelper.MapHero.FreshPos(BattleHelper.MapHero.transform.position);
            }

            if (Set != ESet.Pos)
            {
                BattleHelper.MapHero.FreshDir(Dir);
            }
        }
    }

    [LabelText("主人公停止移动")]
    public class StopHeroOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            BattleHelper.MapHero.EnterState(EMapRoleState.Idle,true);
        }
    }

    [LabelText("主人公移动")]
    [HelpLink("https://wiki.example/gameplay/options#xVhGQ")]
    public class ForceHeroMoveOption : BaseOption
    {
        [LabelText("移动到触发单位")]
        public bool IsMoveTriggerElement;

        [LabelText("为相对目标位置")]
        [ShowIf("@!IsMoveTriggerElement")]
        public bool IsLocal;

        [LabelText("目标位置")]
        [ShowIf("@!IsMoveTriggerElement")]
        public Vector3 Pos;

        [LabelText("移动触发权限")]
        public ETriggerAuthority TriggerAuth;

        /// <summary>
        /// With IsLocal, Pos is an offset from the triggering element. Example: element at (2,0,1)
        /// and Pos (1,0,0) gives (3,0,1).
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            Vector3 pos = Vector3.zero;
            if (IsMoveTriggerElement)
            {
                pos = element.transform.position;
            }
            else
            {
                pos = IsLocal ? element.transform.position+Pos : Pos;
            }
            // State is set to AutoMove for the duration of the move.
            BattleHelper.WorldContent.HeroModel.CurrentPlayerState = EPlayerState.AutoMove;
            await BattleHelper.WorldContent.HeroModel.AutoMoveToPos(pos,TriggerAuth);
            // The state resets to None only if it is still AutoMove, so a state set elsewhere
            // during the move is kept.
            if (BattleHelper.WorldContent.HeroModel.CurrentPlayerState == EPlayerState.AutoMove)
            {
                BattleHelper.WorldContent.HeroModel.CurrentPlayerState = EPlayerState.None;
            }
        }
    }

    [LabelText("角色刷新坐标")]
    [HelpLink("https://wiki.example/gameplay/options#sfEgA")]
    public class FreshNpcPosOption : BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("设置类型")]
        public ESet Set = ESet.PosAndDir;

        [LabelText("目标位置")]
        [ShowIf("@Set!=ESet.Dir")]
        public Vector3 Pos;

        [LabelText("方向")]
        [ShowIf("@Set!=ESet.Pos")]
        public ERoleDir Dir;

        public enum ESet
        {
            [LabelText("设置位置和朝向")]
            PosAndDir,
            [LabelText("设置位置")]
            Pos,
            [LabelText("设置朝向")]
            Dir
        }

        /// <summary>
        /// Takes the target's NPC, or the hero when the entity is not an NPC. Position is written
        /// straight to the transform in world space.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role Target = null;
            if (Target_Role != null)
            {
                var entity = Target_Role.GetTarget(element);
                Target = entity != null ? entity.Npc : null;
                if (Target == null && entity != null)
                {
                    Target = entity.Hero;
                }
            }
            if (Target == null)
                return;
            if (Set != ESet.Dir)
            {
                Target.transform.position = Pos;
            }

            if (Set != ESet.Pos)
            {
                Target.FreshDir(Dir);
            }
        }
    }

    [LabelText("角色Buff修改")]
    [HelpLink("https://wiki.example/gameplay/options#Zugdv")]
    public class HeroAddBuff: BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };
        [LabelText("应用到所有队友")]
        public bool IncludeTeammates;
        [LabelText("Buff配置")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;
        [LabelText("Buff配置列表")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public List<int> Buffs=new List<int>();
        [LabelText("是否移除")]
        public bool IsRemove;
        /// <summary>
        /// A non-empty Buffs list takes precedence over BuffId. When both are empty or 0, no buff
        /// is touched, though the teammate pass still runs. Each added buff uses the receiving role
        /// as both source and target.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role tar = null;
            if (Target_Role != null)
            {
                var target = Target_Role.GetTarget(element);
                tar = target!=null? target.Role:null;
            }
            if (tar == null)
                return;
            if(tar!=null&&tar.GetRoleData()!=null&&tar.GetRoleData().Role!=null)
            {
                if (Buffs != null && Buffs.Count > 0)
                {
                    for (int i = 0; i < Buffs.Count; i++)
                    {
                        if (IsRemove)
                        {
                            await BuffHelper.RemoveBuff(tar.GetRoleData().Role, Buffs[i]);
                        }
                        else
                        {
                            await BuffHelper.AddBuff(tar.GetRoleData().Role, tar.GetRoleData().Role, Buffs[i]);
                        }
                    }
                }
                else if(BuffId!=0)
                {
                    if (IsRemove)
                    {
                        await BuffHelper.RemoveBuff(tar.GetRoleData().Role, BuffId);
                    }
                    else
                    {
                        await BuffHelper.AddBuff(tar.GetRoleData().Role, tar.GetRoleData().Role, BuffId);
                    }
                }

                // Allies draw teammates from the battle's ally list during battle, or from the
                // hero team outside it. Non-allies get the current wave's enemies only during
                // battle, so outside battle their list stays empty. The target itself is removed
                // from the list so it is not changed twice.
                if (IncludeTeammates)
                {
                    List<BattleRole> teammates = new List<BattleRole>();
                    var role = tar.GetRoleData().Role;
                    if (role.IsAlly)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            teammates.AddRange(BattleHelper.FightContent.Allies);
                        }
                        else
                        {
                            teammates.AddRange(BattleHelper.GetHeroTeamRoleList());
                        }

                        if (teammates.Contains(role))
                        {
                            teammates.Remove(role);
                        }
                    }
                    else
                    {
                        if (BattleHelper.IsInBattle)
                            teammates.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        if (teammates.Contains(role))
                        {
                            teammates.Remove(role);
                        }
                    }

                    for (int i = 0; i < teammates.Count; i++)
                    {
                        var teammate = teammates[i];
                        if (Buffs != null && Buffs.Count > 0)
                        {
                            for (int j = 0; j < Buffs.Count; j++)
                            {
                                if (IsRemove)
                                {
                                    await BuffHelper.RemoveBuff(teammate, Buffs[j]);
                                }
                                else
                                {
                                    await BuffHelper.AddBuff(teammate, teammate, Buffs[j]);
                                }
                            }
                        }
                        else if (BuffId != 0)
                        {
                            if (IsRemove)
                            {
                                await BuffHelper.RemoveBuff(teammate, BuffId);
                            }
                            else
                            {
                                await BuffHelper.AddBuff(teammate, teammate, BuffId);
                            }
                        }
                    }
                }
            }
        }
    }

    [LabelText("开关地图传送")]
    public class ActiveTransferMapOption : BaseOption
    {
        [LabelText("开启")]
        public bool Active;
        /// <summary>
        /// Writes the flag into the map hero's record. Nothing happens without a map hero.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.MapHero != null)
            {
                BattleHelper.MapHero.CurrentRecordData.IsActiveTransferMap = Active;
            }
        }
    }
    [LabelText("设置当前房间地图状态")]
    public class SetTransferMapEntranceOption : BaseOption
    {
        [LabelText("开启")]
        public bool Active;
        [LabelText("房间标识")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;

        /// <summary>
        /// An empty RoomKey targets the currently active room. A key that matches no room leaves
        /// every record unchanged.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.MapHero != null)
            {
                   MOD.BattleRoom room;
             if (!string.IsNullOrEmpty(RoomKey))
                {
                    room = BattleHelper.WorldContent.Rooms.Find(o => o.Data.DataKey == RoomKey);
                }
                else
                {
                    room = BattleHelper.WorldContent.CurrentActiveRoom;
                }
                if (room!=null)
                {
                    room.Record.ActiveMapTransferRecord = Active?MOD.ERecord.Active:MOD.ERecord.UnActive;
                }
            }
        }
    }

    [LabelText("开启自由移动地图界面")]
    public class OpenTransferMapPanelOption : BaseOption
    {
        [LabelText("开启界面")]
        public bool Active=true;
        [LabelText("开启后效果列表")]
        [ShowIf("@Active==true")]
        public List<BaseOption> Opts=new List<BaseOption>();
        /// <summary>
        /// When Active is false, the panel is closed instead. Otherwise, Opts run against the
        /// original element through the callback handed to the panel's Open.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (!Active)
            {
                PrefabSingleton<UIMapViewPanel>.Instance.Close();
                return;
            }
            await PrefabSingleton<UIMapViewPanel>.Instance.Open(null,"", true,async() =>
            {
                if (Opts != null)
                {
                    await BattleHelper.TriggerOpts(Opts, element);
                }
            });
        }
    }
}
