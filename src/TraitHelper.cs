/*
 * Extension methods that add, remove, query and fire character traits held in a role's Traits
 * list, with configs looked up through ResManager's TraitFactory. AddTrait and RemoveTrait keep
 * game records, change popups and the crazy-buff layers in step with that list, and the
 * TriggerTrait family walks the list in order, awaiting each trait's handler before the next.
 * Crazy traits have their own path: WakeCrazyTrait wakes a random sleepy one, recomputes the crazy
 * buff layers, resets San and checks a Steam achievement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using Sirenix.Utilities;
using GamePlayEvent.Record;

public static class TraitHelper
{
    /// <summary>
    /// Forwards to the RoleData overload; does nothing when the battle role has no data.
    /// </summary>
    public static async Task AddTrait(this Game.BattleRole role, int id, bool showChangeInfo = true, bool isAddrecord = false,bool defaultSleep = false, bool isInitTrait = false)
    {
        if (role == null || role.Data == null) return;
        await AddTrait(role.Data, id, showChangeInfo, isAddrecord, defaultSleep, isInitTrait);
    }
    /// <summary>
    /// 给角色添加特质
    /// </summary>
    /// <param name="role"></param>
    /// <param name="id"></param>
    /// <param name="showChangeInfo"></param>
    /// <param name="isAddRecord"></param>
    public static async Task AddTrait(this RoleData role, int id, bool showChangeInfo = true, bool isAddRecord = false,bool defaultSleep = false, bool isInitTrait = false)
    {
        if (role == null || role.Traits == null) return;

        // An unknown id logs an error and adds nothing.
        MOD.TraitData config = Singleton<ResManager>.Instance.TraitFactory.Find(id);
        if (config == null)
        {
            Debug.LogError("错误的人物特质Id 需要进行处理:" + role.Name + "特质:" + id);
            return;
        }

        // A non-repeatable trait already held stops here, before any game record is written.
        if (!config.CanRepeate)
        {
            MOD_Dynamic_Trait m = role.GetTraitData(id);
            if (m != null)
            {
                GameHelper.MyDebug("已有不可重复添加的相同特质:" + id + " " + m.Name,5);
                return;
            }
        }

        // The record is written before the trait is installed, and only while a GameWorld exists
        // and isAddRecord is set.
        if(Singleton<GameWorld>.HasInstance && isAddRecord)
            Singleton<GameRecordManager>.Instance.AddGameRecord(id);

        MOD_Dynamic_Trait trait = null;
        // A repeatable trait already held is not added again: its RepeatCount goes up, its
        // CreateEvent fires again and it is put to sleep or woken according to defaultSleep; its
        // IsInitGet flag is left as it was.
        if (config.CanRepeate)
        {
            MOD_Dynamic_Trait m = role.GetTraitData(id);
            if (m != null)
            {
                m.RepeatCount++;

                if (m.Config != null && m.Config.CreateEvent != null)
                    await m.Config.CreateEvent.SetActive(true, role, m);

                if (defaultSleep)
                    await m.SleepTrait();
                else
                    await m.AwakeTrait(false, true, true);

                trait = m;
            }
            else
            {
                trait = new MOD_Dynamic_Trait();
                await trait.Install(role, config, defaultSleep);
                trait.IsInitGet = isInitTrait;
                role.Traits.Add(trait);
            }
        }
        else
        {
            // A fresh trait is installed, with defaultSleep passed to Install, before it joins
            // role.Traits.
            trait = new MOD_Dynamic_Trait();
            await trait.Install(role, config, defaultSleep);
            trait.IsInitGet = isInitTrait;
            role.Traits.Add(trait);
        }
        //需要显示信息 在初始化流程中不会弹出
        if (Singleton<GameWorld>.HasInstance && showChangeInfo && Singleton<GameWorld>.Instance.GameInstance.IsInitOver)
        {
            ChangeInfoData changeInfoData = new ChangeInfoData();
            changeInfoData.SetDefaultTitleStr(EChangeType.Speciality);
            // The popup is awaited, so AddTrait does not finish until Open returns.
            changeInfoData.CreatSpecData(id);

            await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeInfoData);
        }

        //如果是经验特质 需要触发检查消除操作
        if (config.Type == MOD.ETraitType.Experience)
        {
            // Experience traits raise AddExperience with the owning battle role and the trait
            // instance, which for a repeat is the existing one.
            await Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_GamePlay>(EGameEvent_GamePlay.AddExperience, role.Role,trait);
        }
    }

    public static async Task RemoveTrait(this Game.BattleRole role, int id)
    {
        if (role == null || role.Data == null || role.Data.Traits == null) return;

        // The trait is found by config id, so for a repeatable trait the whole entry goes,
        // whatever its RepeatCount.
        MOD_Dynamic_Trait trait = role.GetTraitData(id);
        if (trait != null)
        {
            // Game records are cleared only for hero roles while a GameWorld exists.
            if (Singleton<GameWorld>.HasInstance && role.IsHero)
                Singleton<GameRecordManager>.Instance.RemoveTraitRecord(id);

            // OnRemoveTrait runs while the trait is still in the list; the crazy-buff recount
            // comes after removal so the removed trait is not counted.
            await trait.OnRemoveTrait();
            role.Data.Traits.Remove(trait);

            if (trait.Config != null && trait.Config.Type == MOD.ETraitType.Crazy)
                await UpdateCrazyBuffLayerByWakeCrazyTraitCount(role);
        }
    }
    public static async Task RemoveTrait(this RoleData role, int id)
    {
        if (role == null || role.Traits == null) return;

        MOD_Dynamic_Trait trait = role.GetTraitData(id);
        if (trait != null)
        {
            // Same flow as the battle-role overload; when role.Role is null the record is kept and
            // the crazy-buff update returns at its null check.
            if (Singleton<GameWorld>.HasInstance && role.Role != null && role.Role.IsHero)
                Singleton<GameRecordManager>.Instance.RemoveTraitRecord(id);

            await trait.OnRemoveTrait();
            role.Traits.Remove(trait);

            if (trait.Config != null && trait.Config.Type == MOD.ETraitType.Crazy)
                await UpdateCrazyBuffLayerByWakeCrazyTraitCount(role.Role);
        }
    }

    #region 游戏事件触发

    public static async Task TriggerTrait(this Game.BattleRole role, EGameEvent_GamePlay eventId, params object[] param)
    {
        if (role == null || role.Data == null || role.Data.Traits == null) return;

        // Count is re-read on every pass, so a trait appended by a handler during this walk is
        // also triggered; each handler finishes before the next starts.
        int i = 0;
        while (i < role.Data.Traits.Count)
        {
            await role.Data.Traits[i].TriggerTrait(eventId, param);
            i++;
        }
    }

    public static async Task TriggerTrait(this Game.BattleRole role, EGameEvent_Role eventId, params object[] param)
    {
        if (role == null || role.Data == null || role.Data.Traits == null) return;

        // Same sequential walk as the gameplay-event overload, for role events.
        int i = 0;
        while (i < role.Data.Traits.Count)
        {
            await role.Data.Traits[i].TriggerTrait(eventId, param);
            i++;
        }
    }

    public static async Task TriggerTrait(this Game.BattleRole role, EGameEvent_Time eventId, params object[] param)
    {
        if (role == null || role.Data == null || role.Data.Traits == null) return;

        int i = 0;
        while (i < role.Data.Traits.Count)
        {
            await role.Data.Traits[i].TriggerTrait(eventId, param);
            i++;
        }
    }
    #endregion
    /// <summary>
    /// 触发觉悟角色相关的特质效果
    /// </summary>
    /// <param name="role"></param>
    /// <param name="trigger"></param>
    /// <param name="exploreSkillId"></param>
    /// <param name="battleSkillId"></param>
    /// <param name="isRelationTriggerBattle"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    public static async Task TriggerConceptTrait(this Game.BattleRole role, MOD.EConceptTraitTrigger trigger, int exploreSkillId = 0, int battleSkillId = 0,
        bool isRelationTriggerBattle = false, params object[] param) //战斗时的羁绊,其合并特质会触发探索阶段的羁绊，用一个bool类型判断
    {
        if (role == null || role.Data == null || role.Data.Traits == null) 
            return;

        //如果真理干员处于流落者状态中，那么就不会触发它的所有觉悟角色的效果
        if (!role.CanTriggerConceptTraitEffect())
            return;

        int i = 0;
        while (i < role.Data.Traits.Count)
        {
            // Each trait receives the trigger, both skill ids and the bond flag, in list order.
            await role.Data.Traits[i].TriggerConceptTraitEffect(trigger, exploreSkillId, battleSkillId, isRelationTriggerBattle);
            i++;
        }
    }

    public static async Task WakeTrait(this Game.BattleRole role, int id)
    {
        if (role == null) return;

        // Both WakeTrait and SleepTrait silently ignore an id the role does not hold.
        MOD_Dynamic_Trait trait = role.GetTraitData(id);
        if (trait == null) return;

        await trait.AwakeTrait();
    }

    public static async Task SleepTrait(this Game.BattleRole role, int id)
    {
        if (role == null) return;

        MOD_Dynamic_Trait trait = role.GetTraitData(id);
        if (trait == null) return;

        await trait.SleepTrait();
    }

    /// <summary>
    /// 清除觉悟角色（特质）相关的记录
    /// </summary>
    /// <param name="role"></param>
    public static void ClearConceptTraitRecords(this Game.BattleRole role)
    {
        if (role == null || role.Data == null || role.Data.Traits == null) return;

        // Clears the concept trigger record on every trait, regardless of type.
        for(int i = 0; i < role.Data.Traits.Count; i++)
        {
            role.Data.Traits[i].ClearConceptTriggerRecord();
        }
    }

    public static MOD_Dynamic_Trait GetTraitData(this RoleData role, int id)
    {
        if (role == null || role.Traits == null) return null;

        // Returns the first trait whose config Id matches; traits without a config are skipped,
        // and a missing list gives null.
        return role.Traits.Find(o => o.Config != null && o.Config.Id == id);
    }

    public static MOD_Dynamic_Trait GetTraitData(this Game.BattleRole role, int id)
    {
        // Returns null when the battle role has no data.
        if (role == null || role.Data == null) return null;

        return role.Data.GetTraitData(id);
    }

    /// <summary>
    /// Lets an int id be resolved to its config directly, as in id.GetTraitConfig().
    /// </summary>
    public static MOD.TraitData GetTraitConfig(this int id)
    {
        return Singleton<ResManager>.Instance.TraitFactory.Find(id);
    }

    public static MOD_Dynamic_Trait GetTraitData(this string sourceKey, Game.BattleRole role)
    {
        // Reads role.Data and defers to the RoleData overload.
        return sourceKey.GetTraitData(role.Data);
    }

    public static MOD_Dynamic_Trait GetTraitData(this string sourceKey, RoleData role)
    {
        // Matches on SourceKey rather than config id and returns the first hit or null.
        return role.Traits.Find(o =>o.SourceKey == sourceKey);  
    }

    //特质效果根据时间触发
    public static async Task OnTrigger(this List<MOD.TraitEvent.BaseTraitOption> opts, RoleData role, MOD_Dynamic_Trait trait, params object[] param)
    {
        // Options run one after another, each awaited, in list order.
        int i = 0;
        while (i < opts.Count)
        {
            await opts[i].Active(role, trait, param);
            i++;
        }
    }

    //各种触发方式符合，判断是否满足条件
    public static bool OnCheck(this List<MOD.TraitEvent.BaseTraitCheck> checks, RoleData role, MOD_Dynamic_Trait trait, bool anyReach, params object[] param)
    {
        // Every check is evaluated with no early exit, so each IsReach runs. With anyReach at
        // least one pass is needed, without it all must pass: for checks giving true and false,
        // anyReach yields true and otherwise false. An empty list gives false with anyReach and
        // true without.
        bool result = true;
        bool anything = false;

        for(int i = 0; i < checks.Count; i++)
        {
            if (checks[i].IsReach(role, trait, param))
                anything = true;
            else
                result = false;
        }

        if (anyReach)
            return anything;
        else
            return result;
    }

    /// <summary>
    /// 角色是否拥有指定类型的特质
    /// </summary>
    /// <param name="role"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool HaveTrait(this Game.BattleRole role, MOD.ETraitType type)
    {
        if (role == null || role.Data == null) return false;
        return role.Data.Traits.Find(o => o.Config.Type == type) != null;
    }

    /// <summary>
    /// 角色是否拥有指定id的特质
    /// </summary>
    /// <param name="role"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool HaveTrait(this Game.BattleRole role, int id)
    {
        if (role == null || role.Data == null) return false;
        // Compares the trait's own Id, skipping traits whose Config is null.
        return role.Data.Traits.Find(o => o.Config != null && o.Id == id) != null;
    }

    /// <summary>
    /// 角色拥有指定类型特质的数量
    /// </summary>
    /// <param name="role"></param>
    /// <param name="type">特质类型 None时返回总数量</param>
    /// <returns></returns>
    public static int GetTraitCount(this Game.BattleRole role, MOD.ETraitType type)
    {
        if (role == null || role.Data == null || role.Data.Traits == null) return 0;

        // None returns the size of the whole list, including traits without a config; any other
        // type counts only traits whose config has that type.
        if (type == ETraitType.None) return role.Data.Traits.Count;

        List<MOD_Dynamic_Trait> list = role.Data.Traits.Where(o => o.Config != null && o.Config.Type == type)
            .ToList();

        if (list != null) return list.Count;

        return 0;
    }

    //唤醒疯狂特质
    public static async Task WakeCrazyTrait(this Game.BattleRole role)
    {
        if (role == null || role.Data == null || role.Data.Traits == null)
            return;

        // Only the scene's hero can wake a crazy trait.
        if (role != BattleHelper.SceneHeroInfo)
            return;

        bool enableSanRecover = true; //用来判断是否可以进行后续的san值结算逻辑
        MOD_Dynamic_Trait wakeTrait = null;
        List<MOD_Dynamic_Trait> currentRoleCrazyTraitList = role.Data.Traits.Where(o => o.IsCrazyTrait).ToList();
        List<MOD.TraitData> allCrazyTraitList = Singleton<ResManager>.Instance.TraitFactory.Traits.Where(o => o.Type == MOD.ETraitType.Crazy).ToList();
        List<MOD_Dynamic_Trait> sleepTraitList = currentRoleCrazyTraitList.Where(o => o.CurrentState == ETraitState.Sleepy).ToList();
        // One sleepy crazy trait is picked at random and woken; with none sleepy, nothing else in
        // the method runs.
        if(sleepTraitList.Count > 0)
        {
            int randomIndex = BattleHelper.RandomRange(0, sleepTraitList.Count);
            MOD_Dynamic_Trait trait = sleepTraitList[randomIndex];
            await trait.AwakeTrait(false, false, false);
            wakeTrait = trait;
        }
        else
            enableSanRecover = false;

        if(enableSanRecover)
        {
            await TraitHelper.UpdateCrazyBuffLayerByWakeCrazyTraitCount(role);

            //恢复san值
            int temp = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
            // San is set to the configured recovery value by adding the difference: current 20
            // with a value of 50 adds 30, current 60 adds -10, and equal values skip the change.
            int count = BattleConfig.Instance.CrazyTraitRecoverSan - temp;
            if (count != 0)
                await role.Data.ChangeAttr(true, new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentSan, count.ToString()));

            if(wakeTrait != null && wakeTrait.Config != null && wakeTrait.Config.Localization_Name != null)
            {
                // The activation hint needs a localized name and only shows in battle or module
                // exploration.
                if(BattleHelper.IsInBattle || BattleHelper.IsInModuleExplore)
                {
                    string tip = string.Format(Singleton<LocalizationHandler>.Instance.GetValue("疯狂特质激活提示"), wakeTrait.Config.Localization_Name.GetValue());
                    await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(tip);
                }
            }

            // The achievement check runs after the wake so the new trait is counted, then
            // AfterCrazyTraitWake buffs fire.
            CheckCrazyTraitWakeAchievements(role.Data);

            await role.TriggerBuffs(EBuffTriggerType.AfterCrazyTraitWake);
        }
    }
    /// <summary>
    /// 触发疯狂特质的效果
    /// </summary>
    /// <param name="role"></param>
    /// <param name="trigger">疯狂特质的触发时机</param>
    /// <param name="specificTraitId">指定触发的特质的id</param>
    /// <param name="param"></param>
    /// <returns></returns>
    public static async Task TriggerCrazyTrait(this Game.BattleRole role, MOD.ECrazyTraitTrigger trigger, int specificTraitId = 0, params object[] param)
    {
        if (role == null || role.Data == null || role.Data.Traits == null)
            return;

        // A positive specificTraitId triggers only that trait, and nothing if the role lacks it;
        // zero or below triggers every trait in list order.
        if(specificTraitId > 0)
        {
            MOD_Dynamic_Trait specificTrait = role.GetTraitData(specificTraitId);
            if(specificTrait != null)
            {
                await specificTrait.TriggerCrazyTraitEffect(trigger, param);
            }
        }
        else
        {
            for (int i = 0; i < role.Data.Traits.Count; i++)
            {
                await role.Data.Traits[i].TriggerCrazyTraitEffect(trigger, param);
            }
        }
    }

    //更具唤醒的疯狂特质数量加buff层数
    public static async Task UpdateCrazyBuffLayerByWakeCrazyTraitCount(Game.BattleRole role)
    {
        if (role == null || role.Data == null)
            return;

        //提前清除疯狂状态的层数
        await BuffHelper.RemoveBuff(role, GameConstants.CRAZY_BUFF_ID);

        if (BattleHelper.IsInHall)//在大厅内，玩家并没有结算疯狂buff的接口，就不进行处理了
            return;

        List<MOD_Dynamic_Trait> allCurrentWakeCrazyTrait = role.Data.Traits.Where(o => o.IsCrazyTrait && o.CurrentState == ETraitState.Wake).ToList();
        int addBuffCount = 0;
        // Layers by woken crazy traits: 0 to 2 gives none, 3 to 5 one, 6 to 8 two, 9 or more
        // three; with 7 woken, AddBuff is called twice.
        if (allCurrentWakeCrazyTrait.Count >= 3 && allCurrentWakeCrazyTrait.Count < 6)
            addBuffCount = 1;
        else if (allCurrentWakeCrazyTrait.Count >= 6 && allCurrentWakeCrazyTrait.Count < 9)
            addBuffCount = 2;
        else if (allCurrentWakeCrazyTrait.Count >= 9)
            addBuffCount = 3;

        if(addBuffCount > 0)
        {
            for (int i = 0; i < addBuffCount; i++)
                await BuffHelper.AddBuff(role, role, GameConstants.CRAZY_BUFF_ID);
        }

    }

    //给人物添加特质触发的计数值
    public static void AddTraitTriggerCount(this RoleData role, int traitId)
    {
        // Counts are stored per trait id in a map record on the role's map model, and only while
        // the role holds that trait and has a map model.
        if (role != null && role.Role != null && role.Role.HaveTrait(traitId) && role.Role.Model != null && role.Role.Model.MapModel != null)
        {
            MapRecordValue value = RecordHelper.SaveRecord($"trait_trigger_count_{traitId}", ERecordType.Element, role.Role.Model.MapModel);
            value.Count++;
        }
    }
    public static int GetTraitTriggerCount(this RoleData role, int traitId)
    {
        // Returns 0 when the role no longer holds the trait, even if a count was saved, or when no
        // record exists.
        if (role != null && role.Role != null && role.Role.HaveTrait(traitId) && role.Role.Model != null && role.Role.Model.MapModel != null)
        {
            MapRecordValue value = RecordHelper.LoadRecord($"trait_trigger_count_{traitId}", ERecordType.Element, role.Role.Model.MapModel);
            if (value != null)
                return value.Count;
        }

        return 0;
    }
    public static void CheckCrazyTraitWakeAchievements(RoleData role)
    {
        if (role == null)
            return;

        // Only investigators qualify; the unlock goes through Steam only when the achievement
        // config is found and the Steam manager has initialised.
        if (role.RoleType != ERoleType.Investigator)
            return;

        List<MOD_Dynamic_Trait> allCurrentWakeCrazyTrait = role.Traits.Where(o => o.IsCrazyTrait && o.CurrentState == ETraitState.Wake).ToList();
        if(allCurrentWakeCrazyTrait.Count >= 10) //唤醒10个疯狂特性的成就 
        {
            MOD.GameAchievementTableData config = Singleton<ResManager>.Instance.GameAchievementList.Find(o => o.Id == GameConstants.WAKE_CRAZY_TRAIT_COUNT_10);
            if(config != null)
            {
                if (MonoSingleton<SteamRuntimeManager>.HasInstance && MonoSingleton<SteamRuntimeManager>.Instance.SteamManagerInitialized)
                {
                    MonoSingleton<SteamRuntimeManager>.Instance.UnlockAchievement(config.SteamId);
                }
            }
        }
    }

    /// <summary>
    /// 一些觉悟角色的效果(或者对觉悟角色的调用)，处于流落者状态中是不可以触发的
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public static bool CanTriggerConceptTraitEffect(this Game.BattleRole role)
    {
        // Holding the homeless trait blocks concept effects; a null role returns true.
        if(role != null && role.HaveTrait(GameConstants.HOMELESS_TRAIT_ID))
            return false;

        return true;
    }
}
