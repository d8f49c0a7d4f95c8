/*
 * Timeline option that attaches an effect either to a role or to a scene node and registers it
 * with AddFxElement so it can be removed by name later. Run resolves the target: a role takes the
 * role path through CreateFxToNpc, and anything else uses CreateFxToNode on a performance node,
 * the target's transform or the element's own transform. Both paths load either a frame-animation
 * effect from EffectName and FrameAnimName or a prefab from FxReference. When Duartion is positive
 * they remove the effect after that many seconds. IsUnBlock decides whether Run waits for all of
 * this.
 */
using System;
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    [HelpLink("https://docs.example/option-guide#udLE2")]
    [LabelText("角色添加特效")]
    public class ShowFXToNodeOption : BaseOption
    {
        /// <summary>
        /// Kept hidden by a ShowIf that is always false; loading goes through FxReference or
        /// EffectName instead.
        /// </summary>
        [ShowIf("@false")]
        [ResourcePath(typeof(GameObject))]
        public string Fx;
        
        [LabelText("特效")]
        [ShowIf("@UseFrameEffect == false")]
        public PrefabResoureReference FxReference = new PrefabResoureReference()
            { ReferenceType = EPrefabReferenceType.Effect };

        /// <summary>
        /// Chooses between the frame-animation effect (EffectName plus FrameAnimName) and the
        /// prefab in FxReference; the inspector shows only the fields for the chosen kind.
        /// </summary>
        [LabelText("使用帧动画特效")] public bool UseFrameEffect;
        
        [LabelText("特效名称")]
        [ShowIf("@UseFrameEffect == true")]
        [ValueDropdown("@MODHelper.AllExtraAnim")]
        public string EffectName;

        [LabelText("目标动画")]
        [ShowIf("@UseFrameEffect == true")]
        public string FrameAnimName;

        [LabelText("目标人物")] public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        /// <summary>
        /// Only read on the node path; setting a key also hides SpriteAnim and Type in the
        /// inspector.
        /// </summary>
        [LabelText("表演节点")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.PerformaceStatusList")]
        public string PerformanceNodeKey;

        [LabelText("角色动画")]
        [ShowIf("@string.IsNullOrEmpty(PerformanceNodeKey)")]
        [ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
        public string SpriteAnim;

        [LabelText("播放结束不回到默认动画")] public bool IsNoBackDefaultAnim;

        [LabelText("角色挂点")]
        [ShowIf("@string.IsNullOrEmpty(PerformanceNodeKey)")]
        public ERolePointType Type;

        /// <summary>
        /// Seconds the effect stays before it is removed by name; zero or a negative value leaves
        /// it attached.
        /// </summary>
        [LabelText("持续时间")]public float Duartion;

        [LabelText("不阻塞线程")]public bool IsUnBlock;

        #region ActionZone

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit target = null;
            if (Target_Role != null)
            {
                target = Target_Role.GetTarget(element);
            }
            // Only a role target takes the role path; a non-role target, or no target at all, goes
            // to the node path.
            if (target != null && target is MOD_Entity_Role)
            {
                var role = target as MOD_Entity_Role;
                if (target == null)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(SpriteAnim))
                {
                    role.Model.PlaySpriteAnim(SpriteAnim, !IsNoBackDefaultAnim);
                }

                // Without awaiting, Run returns at once while loading, attaching and timed removal
                // carry on.
                if (IsUnBlock)
                {
                    CreateFxToNpc(element, role);
                }
                else
                {
                    await CreateFxToNpc(element, role);
                }
            }
            else
            {
                Transform node = null;
                // The node is chosen in this order: the performance node in element.Room whose Key
                // matches, then the target's transform, then the element's transform. A key that
                // matches nothing falls through to the element, not to the target.
                if (!string.IsNullOrEmpty(PerformanceNodeKey))
                {
                    var findResult = element.Room.PerformaceStatusList.Find(o=>o.Key == PerformanceNodeKey);
                    if (findResult != null)
                    {
                        node = findResult.transform;
                    }
                }
                else if (target != null)
                {
                    node = target.transform;
                }
                if (node == null)
                {
                    node = element.transform;
                }
                if (IsUnBlock)
                {
                    CreateFxToNode(element, node);
                }
                else
                {
                    await CreateFxToNode(element, node);
                }
            }
            
        }

        public async Task CreateFxToNpc(MOD_Entity_BaseUnit element, MOD_Entity_Role role)
        {
            GameObject loadObj = null;
            // Filled differently in each branch and passed to AddFxElement together with the
            // loaded object.
            FXRecordData data = new FXRecordData();
            
            if (UseFrameEffect)
            {
                // loadObj is read after the await, so it stays null unless the callback has set it
                // by then.
                await BattleHelper.CreateFxToRole(role.Model, EffectName, FrameAnimName, Type, (o) =>
                {
                    loadObj = o;
                });
                
                data.EffectName = EffectName;
                data.EffectAnimName = FrameAnimName;
                data.FxReference = new PrefabResoureReference();
            }
            else
            {
                await BattleHelper.CreateFxToRole(role.Model, FxReference, Type, (o) =>
                {
                    loadObj = o;
                });
                
                // The record gets its own copy of ReferenceType and Key, not the option's
                // FxReference instance.
                if (FxReference != null)
                {
                    data.FxReference = new PrefabResoureReference();
                    data.FxReference.ReferenceType = FxReference.ReferenceType;
                    data.FxReference.Key = FxReference.Key;
                }
                else
                {
                    data.FxReference = new PrefabResoureReference();
                }
            }
            
            data.Type = Type;
            // With no loaded object, nothing is registered and nothing is removed later.
            if (loadObj == null)
            {
                return;
            }
            role.AddFxElement(loadObj, data);
            
            // Removal goes by loadObj.name. Example: Duartion 2 removes the effect two seconds
            // after AddFxElement.
            if (Duartion > 0)
            {
                await new WaitForSeconds(Duartion);
                role.RemoveFxElement(loadObj.name);
            }
        }

        /// <summary>
        /// Effects placed on a node are registered on element, so element.RemoveFxElement is the
        /// call that removes them.
        /// </summary>
        public async Task CreateFxToNode(MOD_Entity_BaseUnit element, Transform node)
        {
            GameObject loadObj = null;
            if (UseFrameEffect)
            {
                // The frame-effect branch places, registers and optionally removes its object
                // itself, then returns before the prefab code below.
                loadObj = MODHelper.CreatFrameEffect(EffectName, FrameAnimName);
                 GameHelper.RestTransform(loadObj.transform, node);
                var data = new FXRecordData();
                data.FxReference = new PrefabResoureReference();
                data.EffectName = EffectName;
                data.Type = Type;
                element.AddFxElement(loadObj, data);
                if (Duartion > 0)
                {
                    await new WaitForSeconds(Duartion);
                    element.RemoveFxElement(loadObj.name);
                }
                return;
            }
            else
            {
                // The loaded prefab is used only as a template: it is instantiated below, and only
                // the copy is placed and registered.
                await ResourceLibraryHelper.GetResLoad(FxReference, false, (o) =>
                {
                    loadObj = o;
                });
            }

            try
            {
                if (loadObj == null)
                {
                    // A missing or empty key returns without logging; only a set key that loads
                    // nothing is logged.
                    if (FxReference != null && !string.IsNullOrEmpty(FxReference.Key))
                    {
                        Debug.LogError("未找到特效： " + FxReference.Key);
                    }
                    return;
                }
                var currentFx = GameObject.Instantiate(loadObj);
                // Instantiate appends "(Clone)" to the name; restoring the template's name means
                // the later removal by name uses that name.
                currentFx.name = loadObj.name;
                GameHelper.RestTransform(currentFx.transform, node);
                var data = new FXRecordData();
                data.FxReference = new PrefabResoureReference();
                data.FxReference.ReferenceType = FxReference.ReferenceType;
                data.FxReference.Key = FxReference.Key;
                data.Type = Type;
                element.AddFxElement(currentFx, data);
                if (Duartion > 0)
                {
                    await new WaitForSeconds(Duartion);
                    element.RemoveFxElement(currentFx.name);
                }
            }
            catch (Exception e)
            {
                // Exceptions from placement, registration or the wait are logged by message only
                // and do not reach the caller.
                Debug.LogError(e.Message);
            }
          
        }

        #endregion
    }
}
