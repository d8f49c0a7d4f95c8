/*
 * Extension helpers for battle and map code. They turn damage attributes, damage types,
 * character-creation tabs, relation states and room tip types into localization key objects, and
 * they add the pathfinding components to a unit. They also spawn effects on a role's anchor
 * points, look up clue configs, and apply or remove attribute changes on a role. Finally, they run
 * the option lists that match a dice result and read dice values from a role. The helpers share no
 * state of their own; they only read BattleHelper.IsInBattle and the GameWorld singleton. Every
 * async helper awaits its steps one at a time, in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Text;
using Game;
using LitJson;
using MOD;
using Pathfinding;
using Pathfinding.RVO;
using Rewired;
using Sirenix.Utilities;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Scripting;
using UnityEngine.UI;
using Task = System.Threading.Tasks.Task;



public static partial class BattleHelper
{
    /// <summary>
    /// Maps each listed damage attribute to its description key, with a new key object on every
    /// call. Any value without a case falls through to the enum's own name as the lookup text. An
    /// added EDamageAttr member therefore gets its identifier as text until a case is written for
    /// it.
    /// </summary>
    public static LocalizationKeyData GetDesc(this EDamageAttr type)
    {
        switch (type)
        {
            case EDamageAttr.FireSource:
                return new LocalizationGlobalKeyData() { InputText = "燃烧描述_damageattr" };
            case EDamageAttr.Flammable:
                return new LocalizationGlobalKeyData() { InputText = "易燃物描述" };
            case EDamageAttr.Explosive:
                return new LocalizationGlobalKeyData() { InputText = "易爆物描述" };
	        case EDamageAttr.Bleed:
		        return new LocalizationGlobalKeyData() { InputText = "流血描述_damageattr" };
	        case EDamageAttr.Fracture:
		        return new LocalizationGlobalKeyData() { InputText = "骨折描述" };
	        case EDamageAttr.Poison:
		        return new LocalizationGlobalKeyData() { InputText = "中毒描述_damageattr" };
	        case EDamageAttr.ArmorPiercing:
                return new LocalizationGlobalKeyData() { InputText = "破甲描述_damageattr" };
            case EDamageAttr.ArmorDestory:
                return new LocalizationGlobalKeyData() { InputText = "毁甲描述_damageattr" };
            case EDamageAttr.DouseFire:
                return new LocalizationGlobalKeyData() { InputText = "灭火描述_damageattr" };
            case EDamageAttr.Electric:
                return new LocalizationGlobalKeyData() { InputText = "电击描述_damageattr" };
            case EDamageAttr.Paralysis:
                return new LocalizationGlobalKeyData() { InputText = "麻痹描述_damageattr" };
            case EDamageAttr.BreakAction:
                return new LocalizationGlobalKeyData() { InputText = "打断描述_damageattr" };
           case EDamageAttr.LightFire:
                return new LocalizationGlobalKeyData() { InputText = "点燃描述_damageattr" };
            case EDamageAttr.Perceive:
		        return new LocalizationGlobalKeyData() { InputText = "洞察描述_damageattr" };
	        case EDamageAttr.Blunt:
		        return new LocalizationGlobalKeyData() { InputText = "钝器描述" };
	        default://未知属性
				return new LocalizationGlobalKeyData() { InputText = type.ToString() };
        }
    }

    /// <summary>
    /// Only Ordinary, Explosion and Magic have keys here. Every other damage type uses its enum
    /// name as the key text, so the result is never null.
    /// </summary>
    public static LocalizationKeyData GetLocalization(this Game.SkillData.EDamageType type)
    {
        switch (type)
        {
            case Game.SkillData.EDamageType.Ordinary:
                return new LocalizationGlobalKeyData() { InputText = "普通伤害" };
            case Game.SkillData.EDamageType.Explosion:
                return new LocalizationGlobalKeyData() { InputText = "爆炸伤害" };
            case Game.SkillData.EDamageType.Magic:
                return new LocalizationGlobalKeyData() { InputText = "法术伤害" };
            default:
                return new LocalizationGlobalKeyData() { InputText = type.ToString() };
        }
    }

    /// <summary>
    /// Gives the title key for each character-creation tab; unlisted tabs fall back to the enum
    /// name like the other mappers.
    /// </summary>
    public static LocalizationKeyData GetLocalization(this ECharGenTabType type)
    {
        switch (type)
        {
            case ECharGenTabType.Template:
                return new LocalizationGlobalKeyData() { InputText = "角色模板" };
            case ECharGenTabType.Model:
                return new LocalizationGlobalKeyData() { InputText = "角色模型_车卡标题" };
            case ECharGenTabType.Attr:
                return new LocalizationGlobalKeyData() { InputText = "角色属性_车卡标题" };
            case ECharGenTabType.Spell:
                return new LocalizationGlobalKeyData() { InputText = "法术" };
            case ECharGenTabType.Skill:
                return new LocalizationGlobalKeyData() { InputText = "技能" };
            case ECharGenTabType.Trait:
                return new LocalizationGlobalKeyData() { InputText = "特质" };
            case ECharGenTabType.Exp:
                return new LocalizationGlobalKeyData() { InputText = "经历" };
            case ECharGenTabType.Occupation:
                return new LocalizationGlobalKeyData() { InputText = "职业" };
            default:
                return new LocalizationGlobalKeyData() { InputText = type.ToString() };
        }
    }

    /// <summary>
    /// Gives the short name key for a damage attribute. It covers the same members as GetDesc,
    /// which gives the longer description, so a new attribute needs a case in both to get both
    /// texts.
    /// </summary>
    public static LocalizationKeyData GetLocalizationKey(this EDamageAttr type)
    {
        switch (type)
        {
            case EDamageAttr.FireSource:
                return new LocalizationGlobalKeyData() { InputText = "点火" };
            case EDamageAttr.Flammable:
                return new LocalizationGlobalKeyData() { InputText = "易燃" };
            case EDamageAttr.Explosive:
                return new LocalizationGlobalKeyData() { InputText = "爆炸" };
		case EDamageAttr.Bleed:
			return new LocalizationGlobalKeyData() { InputText = "流血" };
		case EDamageAttr.Fracture:
			return new LocalizationGlobalKeyData() { InputText = "骨折" };
		case EDamageAttr.Poison:
			return new LocalizationGlobalKeyData() { InputText = "中毒" };
		case EDamageAttr.ArmorPiercing:
                return new LocalizationGlobalKeyData() { InputText = "破甲" };
            case EDamageAttr.ArmorDestory:
                return new LocalizationGlobalKeyData() { InputText = "毁甲" };
            case EDamageAttr.DouseFire:
                return new LocalizationGlobalKeyData() { InputText = "灭火" };
            case EDamageAttr.Electric:
                return new LocalizationGlobalKeyData() { InputText = "电击" };
            case EDamageAttr.Paralysis:
                return new LocalizationGlobalKeyData() { InputText = "麻痹" };
            case EDamageAttr.BreakAction:
                return new LocalizationGlobalKeyData() { InputText = "打断" };
            case EDamageAttr.LightFire:
                return new LocalizationGlobalKeyData() { InputText = "点燃" };
            case EDamageAttr.Perceive:
                return new LocalizationGlobalKeyData() { InputText = "洞察" };
            case EDamageAttr.Blunt:
                return new LocalizationGlobalKeyData() { InputText = "钝器" };
            default:
                return new LocalizationGlobalKeyData() { InputText = type.ToString() };
        }
    }

    /// <summary>
    /// Maps the four relation states to their keys; any other state falls back to its enum name.
    /// </summary>
    public static LocalizationKeyData GetLocalizationKey(this ERelationState state)
    {
        switch (state)
        {
            case ERelationState.Normal:
                return new LocalizationGlobalKeyData() { InputText = "人物关系_普通" };
            case ERelationState.Trust:
                return new LocalizationGlobalKeyData() { InputText = "人物关系_信赖" };
            case ERelationState.Fear:
                return new LocalizationGlobalKeyData() { InputText = "人物关系_畏惧" };
            case ERelationState.Hatred:
                return new LocalizationGlobalKeyData() { InputText = "人物关系_仇恨" };
            default:
                return new LocalizationGlobalKeyData() { InputText = state.ToString() };
        }
    }

    /// <summary>
    /// Unlike the sibling mappers, an unlisted tip type gets the empty object created below, with
    /// InputText left unset, instead of the enum name.
    /// </summary>
    public static LocalizationGlobalKeyData GetLocalizationKeyData(this MeshRoomConfig.EMeshRoomTipType type)
    {
        LocalizationGlobalKeyData result = new LocalizationGlobalKeyData();
        switch (type)
        {
            case MeshRoomConfig.EMeshRoomTipType.Enemy:
                return new LocalizationGlobalKeyData() { InputText = "通用标识提示-怪物" };
            case MeshRoomConfig.EMeshRoomTipType.Danger:
                return new LocalizationGlobalKeyData() { InputText = "通用标识提示-危险" };
            case MeshRoomConfig.EMeshRoomTipType.Important:
                return new LocalizationGlobalKeyData() { InputText = "通用标识提示-重要" };
            case  MeshRoomConfig.EMeshRoomTipType.Unknown:
                return new LocalizationGlobalKeyData() { InputText = "通用标识提示-未知" };
        }

        return result;
    }
    /// <summary>
    /// 添加寻路功能
    /// </summary>
    /// <param name="obj"></param>
    public static void AddFathFindComponent(this GameObject obj, bool isHero = false)
    {
        // The Seeker computes the paths; the AIPath and the smoothing modifier added below work on
        // what it produces for this same GameObject.
        var seek = obj.AddComponent<Seeker>();
        // ClosestOnNode snaps the path's start and end to the closest point on the start and end
        // nodes, not the exact requested positions.
        seek.startEndModifier.exactStartPoint = StartEndModifier.Exactness.ClosestOnNode;
        seek.startEndModifier.exactEndPoint = StartEndModifier.Exactness.ClosestOnNode;
        // 1 << 0 sets only bit 0, so this Seeker searches only the first graph in the scene's
        // pathfinding setup.
        seek.graphMask.value = 1 << 0;

        // The mover settings assume a flat plane: zero height, zero gravity, and a very high
        // acceleration so speed changes take effect at once.
        var ai = obj.AddComponent<AIPath>();
        ai.repathRate = 0.1f; //寻路的更新向终点的端点冷却间隔
        ai.radius = 0.05f; //半径与3d模型半径相匹配
        ai.height = 0.0f;
        ai.maxAcceleration = 1000;
        // YAxisForward treats the XY plane as the movement plane. Combined with enableRotation
        // false, the agent moves without its transform being turned.
        ai.orientation = OrientationMode.YAxisForward;
        ai.enableRotation = false;
        // Ranges from large to small: the next waypoint is picked within 0.3, slowing starts 0.2
        // from the end, and the end counts as reached within 0.1. The agent then stops instead of
        // hovering near the target.
        ai.pickNextWaypointDist = 0.3f;
        ai.slowdownDistance = 0.2f;
        ai.endReachedDistance = 0.1f;
        ai.whenCloseToDestination = CloseToDestinationMode.Stop;
        ai.gravity = Vector3.zero;

        // Only non-hero units get an RVOController for local avoidance, so heroes do not take part
        // in the crowd's avoidance and follow their path directly.
        if (!isHero)
        {
            //寻路避障
            var rvo = obj.AddComponent<RVOController>();
        }

        //平滑
        var smooth = obj.AddComponent<SimpleSmoothModifier>();
        // One subdivision and three iterations at full strength smooth the path without uniform
        // segment lengths; raising iterations rounds corners more at higher cost.
        smooth.uniformLength = false;
        smooth.subdivisions = 1;
        smooth.iterations = 3;
        smooth.strength = 1;
    }

    /// <summary>
    /// Decides whether a skill module may run in the current context. Any always passes. During
    /// battle only Battle passes, and outside battle only Map passes, so Battle is rejected on the
    /// map and Map is rejected in battle.
    /// </summary>
    public static bool CheckModuleSatisfy(ESkillModuleType moduleType)
    {
        if (moduleType == ESkillModuleType.Any)
        {
            return true;
        }
        
        if (BattleHelper.IsInBattle)//战斗内
        {
            return moduleType == ESkillModuleType.Battle;
        }
        return moduleType == ESkillModuleType.Map;
    }

    /// <summary>
    /// 检查目标方对于是否是对敌方
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool CheckSelectEnemy(this ETargetSelect type)
    {
        // True only for the three Enemy selections. All Self and Ally selections, and any value
        // without a case, count as not targeting the enemy.
        switch (type)
        {
            case ETargetSelect.Self:
            case ETargetSelect.Self_All:
            case ETargetSelect.Self_Random:
            case ETargetSelect.Self_Single:
            case ETargetSelect.Ally_Single_ExceptSelf:
                return false;
            case ETargetSelect.Enemy_Single:
            case ETargetSelect.Enemy_All:
            case ETargetSelect.Enemy_Random:
                return true;
            default:
                return false;
        }
    }
/// <summary>
    /// 从特效配置获取位置类型 ApplyEffect
    /// </summary>
    /// <param name="posStr"></param>
    /// <returns></returns>
    public static ERolePointType GetFxPositionType(string posStr)
    {
        // Turns a config position word into an anchor point type. Any string not listed, including
        // null or a different letter case, gets Center. For example, "top" gives Head, and "Top"
        // or "" gives Center.
        switch (posStr)
        {
            case "top":
                return ERolePointType.Head;
            case "body":
                return ERolePointType.Center;
            case "bottom":
                return ERolePointType.Base;
            case "front":
                return ERolePointType.Front;
            case "back":
                return ERolePointType.Back;
        }

        return ERolePointType.Center;
    }
/// <summary>
    /// 在角色身上生成特效，跟随角色
    /// </summary>
    /// <param name="model"></param>
    /// <param name="fxReference"></param>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    /// <returns></returns>
    public static async Task CreateFxToRole(this RoleModel model, PrefabResoureReference fxReference,
        ERolePointType type, UnityAction<GameObject> callBack)
    {
        // A null model returns before any resource is loaded, so callBack is never called in that
        // case.
        if (model == null)
        {
            return;
        }

        GameObject loadObj = null;
        
        // The load result arrives through the callback into loadObj. The code after this await
        // expects the callback to have run by the time the await completes.
        await ResourceLibraryHelper.GetResLoad(fxReference, true,
            (i_loadObj) => { loadObj = i_loadObj; });

        Transform position = null;
        // Only None, Head, Center and Base choose an anchor; Front, Back and any other type leave
        // position null when it reaches RestTransform.
        switch (type)
        {
            case ERolePointType.None:
                position = model.transform;
                break;
            case ERolePointType.Head:
                position = model.Trans_Head;
                break;
            case ERolePointType.Center:
                position = model.Trans_Center;
                break;
            case ERolePointType.Base:
                position = model.Trans_Base;
                break;
        }

        // The effect and the chosen anchor go to GameHelper.RestTransform before callBack receives
        // the effect, so the callback sees the object after that step.
        GameHelper.RestTransform(loadObj.transform, position);
        callBack?.Invoke(loadObj);
    }

    /// <summary>
    /// 在角色身上生成特效，跟随角色
    /// </summary>
    /// <param name="model"></param>
    /// <param name="effectName">是1级目录的名称 默认 skill2</param>
    /// <param name="animName">在配置表的特效名</param>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    /// <returns></returns>
    public static async Task CreateFxToRole(this RoleModel model, string effectName, string animName,
        ERolePointType type,
        UnityAction<GameObject> callBack)
    {
        // This overload has no await, so the whole body, including callBack, runs on the calling
        // thread before the returned task completes.
        if (model == null)
        {
            return;
        }
        GameObject loadObj = null;

        // The effect is built from effectName and animName by MODHelper.CreatFrameEffect instead
        // of a prefab reference.
        loadObj =  MODHelper.CreatFrameEffect(effectName, animName);  

        Transform position = null;
        // Uses the same anchor choice as the other overloads; types outside None, Head, Center and
        // Base leave position null.
        switch (type)
        {
            case ERolePointType.None:
                position = model.transform;
                break;
            case ERolePointType.Head:
                position = model.Trans_Head;
                break;
            case ERolePointType.Center:
                position = model.Trans_Center;
                break;
            case ERolePointType.Base:
                position = model.Trans_Base;
                break;
        }

        GameHelper.RestTransform(loadObj.transform, position);
        callBack?.Invoke(loadObj);
    }

    /// <summary>
    ///  在角色身上生成特效，跟随角色
    /// </summary>
    /// <param name="model"></param>
    /// <param name="path"></param>
    /// <param name="type"></param>
    public static GameObject CreateFxToRole(this RoleModel model, string path,
        ERolePointType type)
    {
        // This synchronous overload returns the effect instead of using a callback. It returns
        // null when the model is null or when GameHelper.Alloc gives nothing for path.
        if (model == null)
        {
            return null;
        }

        var loadObj = GameHelper.Alloc<GameObject>(path);

        if (loadObj == null)
        {
            return null;
        }

        // Same four-case anchor choice as the async overloads.
        Transform position = null;
        switch (type)
        {
            case ERolePointType.None:
                position = model.transform;
                break;
            case ERolePointType.Head:
                position = model.Trans_Head;
                break;
            case ERolePointType.Center:
                position = model.Trans_Center;
                break;
            case ERolePointType.Base:
                position = model.Trans_Base;
                break;
        }

        GameHelper.RestTransform(loadObj.transform, position);
        return loadObj;
    }

    /// <summary>
    /// 获取线索配置
    /// </summary>
    /// <param name="clueKey"></param>
    /// <returns></returns>
    public static TrackClueConfig GetClueConfig(string clueKey)
    {
        // A null or empty key returns null without touching the game world.
        if (string.IsNullOrEmpty(clueKey))
        {
            return null;
        }


        // A linear scan of the current chapter's clue configs returns the first entry whose
        // ClueKey equals clueKey exactly. With duplicate keys, the earlier one wins; with no
        // match, the result is null.
        var configs = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.ChaptClueConfigs;
        for (int i = 0; i < configs.Count; i++)
        {
            TrackClueConfig config = configs[i];
            if (config.ClueKey == clueKey)
            {
                return config;
            }
        }

        return null;
    }
    /// <summary>
    /// 更改判定用的属性数据
    /// </summary>
    /// <param name="attrs">属性数据列表</param>
    /// <param name="role">角色数据</param>
    /// <param name="sourceKey">来源ID</param>
    /// <returns></returns>
    public static async Task OnAddAttr(this List<ChangeAttrData> attrs, RoleData role, string sourceKey="")
    {
        // Applies each change in list order, awaiting each before starting the next, so later
        // entries see the effect of earlier ones.
        for (int i = 0; i < attrs.Count; i++)
        {
            await attrs[i].OnAddAttr(role, sourceKey);
        }
    }

    /// <summary>
    /// 移除判定用的属性数据
    /// </summary>
    /// <param name="attrs">属性数据列表</param>
    /// <param name="role">角色数据</param>
    /// <param name="sourceKey">来源ID</param>
    /// <returns></returns>
    public static async Task OnRemoveAttr(this List<ChangeAttrData> attrs, RoleData role, string sourceKey="")
    {
        // Removes each change in list order, one at a time; an empty list does nothing.
        for (int i = 0; i < attrs.Count; i++)
        {
            await attrs[i].OnRemoveAttr(role, sourceKey);
        }
    }
    
    /// <summary>
    /// 更改判定用的属性数据
    /// </summary>
    /// <param name="attr">属性数据</param>
    /// <param name="role">角色数据</param>
    /// <param name="sourceKey">来源ID</param>
    /// <returns></returns>
    public static async Task OnAddAttr(this ChangeAttrData attr, RoleData role, string sourceKey = "")
    {
        // The single-item form that the list form calls; true marks this as an add, and the same
        // two trailing flags are passed as in removal.
        await role.ChangeAttr(true, attr, sourceKey, true,true);
    }
        
    /// <summary>
    /// 移除判定用的属性数据
    /// </summary>
    /// <param name="attr">属性数据</param>
    /// <param name="role">角色数据</param>
    /// <param name="sourceKey">来源ID</param>
    /// <returns></returns>
    public static async Task OnRemoveAttr(this ChangeAttrData attr, RoleData role,string sourceKey="")
    {
        // Same call as OnAddAttr except the first argument is false, so add and remove stay
        // symmetric for one ChangeAttrData and sourceKey.
        await role.ChangeAttr(false, attr, sourceKey, true,true);
    }

    #region ResultFunc

        /// <summary>
        /// 根据判定结果执行
        /// </summary>
        /// <param name="ResultFuncs"></param>
        /// <param name="result"></param>
        public async static Task ResultAction(this Dictionary<EDiceResult, List<GamePlayEvent.BaseOption>> ResultFuncs, 
		EDiceResult result, MOD_Entity_BaseUnit element)
        {
            // None runs nothing. Otherwise at most one list runs: the list stored under the exact
            // result if there is one. Failing that, GreatSuccess and Success fall back to the
            // Success list, and any other result falls back to the Fail list. For example,
            // GreatSuccess with only a Success entry runs the Success options, and GreatFail with
            // only a Fail entry runs the Fail options.
            if (result == EDiceResult.None)
            {
                return;
            }

            if(ResultFuncs.ContainsKey(result))
            {
                // Options run in list order, each awaited before the next, with the same element
                // passed to each.
                for (int i = 0; i < ResultFuncs[result].Count; i++)
                {
                    await ResultFuncs[result][i].Enter(element);
                }
            }
            else if (result == EDiceResult.GreatSuccess && ResultFuncs.ContainsKey(EDiceResult.GreatSuccess))
            {
                for (int i = 0; i < ResultFuncs[EDiceResult.GreatSuccess].Count; i++)
                {
                    await ResultFuncs[EDiceResult.GreatSuccess][i].Enter(element);
                }
            }
            else if (result == EDiceResult.GreatSuccess || result == EDiceResult.Success)//大成功能触发成功的结果
            {
                if (ResultFuncs.ContainsKey(EDiceResult.Success))
                {
                    for (int i = 0; i < ResultFuncs[EDiceResult.Success].Count; i++)
                    {
                        await ResultFuncs[EDiceResult.Success][i].Enter(element);
                    }
                }
            }
            else if(result == EDiceResult.GreatFail && ResultFuncs.ContainsKey(EDiceResult.GreatFail))
            {
                for (int i = 0; i < ResultFuncs[EDiceResult.GreatFail].Count; i++)
                {
                    await ResultFuncs[EDiceResult.GreatFail][i].Enter(element);
                }
            }
            else //普通失败大失败都触发
            {
                if (ResultFuncs.ContainsKey(EDiceResult.Fail))
                {
                    for (int i = 0; i < ResultFuncs[EDiceResult.Fail].Count; i++)
                    {
                        await ResultFuncs[EDiceResult.Fail][i].Enter(element);
                    }
                }
            }
        }
        
        /// <summary>
        /// 根据判定结果执行
        /// </summary>
        /// <param name="ResultFuncs"></param>
        /// <param name="result"></param>
        public async static Task ResultAction(this Dictionary<EDiceResult, List<BaseInitiativeSkillOption>> ResultFuncs, 
            EDiceResult result, BattleRole role)
        {
            // Same lookup order as the GamePlayEvent.BaseOption overload, but each
            // BaseInitiativeSkillOption is entered with the BattleRole instead of an entity.
            if (result == EDiceResult.None)
            {
                return;
            }

            // Exact-result options run first and block every fallback; the list is walked in order
            // with each Enter awaited.
            if(ResultFuncs.ContainsKey(result))
            {
                for (int i = 0; i < ResultFuncs[result].Count; i++)
                {
                    await ResultFuncs[result][i].Enter(role);
                }
            }
            else if (result == EDiceResult.GreatSuccess && ResultFuncs.ContainsKey(EDiceResult.GreatSuccess))
            {
                for (int i = 0; i < ResultFuncs[EDiceResult.GreatSuccess].Count; i++)
                {
                    await ResultFuncs[EDiceResult.GreatSuccess][i].Enter(role);
                }
            }
            else if (result == EDiceResult.GreatSuccess || result == EDiceResult.Success)//大成功能触发成功的结果
            {
                if (ResultFuncs.ContainsKey(EDiceResult.Success))
                {
                    for (int i = 0; i < ResultFuncs[EDiceResult.Success].Count; i++)
                    {
                        await ResultFuncs[EDiceResult.Success][i].Enter(role);
                    }
                }
            }
            else if(result == EDiceResult.GreatFail && ResultFuncs.ContainsKey(EDiceResult.GreatFail))
            {
                for (int i = 0; i < ResultFuncs[EDiceResult.GreatFail].Count; i++)
                {
                    await ResultFuncs[EDiceResult.GreatFail][i].Enter(role);
                }
            }
            else //普通失败大失败都触发
            {
                if (ResultFuncs.ContainsKey(EDiceResult.Fail))
                {
                    for (int i = 0; i < ResultFuncs[EDiceResult.Fail].Count; i++)
                    {
                        await ResultFuncs[EDiceResult.Fail][i].Enter(role);
                    }
                }
            }
        }
        
        /// <summary>
        /// 根据判定结果执行
        /// </summary>
        /// <param name="ResultFuncs"></param>
        /// <param name="result"></param>
        public async static Task ResultAction(this Dictionary<EDiceResult, List<GamePlayEvent.IOptionFunction>> ResultFuncs, 
		EDiceResult result, MOD_Entity_BaseUnit element)
        {
            // Same selection as the other entity overload, for option functions; the same element
            // is passed to each Enter in list order.
            if (result == EDiceResult.None)
            {
                return;
            }

            if(ResultFuncs.ContainsKey(result))
            {
                for (int i = 0; i < ResultFuncs[result].Count; i++)
                {
                    await ResultFuncs[result][i].Enter(element);
                }
            }
            else if (result == EDiceResult.GreatSuccess && ResultFuncs.ContainsKey(EDiceResult.GreatSuccess))
            {
                for (int i = 0; i < ResultFuncs[EDiceResult.GreatSuccess].Count; i++)
                {
                    await ResultFuncs[EDiceResult.GreatSuccess][i].Enter(element);
                }
            }
            else if (result == EDiceResult.GreatSuccess || result == EDiceResult.Success)//大成功能触发成功的结果
            {
                if (ResultFuncs.ContainsKey(EDiceResult.Success))
                {
                    for (int i = 0; i < ResultFuncs[EDiceResult.Success].Count; i++)
                    {
                        await ResultFuncs[EDiceResult.Success][i].Enter(element);
                    }
                }
            }
            else if(result == EDiceResult.GreatFail && ResultFuncs.ContainsKey(EDiceResult.GreatFail))
            {
                for (int i = 0; i < ResultFuncs[EDiceResult.GreatFail].Count; i++)
                {
                    await ResultFuncs[EDiceResult.GreatFail][i].Enter(element);
                }
            }
            else //普通失败大失败都触发
            {
                if (ResultFuncs.ContainsKey(EDiceResult.Fail))
                {
                    for (int i = 0; i < ResultFuncs[EDiceResult.Fail].Count; i++)
                    {
                        await ResultFuncs[EDiceResult.Fail][i].Enter(element);
                    }
                }
            }
        }

        /// <summary>
        /// 指定物品结果调用
        /// </summary>
        /// <param name="ResultFuncs"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public async static Task ResultAction(this Dictionary<EDiceResult, List<ItemBaseOption>> resultFuncs,
            EDiceResult result, MOD_Dynamic_Item item, ItemInfoData infoData, BattleRole source, List<BattleRole> targets)
        {
            // For item options the success fallback is decided by GetLevel: any result ranked at
            // or above Success uses the Success list when it has no list of its own. Each option
            // receives the item, its info data, the source and the same targets list.
            if (result == EDiceResult.None)
            {
                return;
            }

            if (resultFuncs.ContainsKey(result))
            {
                for (int i = 0; i < resultFuncs[result].Count; i++)
                {
                    await resultFuncs[result][i].Enter(item, infoData, source, targets);
                }
            }
            else if (result == EDiceResult.GreatSuccess && resultFuncs.ContainsKey(EDiceResult.GreatSuccess))
            {
                for (int i = 0; i < resultFuncs[EDiceResult.GreatSuccess].Count; i++)
                {
                    await resultFuncs[EDiceResult.GreatSuccess][i].Enter(item, infoData, source, targets);
                }
            }
            else if (GetLevel(result) >= GetLevel(EDiceResult.Success)) //大成功能触发成功的结果
            {
                if (resultFuncs.ContainsKey(EDiceResult.Success))
                {
                    for (int i = 0; i < resultFuncs[EDiceResult.Success].Count; i++)
                    {
                        await resultFuncs[EDiceResult.Success][i]
                            .Enter(item, infoData, source, targets);
                    }
                }
            }
            else if (result == EDiceResult.GreatFail && resultFuncs.ContainsKey(EDiceResult.GreatFail))
            {
                for (int i = 0; i < resultFuncs[EDiceResult.GreatFail].Count; i++)
                {
                    await resultFuncs[EDiceResult.GreatFail][i]
                        .Enter(item, infoData, source, targets);
                }
            }
            else //普通失败大失败都触发
            {
                if (resultFuncs.ContainsKey(EDiceResult.Fail))
                {
                    for (int i = 0; i < resultFuncs[EDiceResult.Fail].Count; i++)
                    {
                        await resultFuncs[EDiceResult.Fail][i]
                            .Enter(item, infoData, source, targets);
                    }
                }
            }
        }

        /// <summary>
        /// 特质判定执行
        /// </summary>
        /// <param name="resultFuncs"></param>
        /// <param name="result"></param>
        /// <param name="trait"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public async static Task ResultAction(this Dictionary<EDiceResult, List<MOD.TraitEvent.BaseTraitOption>> resultFuncs,
            EDiceResult result, RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Trait options are run with Active rather than Enter, and the params array is
            // forwarded unchanged to every option. Selection follows the same order as the item
            // overload: exact list first, then Success by GetLevel rank, then Fail.
            if (result == EDiceResult.None)
            {
                return;
            }

            if (resultFuncs.ContainsKey(result))
            {
                for (int i = 0; i < resultFuncs[result].Count; i++)
                {
                    await resultFuncs[result][i].Active(role, trait, param);
                }
            }
            else if (result == EDiceResult.GreatSuccess && resultFuncs.ContainsKey(EDiceResult.GreatSuccess))
            {
                for (int i = 0; i < resultFuncs[EDiceResult.GreatSuccess].Count; i++)
                {
                    await resultFuncs[EDiceResult.GreatSuccess][i].Active(role, trait, param);
                }
            }
            else if (GetLevel(result) >= GetLevel(EDiceResult.Success)) //大成功能触发成功的结果
            {
                if (resultFuncs.ContainsKey(EDiceResult.Success))
                {
                    for (int i = 0; i < resultFuncs[EDiceResult.Success].Count; i++)
                    {
                        await resultFuncs[EDiceResult.Success][i].Active(role, trait, param);
                    }
                }
            }
            else if (result == EDiceResult.GreatFail && resultFuncs.ContainsKey(EDiceResult.GreatFail))
            {
                for (int i = 0; i < resultFuncs[EDiceResult.GreatFail].Count; i++)
                {
                    await resultFuncs[EDiceResult.GreatFail][i].Active(role, trait, param);
                }
            }
            else //普通失败大失败都触发
            {
                if (resultFuncs.ContainsKey(EDiceResult.Fail))
                {
                    for (int i = 0; i < resultFuncs[EDiceResult.Fail].Count; i++)
                    {
                        await resultFuncs[EDiceResult.Fail][i].Active(role, trait, param);
                    }
                }
            }
        }

    #endregion

    /// <summary>
    /// 获取骰子值
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public  static DiceVariableData GetDiceData(this BattleRole role, EDiceValueType type, int value)
    {
        // Reads the dice value that type and value point at. value is cast to the enum type the
        // branch needs, so it means a skill type, a hero attribute or an extra attribute depending
        // on type. Types without a case, and lookups that find nothing, return the fresh
        // DiceVariableData created below.
        DiceVariableData diceData = new DiceVariableData();
        switch (type)
        {
            case EDiceValueType.Skill:
            case EDiceValueType.Unite:
                // Skill and Unite both search the role's skills for the first entry whose
                // SkillType, as an int, equals value. With no match the fresh default is kept.
                var skillData = role.Data.RoleSkills.Find(o => (int)o.SkillType == value);
                if (skillData != null)
                {
                    diceData = skillData.SkillValue;
                }

                break;

            case EDiceValueType.Attr:
                // Attr reads the attribute dictionary directly by the cast key, with no existence
                // check.
                diceData = role.Data.Attribute.AttrDict[(EHeroAttribute)value];
                break;

            case EDiceValueType.ExtraAttr: //额外属性
                var extraAttr = (ERoleExtraAttribute)value;
                // Only CurrentSan and Dodge have dice here; any other extra attribute keeps the
                // fresh default.
                if (extraAttr == ERoleExtraAttribute.CurrentSan)
                {
                    diceData = role.Data.CurrentSanExDice;
                }
                else if (extraAttr == ERoleExtraAttribute.Dodge)
                {
                    diceData = role.Data.DodgeExDice;
                }

                break;

            case EDiceValueType.Custom:
                // Custom ignores value and always returns the role's common dice.
                diceData = role.Data.CommonExDice;
                break;
        }

        return diceData;
    }

}
