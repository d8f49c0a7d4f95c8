using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rewired;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Game
{
    public partial class BattleFightContent
    {
#if OTHER_VERSION // another version's RoleComeToFront (RefreshRolePos); no callers, the game's InsertRoleToPosition is in BattleFightContent.SummonsAndRecords.cs
        /// <summary>
        /// 将指定角色换到前排, 并延迟更新前后排
        /// </summary>
        public async Task RoleComeToFront(BattleRole role, int index)
        {
            if (role == null)
                return;
            
            // Allies may only move to an index below MAX_ONE_SIDE_ROLE_COUNT and enemies only to
            // one at or above it; a request for the other side's range does nothing.
            if ((role.IsAlly && index < MAX_ONE_SIDE_ROLE_COUNT) ||
                (!role.IsAlly && index >= MAX_ONE_SIDE_ROLE_COUNT))
            {
                List<BattleRole> orgRoles = new List<BattleRole>();
                if (role.IsAlly)
                {
                    orgRoles = Allies.Where(m => m.PositionInBattle < index).ToList();
                }
                else
                {
                    orgRoles = CurWaveEnemies.Where(m => m.PositionInBattle < index).Cast<BattleRole>().ToList();
                }
                
                // Every role on the same side whose position is below index moves back by one. The
                // moved role then takes the first slot of its side, which this shift leaves free.
                orgRoles.ForEach(o => o.SetPositionInBattle(o.PositionInBattle + 1));
                role.SetPositionInBattle(role.IsAlly ? 0 : MAX_ONE_SIDE_ROLE_COUNT);

                if (role.IsAlly)
                {
                    // Both sides are kept sorted by PositionInBattle, so each list's order always
                    // matches the slot numbers.
                    Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));  //因为位置有更改, 所以要重新排序, 下同
                    Allies.ForEach(RefreshRolePos);
                }
                else
                {
                    CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                    CurWaveEnemies.ForEach(RefreshRolePos);
                }

                // The 0.3 s wait matches the 0.3 s slide started by RefreshRolePos, so row buffs
                // are recalculated only after the models arrive.
                await new WaitForSeconds(0.3f);
                await UpdateFrontAndBackBuff(role.IsAlly);
            }
        }
#endif
        
        /// <summary>
        /// 两个位置互换
        /// </summary>
        public async Task ChangeRolePosition(BattleRole sourceRole, BattleRole targetRole)
        {
            if (sourceRole == null || targetRole == null || sourceRole == targetRole)
                return;
            
            // Both indices are read before either move because ChangeRolePositionInBattle
            // overwrites PositionInBattle. Reading sourceRole's index after the first call would
            // give it the target's index.
            var targetRoleIndex = targetRole.PositionInBattle;
            var sourceRoleIndex = sourceRole.PositionInBattle;
            // The two moves are started without being awaited, so both slides play at the same
            // time. The wait below then covers their 0.3 s tween.
            ChangeRolePositionInBattle(sourceRole, targetRoleIndex);
            ChangeRolePositionInBattle(targetRole, sourceRoleIndex);

            await new WaitForSeconds(0.3f);
            // A swap stays on one side, so refreshing sourceRole's side covers both roles.
            await UpdateFrontAndBackBuff(sourceRole.IsAlly);
        }

        /// <summary>
        /// 将角色移动到指定位置
        /// </summary>
        public async Task ChangeRolePositionInBattle(BattleRole role, int index)
        {
            if (role == null)
                return;

            if (Room != null && Room.RoomEntity != null && Room.RoomEntity.NodeData != null)
            {
                var roleCount = role.IsAlly ? Allies.Count : CurWaveEnemies.Count;
                // This maps a battle index to a slot on the node. Ally slots run in reverse: with
                // 3 allies, index 0 gives posIndex 2 and index 2 gives posIndex 0. Enemy indices
                // are shifted down by MAX_ONE_SIDE_ROLE_COUNT, so the first enemy index gives
                // posIndex 0.
                var posIndex = role.IsAlly ? roleCount - 1 - index : index - MAX_ONE_SIDE_ROLE_COUNT;
                Transform posTrans = Room.RoomEntity.NodeData.GetPosTransform(roleCount, posIndex, role.IsAlly);
                if (posTrans != null && role.Model != null && role.Model.MapModel != null)
                {
                    // The position is updated only when a slot transform and a map model exist.
                    // Otherwise the role keeps its old index.
                    role.SetPositionInBattle(index);
                    // After reparenting, the model keeps its old local offset. Rotation and scale
                    // are reset at once, but the offset is tweened to zero over 0.3 s so the model
                    // slides into the slot instead of jumping.
                    role.Model.MapModel.transform.SetParent(posTrans);
                    role.Model.MapModel.transform.localEulerAngles = Vector3.zero;
                    role.Model.MapModel.transform.localScale = Vector3.one;

                    //先隐藏抓取的角色
                    if (role.GrabData != null && role.GrabData.Role != null && role.GrabData.Role.Model != null &&
                        role.GrabData.Role.Model.MapModel != null)
                    {
                        // The grabbed role is hidden during the slide so it does not hang at its
                        // old spot while its holder moves.
                        await role.GrabData.Role.Model.MapModel.SetActive(false);
                    }

                    DOTween.To(() => role.Model.MapModel.transform.localPosition,
                        x => role.Model.MapModel.transform.localPosition = x, Vector3.zero, 0.3f);

                    await new WaitForSeconds(0.3f);

                    //再把抓取的角色放到前方
                    if (role.GrabData != null && role.GrabData.Role != null && role.GrabData.Role.Model != null &&
                        role.GrabData.Role.Model.MapModel != null)
                    {
                        var isAlly = role.IsAlly;
                        // The grabbed role is placed in front of the side's front role: for allies
                        // this is position Allies.Count - 1, for enemies position 4.
                        BattleRole frontRole = null;
                        if (isAlly)
                            frontRole = GetPositionRole(Allies.Count - 1);
                        else
                            frontRole = GetPositionRole(4);

                        var roleCenterPos =
                            new Vector3(frontRole.Model.Trans_Front.position.x, frontRole.Model.Trans_Base.position.y, 0);
                        // X is the grabbed model's front distance plus 0.3, and Y is nudged 0.3
                        // toward the side. For example, if the front role's front x is 2 and its
                        // base y is -1, and the grabbed front x is -0.5, the offset is (0.8,
                        // -0.3). An ally's grabbed role then goes to (2.8, -1.3); an enemy's is
                        // subtracted instead.
                        var offset = new Vector3(
                            Mathf.Abs(role.GrabData.Role.Model.Trans_Front.position.x) + 0.3f, isAlly ? -0.3f : 0.3f, 0);
                        role.GrabData.Role.Model.MapModel.transform.position =
                            isAlly ? roleCenterPos + offset : roleCenterPos - offset;

                        await role.GrabData.Role.Model.MapModel.SetActive(true);
                    }
                }
            }
        }

        #region 静态表现模型

        /// <summary>
        /// 创建表演的静态模型 使用角色
        /// </summary>
        public async Task CreateShowModule(BattleRole source, MOD_Entity_Role roleEntity,
            PrefabResoureReference modelRes, bool invisibleOnCreate, ERoleDir dir)
        {
            if (source == null)
                return;

            #region 先清掉之前的表演模型以及记录

            // Any earlier show model for this source is cleared first, so the record added below
            // is the only one for this source.
            await RemoveShowModel(source);

            #endregion

            //从房间里生成
            if (Room != null && Room.RoomEntity != null)
            {
                //创建临时模型的挂点
                Transform tmpParent = null;
                if (BattleHelper.FightContent.Room.RoomEntity.NodeData != null)
                {
                    tmpParent = BattleHelper.FightContent.Room.RoomEntity.NodeData.transform;
                }
                else
                {
                    tmpParent = BattleHelper.FightContent.Room.RoomEntity.DesignRoot.transform;
                }
                
                if (tmpParent != null)
                {
                    //生成挂点
                    Transform tmpModelsRoot = tmpParent.Find("TmpModel");
                    // The "TmpModel" holder is found by name and created only once. Later show
                    // models reuse it.
                    if (tmpModelsRoot == null)
                    {
                        GameObject obj = new GameObject("TmpModel");
                        GameHelper.RestTransform(obj.transform, tmpParent);
                        tmpModelsRoot = obj.transform;
                    }

                    if (tmpModelsRoot != null)
                    {
                        MOD_Entity_Role tmpRoleEntity = null;
                        bool useCurRole = false;
                        //从真实角色挂载
                        if (roleEntity != null)
                        {
                            // A real role is borrowed and reparented under the holder instead of
                            // being copied.
                            await roleEntity.EnterBattleRoom(Room, tmpModelsRoot);
                            //关血条
                            if (roleEntity.Model != null && roleEntity.Model.Hud != null)
                                roleEntity.Model.Hud.gameObject.SetActive(false);
                            tmpRoleEntity = roleEntity;
                            useCurRole = true;
                        }
                        //资源挂载
                        else if (modelRes != null)
                        {
                            //加载, 挂载需要的型体
                            GameObject resModelObj = null;
                            await ResourceLibraryHelper.GetResLoad(modelRes, true,
                                o => { resModelObj = o; });

                            RoleModel resModel = null;
                            if (resModelObj != null)
                            {
                                resModel = resModelObj.GetComponent<RoleModel>();
                            }

                            if (resModel != null)
                            {
                                //生成原数据
                                GameObject dataObject = new GameObject();
                                MOD_Data_Npc tmpData = dataObject.AddComponent<MOD_Data_Npc>();
                                tmpData.Model = resModelObj;
                                // The name comes from this content object's hash, so every
                                // temporary NPC created here gets the same name.
                                dataObject.name = $"TmpNpc_{GetHashCode()}"; //怕报关键字冲突

                                await tmpData.CreateComponent(Room);

                                //为型体加载回收预设
                                GameHelper.Recycle(resModelObj.transform, true);
                                
                                GameHelper.RestTransform(dataObject.transform, tmpModelsRoot);
                                tmpRoleEntity = dataObject.GetComponent<MOD_Entity_Npc>();
                            }
                            else
                            {
                                // When the resource has no RoleModel, the method returns early and
                                // skips the 0.1 s wait.
                                return;
                            }
                        }

                        //表演角色
                        if (tmpRoleEntity != null)
                        {
                            // The Idle state is forced so the show model does not carry over a
                            // battle state from a borrowed role.
                            tmpRoleEntity.EnterState(EMapRoleState.Idle, true);
                            
                            //关血条
                            tmpRoleEntity.Model.Hud.gameObject.SetActive(false);

                            var isAlly = source.IsAlly;
                            var roleCenterPos =
                                new Vector3(source.Model.Trans_Front.position.x, source.Model.Trans_Base.position.y, 0);
                            // The model stands 0.3 ahead of the source's front point toward the
                            // opponent. For example, an ally front x of 1.5 gives 1.8, and an
                            // enemy front x of 1.5 gives 1.2.
                            var offset = new Vector3(0.3f, 0, 0);
                            tmpRoleEntity.Model.MapModel.transform.position =
                                isAlly ? roleCenterPos + offset : roleCenterPos - offset;
                            
                            // Fixed makes the model face the opponents: allies face Left and
                            // enemies face Right.
                            if (dir == ERoleDir.Fixed)
                                tmpRoleEntity.FreshDir(isAlly ? ERoleDir.Left : ERoleDir.Right);
                            else
                                tmpRoleEntity.FreshDir(dir);
                            
                            // Invisible starts the model hidden, so a later animation can reveal
                            // it.
                            if (invisibleOnCreate)
                                tmpRoleEntity.Model.PlayModelAnim("Invisible");
                            else
                                tmpRoleEntity.Model.PlayIdle();
                            
                            // UseCurRole records whether the entity was borrowed or created here,
                            // so removal can tell which kind it is.
                            TmpCreateShowModels.Add(source, new BattleTmpModelRecord()
                            {
                                UseCurRole = useCurRole,
                                RoleEntity = tmpRoleEntity,
                            });
                        }

                        await new WaitForSeconds(0.1f);
                    }
                }
            }
        }
        
        public async Task CreateObserverModel(MOD_Entity_Role roleEntity,
            PrefabResoureReference modelRes, bool invisibleOnCreate, ERoleDir dir, int obPosIndex)
        {
            #region 先清掉之前的表演模型以及记录 

            // The earlier model at this onlooker spot is cleared first, so the record added below
            // is the only one for obPosIndex.
            await RemoveObserverModel(obPosIndex);

            #endregion

            //从房间里生成
            if (Room != null && Room.RoomEntity != null)
            {
                //创建临时模型的挂点
                Transform tmpParent = Room.RoomEntity.NodeData.GetObserverPosTransform(obPosIndex);
                // An unknown onlooker index is logged and nothing is created.
                if (tmpParent == null)
                {
                    Debug.LogError($"无法找到index为{obPosIndex}的ob位");
                    return;
                }
                
                MOD_Entity_Role tmpRoleEntity = null;
                bool useCurRole = false;
                //从真实角色挂载
                if (roleEntity != null)
                {
                    await roleEntity.EnterBattleRoom(Room, tmpParent);
                    //关血条
                    if (roleEntity.Model != null && roleEntity.Model.Hud != null)
                        roleEntity.Model.Hud.gameObject.SetActive(false);
                    tmpRoleEntity = roleEntity;
                    useCurRole = true;
                }
                //资源挂载
                else if (modelRes != null)
                {
                    //加载, 挂载需要的型体
                    GameObject resModelObj = null;
                    await ResourceLibraryHelper.GetResLoad(modelRes, true,
                        o => { resModelObj = o; });

                    RoleModel resModel = null;
                    if (resModelObj != null)
                    {
                        resModel = resModelObj.GetComponent<RoleModel>();
                    }

                    if (resModel != null)
                    {
                        //生成原数据
                        GameObject dataObject = new GameObject();
                        MOD_Data_Npc tmpData = dataObject.AddComponent<MOD_Data_Npc>();
                        tmpData.Model = resModelObj;
                        dataObject.name = $"TmpNpc_{GetHashCode()}"; //怕报关键字冲突

                        await tmpData.CreateComponent(Room);

                        //为型体加载回收预设
                        GameHelper.Recycle(resModelObj.transform, true);
                        
                        GameHelper.RestTransform(dataObject.transform, tmpParent);
                        tmpRoleEntity = dataObject.GetComponent<MOD_Entity_Npc>();
                    }
                    else
                    {
                        return;
                    }
                }

                //表演角色
                if (tmpRoleEntity != null)
                {
                    tmpRoleEntity.EnterState(EMapRoleState.Idle, true);
                    
                    //关血条
                    tmpRoleEntity.Model.Hud.gameObject.SetActive(false);

                    // Onlooker spots have no side, so Fixed always resolves to Right here.
                    if (dir == ERoleDir.Fixed)
                        tmpRoleEntity.FreshDir(ERoleDir.Right);
                    else
                        tmpRoleEntity.FreshDir(dir);
                    
                    if (invisibleOnCreate)
                        tmpRoleEntity.Model.PlayModelAnim("Invisible");
                    else
                        tmpRoleEntity.Model.PlayIdle();
                    
                    // Records are keyed by onlooker index, so one spot holds one model at a time.
                    TmpObserverModels.Add(obPosIndex, new BattleTmpModelRecord()
                    {
                        UseCurRole = useCurRole,
                        RoleEntity = tmpRoleEntity,
                    });
                }

                await new WaitForSeconds(0.1f);
            }
        }

        #endregion
    }
}
