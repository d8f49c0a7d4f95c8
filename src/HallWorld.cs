/*
 * Keeps the persistent hub state (module list, role and partner libraries, mythical items,
 * tutorial records and the space point balance, all held in one GameHallData) and drives the moves
 * between the hub world and a module run. Init loads the hall data through SaveManager, then
 * reconciles each list against the current configuration factories. EnterGame then uses guide
 * progress, the abnormal-exit flag and the existing saves to choose between loading a save,
 * opening a picker panel or installing the hub. Entering a module sets the current module key,
 * builds the party with InitRoleList and its item helpers, and hands off to the launcher.
 * FinishModule and FreshLibRole fold the run's results back into the library role. While a
 * CreatorProjectManager instance exists, the current module key and current role read and write
 * separate editor fields, so editor test runs do not touch the player's selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Events;

//主神空间
public class HallWorld : Singleton<HallWorld>
{
    //判定是否在副本中
    public bool IsInModule;
    //主神空间实例
    public HallWorldInstance HallInstance;
    //是否正在退出
    public bool IsUninstalling;
    //启动判定标识位
    public bool IsEnter;
    //启动游戏判定标识位
    public bool IsStart;
    /// <summary>
    /// Single container for everything the hub persists; SaveManager.LoadHallData is expected to
    /// fill it before the Fresh methods in Init read its lists, and most methods here dereference
    /// its members without null checks.
    /// </summary>
    public GameHallData HallData = new GameHallData();
    //当前模组Key
    public string CurrentModuleKey
    {
        // The editor key and the player's selected key are kept apart; the presence of a
        // CreatorProjectManager instance picks which one is read, and the setter uses the same
        // test so reads and writes stay paired.
        get
        {
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                return HallData.HallModule.EditorModuleKey;
            }

            return HallData.HallModule.SelectModuleKey;
        }
        set
        {
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                HallData.HallModule.EditorModuleKey = value;
            }
            else
            {
                HallData.HallModule.SelectModuleKey = value;
            }
        }
    }
    //当前角色key
    public RoleSaveData CurrentRole
    {
        // Same split as the module key: with a creator instance present the editor save slot is
        // used, otherwise the player's role save, so clearing the current role in the editor
        // leaves the player's selection alone.
        get
        {
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                return HallData.EditorSave;
            }

            return HallData.RoleSave;
        }
        set
        {
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                HallData.EditorSave = value;
            }
            else
            {
                HallData.RoleSave = value;
            }
        }
    }
    
    //所有模组信息
    public List<StoryModuleData> AllModules
    {
        // Returns the live list, not a copy, so callers that add or remove entries change the
        // persisted hall data directly.
        get { return HallData.HallModule.StoryModules; }
    }

    //所有角色
    public List<RoleLibraryData> ALLRole
    {
        // Builds a fresh list on each read: all library roles first, then only the partners whose
        // Unlock flag is set, so locked partners never show up here.
        get
        {
            List<RoleLibraryData> roles = new List<RoleLibraryData>();
            roles.AddRange(HallData.HallLibrary.LibraryRoles);

            for (int i = 0; i < HallData.PartnerData.LibraryPartners.Count; i++)
            {
                var partner = HallData.PartnerData.LibraryPartners[i];
                if (partner.Unlock)
                {
                    roles.Add(partner);
                }
            }
            
            return roles;
        }
    }
    
    /// <summary>
    /// Remembered by RunEditorGame so that RestartGame can rerun the same editor test without the
    /// caller passing the config again.
    /// </summary>
    private StoryModuleData _testModule;
    private RTE_TestConfig _testConfig;
    
    //进入游戏
    public async Task EnterGame(bool skipTutorial = false)
    {
        // Re-entry guard: a second call while the first is still awaiting dialogs or loads returns
        // at once. Every path below resets the flag before leaving, including the catch block.
        if (IsEnter)
        {
            return;
        }

        IsEnter = true;

        try
        {
            // The tutorial prompt is offered only on a fresh profile (see EnterTutorialCheck) and
            // only when the caller did not ask to skip it, as QuitFromTutorialModule does.
            if (!skipTutorial)
            {
                if (EnterTutorialCheck())
                {
                    bool enterTutorial = false;
                    // The confirm callback only sets a local flag; the decision is read after the
                    // await, once the dialog has closed.
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(
                        "在游戏开始前,是否要进入教程关卡?(你可以在需要时从时空神殿中再次进入教程关卡)?", "确认", "取消",
                        () => { enterTutorial = true; },
                        null, true, true, true);

                    if (enterTutorial)
                    {
                        // If no module is marked as tutorial, the code falls through to the normal
                        // start flow below instead of returning.
                        var tutorialData = HallData.HallModule.StoryModules.Find(o => o.IsTutorial);
    
                        if (tutorialData != null)
                        {
                            EnterModule(true, tutorialData.Key);
                            // Waits one frame after starting the tutorial module before clearing
                            // the guard, so a repeat call in the same frame is still rejected.
                            await new WaitForEndOfFrame();
                            IsEnter = false;
                            return;
                        }
                    }
                }
            }

            //无论是否完成，都会重置误会值（读档就相当于重头开始）
            if (!GuideModuleCompleteCheck())
            {
                HallData.SpacePoint = BattleConfig.Instance.SpacePointValue;
                // The guide module is looked up by its IsGuide flag; when the current key differs
                // from it, the module save data is cleared and the guide becomes the current
                // module, so a first launch always starts inside the guide.
                var module = HallData.HallModule.StoryModules.Find(o => o.IsGuide);
                //第一次进入游戏
                if (CurrentModuleKey != module.Key)
                {
                    ClearModuleSaveData();
                    SetModuleKey(module.Key);
                }

                // With no auto save the loading screen is closed and a panel takes over: the
                // module chooser if there is no manual save either, otherwise the save list.
                if (!Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(isAutoSave: true))
                {
                    PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();

                    if (!Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(isAutoSave: false))
                    {
                        PrefabSingleton<UIChooseModulePanel>.Instance.Open(true);
                    }
                    else
                    {
                        //如果还存在手动存档记录则打开读档界面选择存档
                        PrefabSingleton<UISavePanel>.Instance.Open(true, false);
                    }
                }
                else
                {
                    // An auto save exists, so it is loaded directly and no panel is shown.
                    Singleton<SaveManager>.Instance.LoadExitSave();
                }

                IsEnter = false;
            }
            else
            {
                //在模组场景
                if (QuitStateCheck())
                {
                    //头顶自动存档，需要读档
                    if (Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(true))
                    {
                        // The previous session ended inside a module, and its auto save takes
                        // priority over any manual save.
                        Singleton<SaveManager>.Instance.LoadExitSave();
                    }
                    //既没有自动存档也没有手动存档则直接进入主神空间
                    else if (!Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(false))
                    {
                        // With no save of any kind there is nothing to resume, so the hub is
                        // installed straight away.
                        await Singleton<SaveManager>.Instance.LoadHallWorld(false);
                    }
                    else
                    {
                        //打开读档界面由玩家选择是否从主神空间开始
                        PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
                        // Only manual saves exist, so the player picks one from the save panel;
                        // the second argument differs from the guide branch above.
                        PrefabSingleton<UISavePanel>.Instance.Open(true, true);
                    }
                }
                else
                {
                    // Normal exit last time: the game goes straight to the hub.
                    await Singleton<SaveManager>.Instance.LoadHallWorld(false);
                }

                IsEnter = false;
            }
        }
        catch
        {
            // Any exception from dialogs, save checks or loads is swallowed here; the only effect
            // is that the guard is released so EnterGame can be called again.
            IsEnter = false;
        }
    }

    //进入主神空间
    public async Task Install(bool clearRoom = false)
    {
        // Install always discards the previous instance, while Reload reuses it; both then run the
        // same setup.
        HallInstance = new HallWorldInstance();
        await this.Reload(clearRoom);
    }
    //重载主神空间
    public async Task Reload(bool clearRoom = false)
    {
        // Clears the flag so a reload that follows an interrupted UnInstall is not treated as
        // still unloading.
        IsUninstalling = false;

        if (HallInstance == null)
        {
            HallInstance = new HallWorldInstance();
        }
        // The module record is created lazily so the hub instance always has one before Install
        // reads its data.
        if (HallInstance.ModuleRecord == null)
        {
            HallInstance.ModuleRecord = new HallModuleRecordData_01();
        }
        // The hub is installed as a world under the fixed module key string shown, with the
        // instance's own record data; clearRoom is passed through unchanged.
        await HallInstance.Install<HallWorldRecord>(new GameWorldCreateInfo()
        {
            ModuleKey = "主神空间",
            RecordData = HallInstance.Data,
            ClearRoom = clearRoom
        });
        //打开主神空间UI
        if (BattleHelper.MapHero != null)
        {
            // The hero stays hidden while the personal room or star sky panel is open, so
            // returning to the hub under those panels does not pop the hero into view.
            await BattleHelper.MapHero.SetActive(!PrefabSingleton<UIPersonRoomPanel>.Instance.IsOpen &&
                                          !PrefabSingleton<UIStarSkyPanel>.Instance.IsOpen);
        }

        //刷新角色类型解锁记录
        UpdateLibRoleCareerUnlockRecord();

        // UI order matters: the team info panel is closed before the hub panel opens and the map
        // panel is activated.
        PrefabSingleton<UITeamInfoPanel>.Instance.Close();
        PrefabSingleton<UIHallPanel>.Instance.Open();
        PrefabSingleton<UIMapPanel>.Instance.SetActive(true);
    }

    /// <summary>
    /// async void, so callers cannot await it and any exception is not returned to them. The two
    /// guards make a repeat call during an unload, or a call before any Install, a no-op.
    /// </summary>
    public async void UnInstall()
    {
        if (IsUninstalling)
        {
            return;
        }

        if (HallInstance == null)
        {
            return;
        }
        
        // Set before the first await and cleared only after the hub instance finishes unloading;
        // an exception in between leaves it set until the next Reload clears it.
        IsUninstalling = true;

        //清空所有buff
        if (BattleHelper.SceneHeroData != null)
        {
            // Buffs on the scene hero are cleared before the hub world itself is torn down.
            await BattleHelper.SceneHeroData.ClearAllBuff();
        }
        await HallInstance.UnInstall();
        IsUninstalling = false;
    }

    //初始化游戏信息
    public async Task Init(bool startGame = false)
    {
        // The save path prefix is updated first because LoadHallData reads from that path; all the
        // Fresh calls below then work on the loaded HallData.
        await Singleton<SaveManager>.Instance.UpdateSavePathPrefix();
        await Singleton<SaveManager>.Instance.LoadHallData();

        //刷新模组基础信息
        FreshModule();
        //刷新教程记录
        FreshTutorialList();
        //刷新角色
        FreshLibRole();
        FreshLibPartner();
        //刷新独立道具
        FreshLibMythical();
    }

    //进入模组角色
    public BattlePlayerRole InitEnterModuleRole()
    {
        // Builds the battle role that enters a module. Normal modules start from the current
        // library role, while prefab modules replace it with a role built from the module's
        // configured prefab role id.
        var playerRole = new BattlePlayerRole();
        var lib = GetLibRole();
        var module = BattleHelper.CurModule;

        // For prefab modules the library role is ignored entirely, so the call works even when no
        // current role exists.
        if (module.IsPrefab)
        {
            lib = new RoleLibraryData();
            lib.BaseData = new HeroRoleData();
            lib.BaseData.LoadConfigData(module.Config.IntroduceConfig.PrefabRoleId);
        }

        // The library data is passed through GameHelper.Clone before the gold change below, so the
        // entering role gets its own HeroRoleData object.
        HeroRoleData data = GameHelper.Clone(lib.BaseData);

        var needDeposit = true;
        // Rule modules where this library role already holds a fake ending for this key skip the
        // career deposit; every other case receives it.
        if (module.Config.Type == EModuleType.Rule && lib.FakeEndingCheck(module.Key))
        {
            needDeposit = false;
        }

        if (needDeposit)
        {
            CareerData career = Singleton<ResManager>.Instance.CareerFactory.Find(data.ProfessionId);
            if (career != null)
            {
                // Career coin is added on top of the role's gold, e.g. 100 gold with a career coin
                // of 40 enters with 140. If the profession id has no career config, gold is left
                // unchanged.
                data.Gold = data.Gold + career.Coin;
            }
        }
        playerRole.HeroData = data;
        playerRole.Install(true);
        return playerRole;
    }

    /// <summary>
    /// 清除模组存档
    /// </summary>
    /// <param name="resetModuleKey">是否重置模组key</param>
    public void ClearModuleSaveData(bool resetModuleKey = true)
    {
        // Clears the teammate selection and the role save file, sets the module key to empty
        // through SetModuleKey, then clears the current role.
        EnterModuleTeammateDatas.Clear();
        //删除角色存档
        Singleton<SaveManager>.Instance.DeleteRoleSaveData();        
        // Goes through SetModuleKey, so the previous module's progress is reset to UnProgress
        // unless it is already finished.
        SetModuleKey("");
        ClearCurrrentRole();
    }
    //设置当前模组key
    public void SetModuleKey(string key, bool isReset = false)
    {
        // 设置模组进度为未开始
        string lastModuleKey = CurrentModuleKey;
        // Both lookups happen before the key changes, because the progress updates below need the
        // old and the new module records.
        StoryModuleData lastModuleData = HallData.HallModule.StoryModules.Find(o => o.Key == lastModuleKey);

        StoryModuleData newModuleData = HallData.HallModule.StoryModules.Find(o => o.Key == key);
        // Switching modules: the old module drops back to UnProgress and the role save is deleted,
        // except when the new module is a tutorial or isReset is passed. For example, moving from
        // A to B with no flags resets A and deletes the save, then marks B InProgress.
        if (lastModuleKey != key)
        {
            // Finished modules keep the Finish state whatever key is set; this test appears at
            // each progress write in this method.
            if (lastModuleData != null && lastModuleData.ModuleProgress != EModuleProgressState.Finish)
            {
                lastModuleData.ModuleProgress = EModuleProgressState.UnProgress;
            }

            bool needClearSave = true;
            
            // 如果新模组是引导模组，不清除存档
            if (newModuleData != null && newModuleData.IsTutorial)
            {
                needClearSave = false;
            }

            // BackToHall passes isReset so that switching to a module that still has a save file
            // does not delete the role save.
            if (isReset)
            {
                needClearSave = false;
            }

            if (needClearSave)
            {
                Singleton<SaveManager>.Instance.DeleteRoleSaveData();
            }
        }
        else
        {
            // Setting the same key again only restores InProgress on the current module.
            if (lastModuleData != null && lastModuleData.ModuleProgress != EModuleProgressState.Finish)
            {
                lastModuleData.ModuleProgress = EModuleProgressState.InProgress;
            }
        }
        
        // Written through the property, so the editor slot is used when a creator instance exists.
        CurrentModuleKey = key;

        // Set after the key change; with an empty key, or a key with no module record, no module
        // is marked.
        if (newModuleData != null && newModuleData.ModuleProgress != EModuleProgressState.Finish)
        {
            newModuleData.ModuleProgress = EModuleProgressState.InProgress;
        }
    }
    
    //刷新模组信息
    public void FreshModule()
    {
        // The editor sees every module, while a normal game sees only the game modules; the chosen
        // list is kept in ModuleCfgs.
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            ModuleCfgs = Singleton<ModuleManager>.Instance.GetAllModule();
        }
        else
        {
            ModuleCfgs = Singleton<ModuleManager>.Instance.GetGameModule();
        }
        
        //新增模组
        for (int i = 0; i < ModuleCfgs.Count; i++)
        {
            // First pass adds a StoryModuleData for each configured module that has no record yet;
            // existing records keep their progress and endings.
            var moduleData = HallData.HallModule.StoryModules.Find(o => o.Key == ModuleCfgs[i].ModuleKey);
            if (moduleData == null)
            {
                moduleData = new StoryModuleData();
                moduleData.Install(ModuleCfgs[i].ModuleKey);
                HallData.HallModule.StoryModules.Add(moduleData);
            }
        }
        //计算属性
        for (int i = 0; i < HallData.HallModule.StoryModules.Count; i++)
        {
            var tmpData = HallData.HallModule.StoryModules[i];
            tmpData.Endings.ForEach(o => { o.Fresh(); });
            
            // Second pass recomputes progress from the current key: unfinished modules become
            // InProgress if they are current and UnProgress otherwise.
            if (tmpData.ModuleProgress != EModuleProgressState.Finish)
            {
                if (tmpData.Key != CurrentModuleKey)
                {
                    tmpData.ModuleProgress = EModuleProgressState.UnProgress;
                }
                else
                {
                    tmpData.ModuleProgress = EModuleProgressState.InProgress;
                }
            }
        }
        
        //移除模组
        for (int i = HallData.HallModule.StoryModules.Count - 1; i >= 0; i--)
        {
            // Third pass walks backwards so RemoveAt-style removal does not skip entries; records
            // with no config or marked locked are dropped from the saved list.
            var tmpData = HallData.HallModule.StoryModules[i];
            if (tmpData.Config == null || tmpData.IsLock)
            {
                HallData.HallModule.StoryModules.Remove(tmpData);
            }
        }

        // Sorting comes after removal because the sort key reads Config.ShowOrder, which would
        // throw on a record whose Config is null. The result is a new list assigned back to
        // HallData.
        HallData.HallModule.StoryModules = HallData.HallModule.StoryModules.OrderBy(o => o.Config.ShowOrder)
            .ToList();
        // Reload runs on the final, sorted set only.
        HallData.HallModule.StoryModules.ForEach(o => { o.Reload(); });
    }

    //刷新个人库数据
    public void FreshLibRole()
    {
        // For each library role the experience data is refreshed, then the library role is
        // reloaded and its base data reassigned. The base data reference is taken before Reload,
        // so Reassign runs on the object that was held before reloading.
        List<RoleLibraryData> list = HallData.HallLibrary.LibraryRoles;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Experiences.ForEach(o =>
            {
                o.Data.Fresh();
            });
            HeroRoleData data = list[i].BaseData;
            list[i].Reload();
            // The PlayerPrefs marker is written after the loop finishes, on each call, not only
            // the first.
            data.Reassign();
        }
        //所有角色重新赋值神话物品后再记录
        PlayerPrefs.SetString("RESET_LIBROLE_MYTHICALDATA", "Reset");
    }
    
    //刷新角色库 已有的伙伴
    public void FreshLibPartner()
    {
        // Partner reconciliation runs in three steps: drop partners with no config, add or unlock
        // from config, then apply one-time resets gated by PlayerPrefs keys.
        List<PartnerData> configDatas = Singleton<ResManager>.Instance.PartnerFactory.All;
        
        //移除无效配置的伙伴
        for (int i = HallData.PartnerData.LibraryPartners.Count - 1; i >= 0; i--)
        {
            var tmpPartner = HallData.PartnerData.LibraryPartners[i];
            // Matching is by config id, so a partner whose config entry was removed from the
            // factory is deleted from the saved library.
            var exist = configDatas.Find(o => o.PartnerId == tmpPartner.BaseData.ConfigId);
            if (exist == null)
            {
                HallData.PartnerData.LibraryPartners.Remove(tmpPartner);
            }
        }

        //刷新或添加配置的伙伴
        for (int i = 0; i < configDatas.Count; i++)
        {
            var tmpConfigData = configDatas[i];
            // AddLibraryPartner never duplicates; an existing partner is only unlocked when its
            // config is default-unlocked.
            AddLibraryPartner(tmpConfigData);
        }

        //首次运行时重置伙伴数据
        if (!PlayerPrefs.HasKey("RESET_lIBPARTNER1"))
        {
            // The key is written before the reset loop, so each partner is reset once per device
            // even if the loop later throws.
            PlayerPrefs.SetString("RESET_lIBPARTNER1", "Reset");
            for (int i = 0; i < HallData.PartnerData.LibraryPartners.Count; i++)
            {
                HallData.PartnerData.LibraryPartners[i].Reset();
            }
        }

        //首次运行时需要重置伙伴的神话道具
        bool needInitMythicalItem = false;

        // Same one-time pattern: the flag is captured first and then persisted, so the reset below
        // runs only on the first call that sees the key missing.
        if (!PlayerPrefs.HasKey("RESET_lIBPARTNER1_MythicalItem"))
        {
            needInitMythicalItem = true;
            PlayerPrefs.SetString("RESET_lIBPARTNER1_MythicalItem", "Reset");
        }

        // The head icon is copied from config on every call, so config changes to the icon reach
        // existing partners.
        for (int i = HallData.PartnerData.LibraryPartners.Count - 1; i >= 0; i--)
        {
            var tmpPartner = HallData.PartnerData.LibraryPartners[i];
            if (tmpPartner != null && tmpPartner.BaseData != null)
            {
                //首次运行时重置神话道具
                if (needInitMythicalItem)
                {
                    tmpPartner.ResetMythicalItem(false);
                }

                var partner = configDatas.Find(o => o.PartnerId == tmpPartner.BaseData.ConfigId);
                if (partner != null)
                {
                    tmpPartner.BaseData.Custom_IconReference = partner.HeadCoverIcon;
                }
            }
        }
    }
    
    //刷新神话道具库 移除无效配置并追加默认解锁的神话道具
    public void FreshLibMythical()
    {
        // Owned mythical items whose index no longer exists in the factory are removed, walking
        // backwards so RemoveAt keeps the indexes valid.
        List<MythicalItemData> list = Singleton<ResManager>.Instance.MythicalFactory.All;
        List<MOD_Dynamic_MythicalItem> mList = HallData.HallMythicalData.MythicalItemList;
        for (int i = mList.Count - 1; i >= 0; i--)
        {
            var tmpMythicalData = mList[i];
            var tmpMythicalItem = list.Find(o => o.Index == tmpMythicalData.Index);
            if (tmpMythicalItem == null)
            {
                mList.RemoveAt(i);
            }
        }
        //默认解锁的神话道具追加到玩家拥有的神话道具列表内
        for (int i = 0; i < list.Count; i++)
        {
            var data = list[i];
            // Only config entries with DefaultUnLock are granted; the inner loop checks ownership
            // by index, so an item already owned is not added a second time.
            if (data.DefaultUnLock)
            {
                MOD_Dynamic_MythicalItem item = null;
                for (int j = 0; j < mList.Count; j++)
                {
                    if (mList[j] != null && mList[j].Index == data.Index)
                    {
                        item = mList[j];
                        break;
                    }
                }

                // Nothing is saved here; the additions reach disk with the next hall save.
                if (item == null)
                {
                    var mData = new MOD_Dynamic_MythicalItem();
                    mData.Index = data.Index;
                    HallData.HallMythicalData.MythicalItemList.Add(mData);
                }
            }
        }
    }

    public void FreshTutorialList()
    {
        // Adds a record for each configured tutorial that is missing one; records whose config was
        // removed are kept.
        List<Dynamic_TutorialData> tList = HallData.TutorialRecord.Records;
        List<TutorialData> list = Singleton<ResManager>.Instance.TutorialFactory.All;
        for (int i = 0; i < list.Count; i++)
        {
            // Record Index is matched against the config Id, so the two number spaces must be the
            // same.
            var tmp = tList.Find(o => o.Index == list[i].Id);
            if (tmp == null)
            {
                var data = new Dynamic_TutorialData();
                data.Index = list[i].Id;
                tList.Add(data);
            }
        }
    }

    //设置引导状态
    public void SetTutorialState(int index)
    {
        // Unknown indexes are ignored silently; an index marked complete is never reset to
        // incomplete here.
        var tutorialData = HallData.TutorialRecord.Records.Find(o => o.Index == index);
        if (tutorialData != null)
        {
            tutorialData.IsComplete = true;
        }
    }


    //刷新当前选择的角色
    public void FreshCurrentRole(string key)
    {
        // Creates a new RoleSaveData each time, so any other state on the previous current role
        // object is dropped, not updated.
        var role = new RoleSaveData();
        role.SaveKey = key;
        CurrentRole = role;
    }

    public void ClearCurrrentRole()
    {
        // Through the property, this clears only the slot chosen by creator presence.
        CurrentRole = null;
    }

    //刷新玩家库战斗角色
    public async Task FreshLibRole(EndingExperienceData data, bool realEnding)
    {
        // No current role means nothing to write back, and the method returns before touching the
        // scene hero.
        if (CurrentRole == null)
        {
            return;
        }

        var module = BattleHelper.CurModule;
        // The library role is found by the current role's save key; if either it or the scene hero
        // is missing, nothing is written back.
        var libRole = GetLibRole(CurrentRole.SaveKey);
        var hero = BattleHelper.SceneHeroData;

        if (hero != null && libRole != null)
        {
            // Hero data is cleared first. On a real ending the cleared hero is then cloned over
            // the library role's base data, so the module's gains carry into the library.
            await hero.ClearData();
            if (realEnding)
            {
                //先把数据赋值回去
                libRole.BaseData = GameHelper.Clone(hero);
            }
            //回复幕间时间
            //模组数据为空时按探索模组的恢复时间
            if (module == null)
            {
                // With no current module the exploration recovery time is used; a text module uses
                // its own setting.
                libRole.BaseData.SetInterludeTimePoint(BattleConfig.Instance.InterludeRecoverTime);
            }
            else
            {
                switch (module.Config.Type)
                {
                    case EModuleType.Exploration:
                        {
                            libRole.BaseData.SetInterludeTimePoint(BattleConfig.Instance.InterludeRecoverTime);
                        }
                        break;
                    case EModuleType.Text:
                        {
                            libRole.BaseData.SetInterludeTimePoint(BattleConfig.Instance.TextModuleRecoverTime);
                        }
                        break;
                    case EModuleType.Rule:
                        {
                            // Rule modules restore interlude time only on a real ending; a fake
                            // ending in a rule module leaves it unchanged. Module types not listed
                            // in the switch change nothing.
                            if (realEnding)
                            {
                                libRole.BaseData.SetInterludeTimePoint(BattleConfig.Instance.RuleModuleRecoverTime);
                            }
                        }
                        break;
                }
            }

            //添加模组信息
            if (!realEnding)
            {
                // Fake endings record only the module key on the role; InitEnterModuleRole later
                // reads this to skip the career deposit.
                libRole.AddFakeEnding(CurrentModuleKey);
            }
            else
            {
                // Real endings store the ending data as an experience under the current module
                // key.
                libRole.AddExperience(CurrentModuleKey, data);
                
                //判断是否是文字团类型 流转化后添加文本记录
                if(Singleton<GameWorld>.HasInstance && 
                   Singleton<GameWorld>.Instance.GameInstance != null && 
                   Singleton<GameWorld>.Instance.GameInstance.Data != null &&
                   Singleton<GameWorld>.Instance.GameInstance.Data.TextRecordDatas.Count > 0)
                {
                    // Text history is attached only when a game world with non-empty text records
                    // exists; every other real ending logs an error, including modules that never
                    // produce text records.
                    libRole.AddAvgHistoryData(CurrentModuleKey,Singleton<GameWorld>.Instance.GameInstance.Data.TextRecordDatas);
                }
                else
                {
                    Debug.LogError("文字团历史数据存档失败");
                }
            }
        }
    }

    //获取库玩家角色
    public RoleLibraryData GetLibRole()
    {
        // Null when no current role is set; otherwise a lookup by its save key, which may still
        // return null.
        if (CurrentRole == null)
        {
            return null;
        }

        return GetLibRole(CurrentRole.SaveKey);
    }
    
    //获取库伙伴角色
    public RoleLibraryData GetLibRole(string key)
    {
        // Plain key match over library roles only; partners are not searched here despite the
        // comment above.
        var role = HallData.HallLibrary.LibraryRoles.Find(o => o.Key == key);

        return role;
    }

    public PartnerLibraryData GetPartenrRole(string key)
    {
        // Searches partners by library key, not by config id as the partner unlock methods do.
        var role = HallData.PartnerData.LibraryPartners.Find(o => o.Key == key);
        
        return role;
    }

    //获取当前模组
    public StoryModuleData GetCurrentModule()
    {
        return HallData.HallModule.StoryModules.Find(o => o.Key == CurrentModuleKey);
    }

    //获取当前模组
    public bool TryGetCurrentModule(ref StoryModuleData module, bool isDefaultbackHall = true)
    {
        // On success the ref is overwritten; on failure it is left as passed in and false is
        // returned.
        var m = HallData.HallModule.StoryModules.Find(o => o.Key == CurrentModuleKey);
        if (m != null)
        {
            module = m;
            return true;
        }
        else
        {
            // The error dialog is not awaited, so this method returns false while the dialog is
            // still open; its only button sends the player back to the hub.
            if (isDefaultbackHall)
            {
                PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("模组错误数据提示",
                    "返回大厅", "",
                    () =>
                    {
                        Launcher.Instance.BackToHall(false);
                    });
            }

            return false;
        }
    }
    
    //获取模组
    public StoryModuleData GetModule(string key)
    {
        return HallData.HallModule.StoryModules.Find(o => o.Key == key);
    }

    //挑战失败
    public void ChallengeFailure()
    {
        // Records a failed module key on the current library role.
        if (CurrentRole == null)
        {
            return;
        }

        var libRole = GetLibRole(CurrentRole.SaveKey);
        var key = CurrentModuleKey;
        
        // Each key is stored at most once, so repeated failures of the same module add nothing.
        if (libRole == null || libRole.Fails.Contains(key))
        {
            return;
        }

        libRole.Fails.Add(key);
    }

    //改变误会值
    public bool ChangeSpacePoint(int value)
    {
        // Only a spend larger than the balance is refused; e.g. with 10 points, -15 returns false
        // and changes nothing, while -10 leaves 0 and returns true. Positive values have no upper
        // bound here.
        if (HallData == null)
        {
            return false;
        }
        
        if (value < 0)
        {
            if(HallData.SpacePoint < Mathf.Abs(value))
            {
                return false;
            }
        }

        // Each successful change saves the hall data and refreshes the hub panel immediately.
        HallData.SpacePoint += value;
        Singleton<SaveManager>.Instance.SaveHallData();
        PrefabSingleton<UIHallPanel>.Instance.FreshSpacePoint();
        return true;
    }

    public bool SpacePointCheck(int delta)
    {
        // True when the balance covers the amount, equality included: 10 points pass a check of
        // 10.
        if (delta <= HallData.SpacePoint)
        {
            return true;
        }

        return false;
    }

    public void SetSpacePoint(int value)
    {
        // Overwrites the balance and refreshes the UI, but unlike ChangeSpacePoint it does not
        // save.
        HallData.SpacePoint = value;
        PrefabSingleton<UIHallPanel>.Instance.FreshSpacePoint();
    }
    
    //获取误会值
    public int GetSpacePoint()
    {
        // Returns 0 instead of throwing when HallData is missing.
        if (HallData == null)
        {
            return 0;
        }

        return HallData.SpacePoint;
    }

    //添加神话道具追加项
    public void AddMythicalItems(List<int> list,string moduleKey ,bool addPoint = false)
    {
        //首先判断这个道具是不是神话道具类型
        for (int i = 0; i < list.Count; i++)
        {
            // Item ids are looked up in the item factory; only items flagged as mythical add their
            // mythical id to the library, and others are skipped.
            var tmpItem = Singleton<ResManager>.Instance.ItemFactory.Find(list[i]);
            if (tmpItem != null && tmpItem.IsMythical)
            {
                AddMythicalItem(tmpItem.MythicalId, addPoint);
            }
        }
        // The achievement check runs once after the whole list, even if nothing was added.
        BattleHelper.CheckModuleMythicalItemAchievement(moduleKey);
    }
    //模组完成
    public async Task FinishModule(EndingExperienceData data, StoryModuleData module, EModuleClearMode clearType)
    {
        // Writes a finished run back to the hub: rule clues, hero life state, the library role,
        // space points and module progress, then saves.
        if (module == null)
        {
            Debug.LogError("模组数据为空");
            return;
        }

        // The hall's own record is looked up by key and used from here on, not the module object
        // passed in.
        var moduleData = HallData.HallModule.StoryModules.Find(o => o.Key == module.Key);
        var curRole = GetLibRole();
        
        //存储规则模组线索
        if (moduleData.Config!=null && moduleData.Config.Type == EModuleType.Rule && curRole != null)
        {
            // The clue list is created on demand so older library roles without it can receive
            // clues.
            if (curRole.RuleModuleClueDatas == null)
            {
                curRole.RuleModuleClueDatas = new List<RuleModuleClueRecord>();
            }
            
            // Clues for this module are replaced, not merged: old entries for the key are removed,
            // then only clues whose config has CanInherit are copied from the scene hero.
            curRole.RuleModuleClueDatas.RemoveAll(o => o.ModuleKey.Equals(moduleData.Key));
            var recordDatas = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas;
            var clueConfigs = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.RuleModuleClueConfigs;
            foreach (var clueData in recordDatas)
            {
                var config = clueConfigs.Find(o => o.Key.Equals(clueData.Key));
                if (config!=null && config.CanInherit)
                {
                    curRole.RuleModuleClueDatas.Add(clueData);
                }
            }

            // For the LoadAndBack clear mode the module key is added once to the scene hero's
            // unfinished rule module list.
            if (clearType == EModuleClearMode.LoadAndBack && BattleHelper.SceneHeroData != null &&
                !BattleHelper.SceneHeroData.NotFinishedRuleModule.Contains(moduleData.Key))
            {
                BattleHelper.SceneHeroData.NotFinishedRuleModule.Add(moduleData.Key);
            }
        }
        
        var hero = BattleHelper.SceneHeroInfo;
        if (hero != null && hero.Data != null)
        {
            // A dead hero is brought back as severely wounded before the library role is
            // refreshed.
            if (hero.Data.LifeState == ELifeState.Death)
            {
                await hero.SetLiftState(ELifeState.SevereWound, false, true);
            }
        }

        if (!moduleData.IsPrefab)
        {
            // Prefab modules skip the write-back entirely, so their pre-built role never reaches
            // the library.
            if (curRole != null)
            {
                //解锁新人格保存
                SetInherit(curRole.BaseData, data);
            }
            
            // Every clear mode except LoadAndBack counts as a real ending, which copies the hero
            // back and stores the experience.
            await FreshLibRole(data, clearType != EModuleClearMode.LoadAndBack);
        }

        // The ending's point reward goes through the same check as any spend; if it is negative
        // and larger than the balance, it is not applied.
        ChangeSpacePoint(data.SpacePoint);

        // Finish is set last, and the later progress resets in SetModuleKey and FreshModule leave
        // Finish untouched.
        moduleData.ModuleProgress = EModuleProgressState.Finish;

        Singleton<SaveManager>.Instance.SaveHallData();
    }

    //退出回到主神空间
    public void BackToHall()
    {
        // Leaving a tutorial module picks the first module, in list order, that still has a save
        // file as the current module; if none has one, the key is cleared.
        var module = BattleHelper.CurModule;
        //如果是引导模组，并且还有其他模组存在存档，那么设置当前活动模组为其他模组即可
        if (module != null && module.IsTutorial)
        {
            bool needNewGameData = true;
            for (int i = 0; i < HallData.HallModule.StoryModules.Count; i++)
            {
                var tmpModule = HallData.HallModule.StoryModules[i];
                if (Singleton<SaveManager>.Instance.CheackMoudleSave(tmpModule.Key))
                {
                    // isReset keeps the role save file that was just found.
                    SetModuleKey(tmpModule.Key, true);
                    needNewGameData = false;
                    break;
                }
            }
            if (needNewGameData)
            {
                // No module has a save, so the next start behaves like a new game.
                SetModuleKey("");
            }
        }
        
        // The magic tip is turned off only if the module menu panel has an instance.
        if(PrefabSingleton<UIModuleMenuPanel>.HasInstance)
            PrefabSingleton<UIModuleMenuPanel>.Instance.ActiveMagicTip(false);
    }
    //检查独立神话道具是否存在
    public bool CheckMythicalItem(int index)
    {
        // Membership test by mythical index over the player's owned list.
        if (HallData.HallMythicalData.MythicalItemList.Find(o => o.Index == index) != null)
        {
            return true;
        }

        return false;
    }

    //判断回收站角色
    public bool RecyclebinLibRoleCheck()
    {
        // Always returns false; no recycle-bin state is read.
        return false;
    }

    //存储
    public void SetInModuleKey()
    {
        // Stores a save entry for the current run; without a current role nothing is written.
        if (CurrentRole == null)
        {
            return;
        }

        Singleton<SaveManager>.Instance.GetStorageData().AddSave(false);
    }

    //角色通关条件判断
    public bool RoleFinishModuleCheck(RoleLibraryData role)
    {
        // True only if the role has a real (not fake) experience for the module that is currently
        // running; with no current module it is false.
        var module = BattleHelper.CurModule;
        if (module == null)
        {
            return false;
        }

        for (int i = 0; i < role.Experiences.Count; i++)
        {
            var tmpExperience = role.Experiences[i];
            if (tmpExperience.ModuleKey == module.Key && tmpExperience.Data.IsReal)
            {
                return true;
            }
        }

        return false;
    }
    
    public bool RoleFinishModuleCheck(string moduleKey)
    {
        // Compares the given key with the running module's key; it does not look at any role's
        // experience.
        var module = BattleHelper.CurModule;
        if (module == null)
        {
            return false;
        }
 
        if (moduleKey == module.Key)
        {
            return true;
        }

        return false;
    }

    //角色是否在游戏中
    public bool RoleInGameWorldCheck(RoleLibraryData role)
    {
        // Reads the player's role save field directly, not the CurrentRole property, so the editor
        // slot is never considered.
        if (HallData.RoleSave != null && HallData.RoleSave.SaveKey == role.Key)
        {
            return true;
        }

        return false;
    }
        
    //神话物品判断
    public bool MythicalItemCheck()
    {
        // True once the player owns at least one mythical item.
        return HallData.HallMythicalData.MythicalItemList.Count == 0 ? false : true;
    }

    public void AddModuleEnding(ModuleEndingData data)
    {
        // Endings are attached to the module named by the current key; with no matching module the
        // ending is dropped.
        if (data == null)
        {
            return;
        }

        var module = GetCurrentModule();
        if (module != null)
        {
            module.AddEnding(data);
        }
    }
    
    //添加角色
    public void AddLibraryRole(int id)
    {
        // An id of 0 adds a library entry with no base data; any other id loads that role config
        // first.
        RoleLibraryData roleLibraryData = new RoleLibraryData();
        if (id != 0)
        {
            var role = new HeroRoleData();
            role.LoadConfigData(id);
            roleLibraryData.BaseData = role;
        }

        AddLibraryRole(roleLibraryData);
    }

    public void AddLibraryRole(RoleLibraryData data)
    {
        // Appends without a duplicate check and saves immediately.
        if (data == null)
        {
            return;
        }

        HallData.HallLibrary.LibraryRoles.Add(data);
        _SaveHallData();
    }

    //删除角色
    public void DeleteLibraryRole(RoleLibraryData roleLibraryData)
    {
        if (roleLibraryData == null)
        {
            return;
        }

        // If the deleted role is the one in play, its role save file is removed as well.
        if (CurrentRole != null)
        {
            if (roleLibraryData.Key == CurrentRole.SaveKey)
            {
                Singleton<SaveManager>.Instance.DeleteRoleSaveData();
            }
        }

        // Each mythical item on the role is refunded by grade using the projection table. For
        // example, two items whose grades cost 30 and 50 return 80 points; grades missing from the
        // table refund nothing.
        if (roleLibraryData.BaseData.RoleMythicalItemDatas != null)
        {
            List<MythicalItemProjectionData> dataList = Singleton<ResManager>.Instance.PeripheralFactory.Data.ProjectionDatas;
            int backPrice = 0;
            for (int i = 0; i < roleLibraryData.BaseData.RoleMythicalItemDatas.Count; i++)
            {
                var data = roleLibraryData.BaseData.RoleMythicalItemDatas[i];
                var tmpData = dataList.Find(o => o.Grade == data.Grade);
                if (tmpData != null)
                {
                    backPrice += tmpData.Cost;
                }
            }
            // This refund saves on its own, before the role is removed.
            ChangeSpacePoint(backPrice);
        }

        // Moves the role out of the library with its inherited traits recorded, then saves again
        // after removal.
        MoveLibRoleToTrashPool(roleLibraryData);
        _SaveHallData();
    }

    //添加伙伴
    public void AddLibraryPartner(PartnerData data)
    {
        //判断是否已经添加过
        PartnerLibraryData partner = HallData.PartnerData.LibraryPartners.Find(o => o.BaseData.ConfigId == data.PartnerId);
        // Partners are matched by config id. An existing locked partner is unlocked only when its
        // config is default-unlocked, so a partner unlocked in play is never locked again here.
        if (partner != null)
        {
            //如果角色已存在但是属性为锁定状态，同时默认解锁属性为解锁，那么解锁伙伴
            if (!partner.Unlock && data.DefaultUnLock)
            {
                partner.Unlock = true;
            }
        }
        else
        {
            // Init builds the library entry from the config; no save happens here, so
            // FreshLibPartner's caller decides when to persist.
            PartnerLibraryData roleLibraryData = new PartnerLibraryData();
            roleLibraryData.Init(data);
            HallData.PartnerData.LibraryPartners.Add(roleLibraryData);
        }
    }

    //判断某个id的伙伴是否在列表内且为解锁状态
    public bool CheckPartnerExit(int id)
    {
        // False both for an unknown id and for a known but locked partner.
        PartnerLibraryData partner =
            HallData.PartnerData.LibraryPartners.Find(o => o.BaseData.ConfigId == id);
        return partner != null && partner.Unlock;
    }

    //解锁伙伴
    public void UnlockPartner(int id)
    {
        //判断是否已经添加过
        PartnerLibraryData partner = HallData.PartnerData.LibraryPartners.Find(o => o.BaseData.ConfigId == id);
        // Unknown ids do nothing; no achievement check and no save happen.
        if (partner != null)
        {
            //如果角色已存在但是属性为锁定状态，那么解锁伙伴
            partner.Unlock = true;
            
            //检测数量成就
            BattleHelper.CheckLibraryParterUnlockCountAchievements();
            
            // The achievement check runs before saving, on each call, even if the partner was
            // already unlocked.
            Singleton<SaveManager>.Instance.SaveHallData();
        }
    }

    //判断伙伴库内是否有已解锁伙伴
    public bool UnlockPartnerCheck()
    {
        // True once any partner in the library is unlocked.
        PartnerLibraryData partner =
            HallData.PartnerData.LibraryPartners.Find(o => o.Unlock);
        return partner != null;
    }
    
    //删除角色但原路退出，相当于没有进入游戏
    public void OnCancelRole()
    {
        // Order matters: the current library role is resolved through CurrentRole, so it must be
        // moved before ClearModuleSaveData clears that role.
        MoveLibRoleToTrashPool();
        ClearModuleSaveData();
    }

    //移动角色库到回收站
    public void MoveLibRoleToTrashPool(RoleLibraryData roleLibrary = null)
    {
        // Removes a library role, recording its inheritable traits first.
        var module = BattleHelper.CurModule;

        //挑战模组中不移除角色
        if (Singleton<GameWorld>.HasInstance && module != null && module.IsPrefab)
        {
            // While a game world runs a prefab module, the library is left untouched.
            return;
        }

        if (roleLibrary == null)
        {
            // Defaults to the current library role; a missing current role leaves this null and
            // the call below then dereferences it.
            roleLibrary = GetLibRole();
        }

        //更新回收站
        if (!Singleton<GameWorld>.HasInstance)
        {
            // Outside a game world the stored library data is used; inside one, the live scene
            // hero is used, so traits gained during the run are counted.
            AddInherit(roleLibrary.BaseData);
        }
        else
        {
            AddInherit(BattleHelper.SceneHeroData);
        }

        // Removal is by reference, so an object not in the library leaves it unchanged.
        HallData.HallLibrary.LibraryRoles.Remove(roleLibrary);
    }
    //添加神话道具追加项目
    public void AddMythicalItem(int index ,bool addPoint = false)
    {
        // An item already owned is ignored, which also skips any point reward for it.
        if (HallData.HallMythicalData.MythicalItemList.Find(o => o.Index == index) != null)
        {
            return;
        }
        // The reward amount comes from the recovery config; the point change saves on its own
        // before the item is added.
        if (addPoint)
        {
            ChangeSpacePoint(BattleConfig.Instance.RecoveryConfig.MythItemPoint);
        }
        
        // Owned entries store only the index; config data is resolved through it elsewhere.
        MOD_Dynamic_MythicalItem data = new MOD_Dynamic_MythicalItem();
        data.Index = index;
        HallData.HallMythicalData.MythicalItemList.Add(data);
        
        _SaveHallData();
    }

    //获取神话道具库
    public List<MOD_Dynamic_MythicalItem> GetMythicalItemList()
    {
        // Returns a new list holding only entries whose index still resolves to a config; entries
        // that are null or unresolved are left out.
        List<MOD_Dynamic_MythicalItem> list = new List<MOD_Dynamic_MythicalItem>();
        if (HallData.HallMythicalData != null)
        {
            for (int i = 0; i < HallData.HallMythicalData.MythicalItemList.Count; i++)
            {
                var dynamicItem = HallData.HallMythicalData.MythicalItemList[i];
                if (dynamicItem != null && dynamicItem.Config != null)
                {
                    list.Add(dynamicItem);
                }
            }
        }

        return list;
    }

    public List<Dynamic_TutorialData> GetTutorialRecords()
    {
        // A shallow copy: the list is new but the records are shared with HallData.
        List<Dynamic_TutorialData> list = new List<Dynamic_TutorialData>();
        if (HallData.TutorialRecord != null)
        {
            list.AddRange(HallData.TutorialRecord.Records);
        }

        return list;
    }

    //根据目前拥有的神话道具获取道具追加池
    public List<int> GetAllMythicalAddItem(RoleData role)
    {
        // Gathers the extra item ids granted by the mythical items a role carries.
        List<int> itemIndexs = new List<int>();
        List<int> mythicalIndex = new List<int>();
        if (role != null)
        {
            var datas = role.GetMythicalItems();
            for (int i = 0; i < datas.Count; i++)
            {
                // Ids 0 and -1 are treated as empty slots and skipped.
                if (datas[i].MythicalId != 0 && datas[i].MythicalId != -1)
                {
                    mythicalIndex.Add(datas[i].MythicalId);
                }
            }
        }

        for (int i = 0; i < mythicalIndex.Count; i++)
        {
            // Each mythical config's trigger options are scanned, and only AddExtraOption entries
            // contribute; their item ids are appended in order with duplicates kept.
            var data = Singleton<ResManager>.Instance.MythicalFactory.Find(mythicalIndex[i]);
            if (data != null && data.TriggerEven != null && data.TriggerEven.Opts != null)
            {
                data.TriggerEven.Opts.ForEach(o =>
                {
                    var task = o as MOD.MythicalItemEven.AddExtraOption;
                    if (task != null)
                    {
                        itemIndexs.AddRange(task.ItemList);
                    }
                });
            }
        }

        return itemIndexs;
    }

    public bool RoleInheritCheck()
    {
        // True when any recycle-bin entry holds at least one non-zero trait id.
        if (HallData.HallLibrary == null || HallData.HallLibrary.RoleInherits == null ||
            HallData.HallLibrary.RoleInherits.Count == 0)
        {
            return false;
        }

        for (int i = 0; i < HallData.HallLibrary.RoleInherits.Count; i++)
        {
            var role = HallData.HallLibrary.RoleInherits[i];
            if (role != null && role.Traits != null)
            {
                if (role.Traits.FindAll(o => o != 0).Count != 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    //获取回收站角色
    public List<TraitData> GetRoleInherit()
    {
        // Builds the list of traits that can be inherited, from two sources: recycle-bin entries
        // and the trait lists of module endings.
        List<TraitData> list = new List<TraitData>();

        //生物回收站
        if (HallData.HallLibrary != null && HallData.HallLibrary.RoleInherits != null)
        {
            // Unknown trait ids are skipped, and each id appears once, in first-seen order across
            // both sources.
            for (int i = 0; i < HallData.HallLibrary.RoleInherits.Count; i++)
            {
                var role = HallData.HallLibrary.RoleInherits[i];
                if (role != null && role.Traits != null)
                {
                    for (int j = 0; j < role.Traits.Count; j++)
                    {
                        var id = role.Traits[j];
                        var trait = Singleton<ResManager>.Instance.TraitFactory.Find(id);
                        if (trait != null)
                        {
                            //防止重复
                            if (list.Find(o => o.Id == id) == null)
                            {
                                list.Add(trait);
                            }
                        }
                    }
                }
            }
        }

        //模组通关回收站
        if (HallData.HallModule != null && HallData.HallModule.StoryModules != null)
        {
            // Ending traits are added after the recycle-bin traits, so a trait found in both keeps
            // its first position.
            for (int i = 0; i < HallData.HallModule.StoryModules.Count; i++)
            {
                var module = HallData.HallModule.StoryModules[i];
                if (module != null && module.Endings != null)
                {
                    for (int j = 0; j < module.Endings.Count; j++)
                    {
                        var data = module.Endings[j];
                        if (data != null && data.TraitList != null)
                        {
                            for (int k = 0; k < data.TraitList.Count; k++)
                            {
                                var traitId = data.TraitList[k];
                                var trait = Singleton<ResManager>.Instance.TraitFactory.Find(traitId);
                                if (trait != null)
                                {
                                    //防止重复
                                    if (list.Find(o => o.Id == traitId) == null)
                                    {
                                        list.Add(trait);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return list;
    }

    //回收站移除人格
    public void RemoveInherit(RoleInheritData data)
    {
        // Reference-based removal; an entry equal in content but not the same object is not
        // removed.
        if (HallData.HallLibrary.RoleInherits.Contains(data))
        {
            HallData.HallLibrary.RoleInherits.Remove(data);
        }
    }

    public void AddInherit(HeroRoleData hero = null)
    {
        if (hero != null)
        {
            // Only a hero with more than five traits produces an entry.
            if (hero.Traits.Count > 5)
            {
                RoleInheritData data = new RoleInheritData();
                data.Name = hero.Name;
                // Traits from index 5 onward are examined, so the first five slots never enter the
                // bin. With 7 traits, indexes 5 and 6 are checked.
                for (int i = 5; i < hero.Traits.Count; i++)
                {
                    var tmpTrait = hero.Traits[i];
                    if (tmpTrait != null)
                    {
                        tmpTrait.Config = TraitHelper.GetTraitConfig(tmpTrait.Id);
                        // The config is resolved and written onto the trait; only Experience-type
                        // traits are kept by id.
                        if (tmpTrait.Config != null && tmpTrait.Config.Type == ETraitType.Experience)
                        {
                            data.Traits.Add(tmpTrait.Id);
                        }
                    }
                }
                // The entry is added whenever there are more than five traits, even if no trait
                // passed the filter.
                HallData.HallLibrary.RoleInherits.Add(data);
            }
        }
    }

    //判断当前角色信息的人格和通关模组获得的人格是否有差异，进行添加
    public void SetInherit(RoleData role, EndingExperienceData data)
    {
        // Builds a set of ending traits the role does not already have.
        RoleInheritData roleInheritData = new RoleInheritData();
        roleInheritData.Name = "HallWorld";
        // Each ending trait the role does not hold is looked up; only Experience traits go into
        // the local entry.
        for (int i = 0; i < data.TraitList.Count; i++)
        {
            //检查当前角色是否已获得同样id的人格，未获得的经历人格存入继承特性id表
            if (role.Traits.Find(o => o.Id == data.TraitList[i]) == null)
            {
                TraitData conifg = Singleton<ResManager>.Instance.TraitFactory.Find(data.TraitList[i]);
                if (conifg == null)
                {
                    // An unknown trait id ends the whole method, so the traits after it in the
                    // list are not examined.
                    return;
                }

                if (conifg.Type == ETraitType.Experience)
                {
                    roleInheritData.Traits.Add(data.TraitList[i]);
                }
            }
        }
    }

    //检查结局记录
    public bool ModuleEndingCheck()
    {
        // True when any non-guide module has at least one ending.
        if (HallData == null || HallData.HallModule.StoryModules.Count == 0)
        {
            return false;
        }

        // The guide module is excluded, so finishing only the guide does not count.
        var tmpModule = HallData.HallModule.StoryModules.Find(o => o.IsGuide == false
                                                                   && o.Endings != null && o.Endings.Count != 0);
        if (tmpModule != null)
        {
            return true;
        }

        return false;
    }

    //获取过结局的模组列表
    public List<StoryModuleData> GetEndingModuleList()
    {
        // Collects every module with at least one ending, the guide included.
        List<StoryModuleData> list = new List<StoryModuleData>();
        for (int i = 0; i < HallData.HallModule.StoryModules.Count; i++)
        {
            var module = HallData.HallModule.StoryModules[i];
            if (module.Endings != null && module.Endings.Count > 0)
            {
                list.Add(module);
            }
        }

        return list;
    }

    //角色库检查
    public bool LibRoleCheck()
    {
        // True when the library holds at least one role.
        if (HallData == null || HallData.HallLibrary.LibraryRoles.Count == 0)
        {
            return false;
        }

        return true;
    }

    //检查当前的角色库中是否有该角色
    public bool HaveLibCheck(RoleLibraryData data)
    {
        if (HallData == null)
        {
            return false;
        }

        // Identity comparison: only the same object counts, not an equal copy.
        return HallData.HallLibrary.LibraryRoles.Find(o => o == data) != null;
    }

    //保存
    private void _SaveHallData()
    {
        // Funnels hall saves through one place.
        Singleton<SaveManager>.Instance.SaveHallData();
    }

    public bool ModuleInProgramCheck()
    {
        // True when the current key is set; it does not check that a module with that key exists.
        return string.IsNullOrEmpty(CurrentModuleKey) ? false : true;
    }

    //是否是非正常退出的模组
    public bool QuitStateCheck()
    {
        // Reads the persisted flag in HallData, not this class's IsInModule field; EnterGame uses
        // it to detect a session that ended inside a module.
        if (HallData == null)
        {
            return false;
        }

        return HallData.IsInModule;
    }

    //判断引导模组是否完成
    public bool GuideModuleCompleteCheck()
    {
        // The guide counts as complete when it is finished or has any ending. With no guide module
        // at all it also counts as complete, which keeps games without a guide out of the guide
        // flow.
        var module = HallData.HallModule.StoryModules.Find(o => o.IsGuide == true);
        if (module != null)
        {
            if (module.ModuleProgress == EModuleProgressState.Finish)
            {
                return true;
            }

            if (module.Endings != null && module.Endings.Count != 0)
            {
                return true;
            }

            return false;
        }

        return true;
    }

    //是否进入引导模组的判断
    public bool EnterTutorialCheck()
    {
        // True only for a fresh profile: no completed tutorial record, no finished module, and
        // neither an auto save nor a manual save.
        for (int i = 0; i < HallData.TutorialRecord.Records.Count; i++)
        {
            if (HallData.TutorialRecord.Records[i].IsComplete == true)
            {
                return false;
            }
        }

        // A finished module of any kind, the guide included, disables the tutorial prompt.
        for (int i = 0; i < HallData.HallModule.StoryModules.Count; i++)
        {
            if (HallData.HallModule.StoryModules[i].ModuleProgress == EModuleProgressState.Finish)
            {
                return false;
            }
        }

        // Either kind of module save means the player has already started a run, so no prompt is
        // shown.
        if (Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(true))
        {
            return false;
        }

        if (Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(false))
        {
            return false;
        }

        return true;
    }
    
    //获取引导模组信息
    public StoryModuleData GetGuideModule()
    {
        // Returns the first module flagged IsGuide, or null.
        return HallData.HallModule.StoryModules.Find(o => o.IsGuide);
    }

    //获取初始化加载场景
    public string GetLoadScenePath()
    {
        // Scene index 1 of the login panel is used until the guide is complete, and index 0 after
        // that.
        if (!GuideModuleCompleteCheck())
        {
            return PrefabSingleton<UILoginPanel>.Instance.ScenePaths[1];
        }

        return PrefabSingleton<UILoginPanel>.Instance.ScenePaths[0];
    }
    //重新开始
    public async void RestartGame(bool isDeleteSave = true)
    {
        // In the editor, restart replays the remembered test config and module and skips the
        // normal save handling.
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            //创作者内部测试
            UIHelper.CloseAllUI(false);
            // Relies on a previous RunEditorGame having stored the test config and module.
            await RunEditorGame(_testConfig, _testModule);
            return;
        }
        
        // Without a current module there is nothing to restart; the dialog's button returns to the
        // hub, or to the editor if a creator instance appears by then.
        if (BattleHelper.CurModule == null)
        {
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("存档无效提示",
                "返回大厅", "",
                () =>
                {
                    if (!MonoSingleton<CreatorProjectManager>.HasInstance)
                    {
                        Launcher.Instance.BackToHall(false);
                    }
                    else
                    {
                        GameHelper.BackToEditor();
                    }

                });
            
            return;
        }
        
        // The restart flag stays set for the whole StartGame await and is cleared afterwards; an
        // exception from StartGame leaves it set.
        if (AvgPresenterHelper.IsAvgMode)
        {
            AvgPresenterHelper.IsAvgReStartState = true;
        }

        // Deleting the role save makes the restart begin from a fresh module state; pass false to
        // keep it.
        if (isDeleteSave)
        {
            Singleton<SaveManager>.Instance.DeleteRoleSaveData();
        }
        
        // The party is rebuilt from the teammates stored in the module record, then the game
        // starts at the default spawn.
        InitRoleList(BattleHelper.ModuleRecord.Teammates);
        await GameHelper.StartGame("");
        
        AvgPresenterHelper.IsAvgReStartState = false;
    }
    
    //初始化角色列表
    public void InitRoleList(List<EnterModuleTeammateData> teammates = null, RoleLibraryData libRole = null)
    {
        // Prepares the bag items of every entering role; the roles themselves are installed here,
        // not returned.
        var module = BattleHelper.CurModule;
        if (module == null)
        {
            return;
        }

        List<HeroRoleData> roleDatas = new List<HeroRoleData>();
        // Normal modules use the given library role, or the current one if none is given, followed
        // by teammates that have data. Prefab modules use a single role built from the module's
        // prefab role id.
        if (!module.IsPrefab)
        {
            //优先使用传入的角色，否则使用当前角色库中的角色
            RoleLibraryData temp;
            
            if (libRole!=null)
            {
                temp = libRole;
            }
            else
            {
                temp = GetLibRole();
            }
            
            // A missing library role leaves only the teammates, and the first teammate then takes
            // the player slot.
            if(temp!=null)
            roleDatas.Add(temp.BaseData);

            if (teammates != null)
            {
                for (int i = 0; i < teammates.Count; i++)
                {
                    var teammate = teammates[i];
                    if (teammate.Data != null)
                    {
                        roleDatas.Add(teammate.Data);
                    }
                }
            }
        }
        else
        {
            // The prefab role is built fresh each time, so changes to it are not kept between
            // runs.
            RoleLibraryData libraryData = new RoleLibraryData();
            HeroRoleData role = new HeroRoleData();
            role.LoadConfigData(module.Config.IntroduceConfig.PrefabRoleId);
            libraryData.BaseData = role;
            roleDatas.Add(libraryData.BaseData);
        }

        // Index 0 is treated as the player.
        for (int i = 0; i < roleDatas.Count; i++)
        {
            HeroRoleData tmpRoleData=roleDatas[i] as HeroRoleData;
            BattleRole tmpRole = new BattleRole();
            tmpRoleData.Install(tmpRole);
            // The bag is replaced, not appended, so items from an earlier run never carry over.
            tmpRoleData.BagItems = new List<MOD_Dynamic_Item>();
            // Only the player receives the module's starting items.
            if (i == 0)
            {
                //道具
                List<MOD_Dynamic_Item> itemList = GenerateModuleItemsList();
                if (itemList != null)
                {
                    tmpRoleData.BagItems.AddRange(itemList);
                }
            }
            else
            {
                //伙伴额外道具
                PartnerLibraryData tmpParterData = GetPartenrRole(tmpRoleData.RoleLibraryKey);
                // Teammates get partner extra items when their library key resolves to a partner.
                if (tmpParterData != null)
                {
                    List<MOD_Dynamic_Item> tmpParterItemList = GetPartnerItemsList(tmpParterData);
                    tmpRoleData.BagItems.AddRange(tmpParterItemList);
                }
            }

            // Every role, player or teammate, then gets career and mythical extra items on top.
            List<MOD_Dynamic_Item> dItemList = GetItems(tmpRoleData);
            tmpRoleData.BagItems.AddRange(dItemList);
        }
    }
    //获取Item列表
    public List<MOD_Dynamic_Item> GetItems(RoleData libRoleData)

    {
        // Career items are skipped for prefab modules; the mythical extra items are added in every
        // case.
        var module = BattleHelper.CurModule;
        List<MOD_Dynamic_Item> list = new List<MOD_Dynamic_Item>();

        if (module != null && !module.IsPrefab)
        {
            var itemList = GenerateCareerItemsList(libRoleData);
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                    list.Add(itemList[i]);
            }
        }

        // Mythical extra items are marked locked on NPC, just like career items.
        var itemIndexs = GetAllMythicalAddItem(libRoleData);

        var iList = _GetItemsList(itemIndexs);
        for (int i = 0; i < iList.Count; i++)
        {
            if (iList[i] != null)
            {
                iList[i].IsLockedOnNpc = true;
                list.Add(iList[i]);
            }
        }


        return list;
    }
    //生成模组道具
    public List<MOD_Dynamic_Item> GenerateModuleItemsList()
    {
        // Turns the module's configured starting item ids into item instances.
        var module = BattleHelper.CurModule;
        List<MOD_Dynamic_Item> list = new List<MOD_Dynamic_Item>();
        if (module == null)
        {
            return list;
        }

        // A missing config, introduce config or item list returns an empty list.
        if (module != null && module.Config != null && module.Config.IntroduceConfig != null&& module.Config.IntroduceConfig.ItemList != null)
        {
            var tmpIList = module.Config.IntroduceConfig.ItemList.Ids;
            // Iterates a local copy of the ids.
            List<int> tmpList = new List<int>();
            for (int i = 0; i < tmpIList.Count; i++)
            {
                tmpList.Add(tmpIList[i]);
            }

            for (int i = 0; i < tmpIList.Count; i++)
            {
                var itemId = tmpList[i];
                var cfg = Singleton<ResManager>.Instance.ItemFactory.Find(itemId);
                // An id with no config logs an error and ends the loop, so ids after it in the
                // list are not added.
                if (cfg == null)
                {
                    Debug.LogError("道具加载数据为空" + itemId);
                    break;
                }

                if (cfg != null)
                {
                    // Duplicates are collapsed by the config's unique id, so listing an item twice
                    // yields one instance.
                    var item = list.Find(o => o.Id == cfg.GetUniqueId());
                    if (item == null)
                    {
                        MOD_Dynamic_Item tmpSceneHeroDataItem = new MOD_Dynamic_Item();
                        tmpSceneHeroDataItem.Install(cfg);
                        list.Add(tmpSceneHeroDataItem);
                    }
                }
                else
                {
                    Debug.LogError("道具加载数据为空");
                    break;
                }
            }
        }

        return list;
    }

    //生成伙伴道具
    public List<MOD_Dynamic_Item> GetPartnerItemsList(PartnerLibraryData roleData)
    {
        // Wraps the partner's extra item ids; unknown ids are skipped by _GetItemsList.
        List<MOD_Dynamic_Item> list = new List<MOD_Dynamic_Item>();
        var itemList = _GetItemsList(roleData.ExtraItems);
        list.AddRange(itemList);
        return list;
    }

    //生成职业低保道具
    public List<MOD_Dynamic_Item> GenerateCareerItemsList(RoleData roleData)
    {
        // Career base items plus at most one unlocked extra item, all flagged locked on NPC.
        List<int> careerItemIds = new List<int>();

        //职业物品加载
        int careerId = roleData.ProfessionId;
        var config = Singleton<ResManager>.Instance.CareerFactory.Find(careerId);

        // With no career config for the profession, the result is empty.
        if (config != null)
        {
            bool isFind = false;

            //fake 特性让低保道具失效
            var tmpTrait = TraitHelper.GetTraitData(roleData, GameConstants.FAKE_IDENTITY_TRAIT_ID);
            // An awake fake-identity trait removes all career items for this role.
            if (tmpTrait != null)
            {
                if (tmpTrait.CurrentState == ETraitState.Wake)
                {
                    isFind = true;
                }
            }

            //角色低保道具计算
            if (isFind == false)
            {
                // Base items are always included; the extra slot is added only when the item
                // region is unlocked.
                careerItemIds.AddRange(config.BaseItems);
                if (roleData.CareerUnlockRecord != null && roleData.CareerUnlockRecord.CareerItemUnlockRecord != null && roleData.CareerUnlockRecord.CareerItemUnlockRecord.IsUnlock)
                {
                    if (roleData.CareerUnlockRecord.CareerItemUnlockRecord.UnlockIndex > 0)
                    {
                        // UnlockIndex selects one extra item: 2 adds UnlockItem2 only, not items 1
                        // and 2. Values other than 1 to 3 add nothing.
                        switch (roleData.CareerUnlockRecord.CareerItemUnlockRecord.UnlockIndex)
                        {
                            case 1:
                                careerItemIds.Add(config.UnlockItem1);
                                break;
                            case 2:
                                careerItemIds.Add(config.UnlockItem2);
                                break;
                            case 3:
                                careerItemIds.Add(config.UnlockItem3);
                                break;
                        }
                    }
                }
            }
        }

        List<MOD_Dynamic_Item> list = new List<MOD_Dynamic_Item>();
        //只能锁定职业低保道具
        var roleItems = _GetItemsList(careerItemIds);
        // Only these career items are marked here; the partner items added elsewhere are not.
        roleItems.ForEach(o => { o.IsLockedOnNpc = true; });
        list.AddRange(roleItems);

        return list;
    }


    //获取角色额外道具
    public List<MOD_Dynamic_Item> GetExtraItemsList(HeroRoleData role)
    {
        // Same sources as InitRoleList, in one list: career, then mythical extra, then partner
        // items. Only the career part carries the locked-on-NPC flag.
        List<MOD_Dynamic_Item> list = new List<MOD_Dynamic_Item>();
        //职业物品加载
        var roleItems = GenerateCareerItemsList(role);
        list.AddRange(roleItems);

        //神话道具允许的道具
        var itemIndexs = GetAllMythicalAddItem(role);

        // Unlike GetItems, these mythical extra items are not marked locked on NPC.
        var mythcalItems = _GetItemsList(itemIndexs);
        list.AddRange(mythcalItems);

        // Partner items are added only when the role's library key matches a partner.
        var partnerData = GetPartenrRole(role.RoleLibraryKey);
        if (partnerData != null)
        {
            var partnerItems = GetPartnerItemsList(partnerData);
            list.AddRange(partnerItems);
        }
        
        return list;
    }

    List<MOD_Dynamic_Item> _GetItemsList(List<int> list)
    {
        // One item instance is made per id, duplicates included; ids missing from the item factory
        // are skipped.
        List<MOD_Dynamic_Item> temp = new List<MOD_Dynamic_Item>();
        for (int i = 0; i < list.Count; i++)
        {
            MOD_Dynamic_Item data = new MOD_Dynamic_Item();
            var itemData = Singleton<ResManager>.Instance.ItemFactory.Find(list[i]);
            // The instance is created before the lookup, but only installed ones are added.
            if (itemData != null)
            {
                data.Install(itemData);
                temp.Add(data);
            }
        }

        return temp;
    }

    //模组进入判断
    /// <summary>
    /// 进入模组分几种情况
    /// 1.完整进入模组 
    /// - 角色已经存在：已经有角色信息，直接开始
    /// - 角色不存在
    ///     1.1.有已经解锁的伙伴:弹出伙伴，角色库选择界面
    ///     1.2.没有已解锁的伙伴：弹出提示界面选择延迟还是开始游戏
    /// 2.模组怪挑战：搬运怪物数据
    /// </summary>
    /// <param name="moduleKey"></param>
    public async void EnterModule(bool isPrefab = false, string moduleKey = "", string bornRoom = "",
        UnityAction action = null)
    {
        // An empty key keeps the current module, so callers can re-enter the module already
        // selected.
        if (!string.IsNullOrEmpty(moduleKey))
        {
            SetModuleKey(moduleKey);
        }

        // async void: callers cannot await entry, and exceptions do not reach them.
        if (!isPrefab) //模组正常进入
        {
            await _EnterNormalModule(action);
        }
        else
        {
            //挑战模组进入
            _EnterPrefabModule(bornRoom);
        }
    }
    
    public async Task QuitFromTutorialModule()
    {
        // The running game world is unloaded before deciding where to go next.
        if (Singleton<GameWorld>.HasInstance)
        {
            await Singleton<GameWorld>.Instance.UnInstall(false);
        }
        //引导模组没有完成，重新开始游戏
        if (!GuideModuleCompleteCheck())
        {
            // skipTutorial keeps EnterGame from offering the tutorial again straight after leaving
            // it.
            await EnterGame(skipTutorial:true);
            return;
        }
        
        // With the guide complete, the player goes back to the hub.
        await Launcher.Instance.BackToHall(false);
    }
    
    //进入普通模组
    private async Task _EnterNormalModule(UnityAction action = null)
    {
        // Entering a normal module needs a current library role; without one the call returns
        // silently.
        var role = GetLibRole();
        var isBreakGame = false;

        if (role == null)
        {
            return;
        }

        // Leftover interlude time triggers a confirm; cancelling aborts before anything is spent
        // or saved.
        if (role.BaseData != null && role.BaseData.InterludeTimePoint > 0)
        {
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("幕间全部消耗提示",
                "确认", "取消",
                null,
                () => { isBreakGame = true; },
                true, true);
        }

        // Abort point: nothing has been consumed or saved yet.
        if (isBreakGame)
        {
            //打断进入游戏过程：不保存数据
            return;
        }

        // All remaining interlude time is spent before the optional callback runs and the hub is
        // saved.
        await ConsumeInterTimeFunc(role);

        if (action != null)
        {
            action();
        }

        // The hub is saved after the interlude spend, so the spent time and any luck gain are
        // persisted before the module starts.
        SaveHall();
        // Uses the teammates picked in the hub; ClearModuleSaveData empties this list.
        InitRoleList(EnterModuleTeammateDatas);
        Launcher.Instance.StartGame("");
    }

    //进入挑战模组
    private void _EnterPrefabModule(string bornRoom = "")
    {

        StoryModuleData module = null;
        // With no current module record the error dialog from TryGetCurrentModule is shown and
        // nothing starts.
        if (TryGetCurrentModule(ref module))
        {
            RoleLibraryData libraryData = new RoleLibraryData();
            HeroRoleData role = new HeroRoleData();
            // The prefab role gets its magic unlock list from BattleHelper instead of the library.
            role.LoadConfigData(module.Config.IntroduceConfig.PrefabRoleId);
            role.MagicUnlockRecord = BattleHelper.GetHeroMagicUnlockList(null);
            libraryData.BaseData = role;
            // A tutorial prefab module keeps the current role slot as it was, so the player's
            // chosen library role is still set after the tutorial.
            if (!module.IsTutorial)
            {
                //引导模组使用独立的角色，不刷新当前角色
                FreshCurrentRole(libraryData.Key);
            }

            // No teammates are passed; for a prefab module InitRoleList builds the single prefab
            // role itself.
            InitRoleList();
            Launcher.Instance.StartGame(bornRoom);
        }
    }
    
    //消耗全部幕间
    private async Task ConsumeInterTimeFunc(RoleLibraryData role)
    {
        // Converts all remaining interlude time into repeated runs of the default consume options,
        // then reports the luck gained.
        HeroRoleData roleData = role.BaseData;
        //计算幕间时间值
        var getIT = roleData.InterludeTimePoint;

        var ConsumeConfig =
            Singleton<ResManager>.Instance.InterludeVacationFactory.Find(BattleConfig.Instance
                .DefaultCustomTimeId);
        var exData = ConsumeConfig.Consume;
        // Integer division: 250 time with a cost of 100 per run gives 2 runs, and the leftover 50
        // is dropped when the time is zeroed below.
        int runCount = getIT / exData.InterludeTime;

        //记录消耗前的运气值
        int upLuckValue = roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);

        //强制清除幕间 并执行计算函数
        roleData.SetInterludeTimePoint(0, true);
        // The time is zeroed before the option runs, so the options see a role with no interlude
        // time left.
        role.BaseData.SetInterludeTimePoint(0, true);

        // Options run one at a time, each awaited, so their effects apply in order.
        for (int i = 0; i < runCount; i++)
        {
            //执行幕间消耗效果
            await BattleHelper.TriggerOpts(ConsumeConfig.Opts, null, roleData);
        }
        
        // Luck is measured before and after the runs; the difference is what the options added.
        int tmpValue = roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
        int changeValue = tmpValue - upLuckValue;

        //角色增加运气
        ChangeAttrData tmpChangeData = new ChangeAttrData(ERoleExtraAttribute.Luck, changeValue.ToString());


        // The change is applied before the zero test, so a difference of 0 still goes through
        // ChangeAttr.
        role.BaseData.ChangeAttr(true, tmpChangeData, String.Empty);
        // No luck gain means no tip; only an error log is written.
        if (changeValue == 0)
        {
            Debug.LogError("幸运无提升" + upLuckValue + "=>" + tmpValue);
            return;
        }

        //播放幸运上升的表现
        string text = string.Format(
            Singleton<LocalizationHandler>.Instance.GetGlobalValue("幕间消耗全部时间提示"),
            roleData.Name);
        // The tip text is the localized template filled with the role name, and the luck change is
        // shown alongside it.
        await PrefabSingleton<UIInterludeTipPanel>.Instance.ShowAttChangeTip(text,
            ERoleExtraAttribute.Luck, changeValue);
    }

    //保存主神空间
    public void SaveHall()
    {
        // Saves the hub world state, unlike _SaveHallData, which saves only the hall data.
        Singleton<SaveManager>.Instance.SaveHallWorld();
    }
    
    //保存
    public async Task Save()
    {
        // The auto-save tip is shown for at least half a second before the save runs, then hidden
        // after it.
        await PrefabSingleton<UISavePanel>.Instance.SetActiveAutoSaveTip(true);
        await new UnityEngine.WaitForSeconds(0.5f);
        
        SaveHall();
        
        await PrefabSingleton<UISavePanel>.Instance.SetActiveAutoSaveTip(false);
    }

    /// <summary>
    /// Filled by FreshModule from either the full or the game module list.
    /// </summary>
    public List<ModuleConfig> ModuleCfgs = new List<ModuleConfig>();

    /// <summary>
    /// Teammates chosen for the next normal module entry; read by _EnterNormalModule and cleared by
    /// ClearModuleSaveData.
    /// </summary>
    public List<EnterModuleTeammateData> EnterModuleTeammateDatas = new List<EnterModuleTeammateData>();
    /// <summary>
    /// 更新角色服务类型解锁记录
    /// </summary>
    public void UpdateLibRoleCareerUnlockRecord()
    {
        //获取角色池和伙伴池 进行循环更新
        if (Singleton<HallWorld>.Instance.HallData == null || Singleton<HallWorld>.Instance.HallData.HallLibrary == null || Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles == null)
        {
            return;
        }

        // Library roles and partners are refreshed together; partners fit in the same list because
        // they are RoleLibraryData.
        List<RoleLibraryData> libRoles = new List<RoleLibraryData>();
        libRoles.AddRange(Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles);
        if (Singleton<HallWorld>.Instance.HallData.PartnerData != null && Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners != null)
        {
            libRoles.AddRange(Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners);
        }

        for (int i = 0; i < libRoles.Count; i++)
        {
            var libRole = libRoles[i];
            // Each role is refreshed independently; one with no base data is skipped inside the
            // call.
            FreshRoleCareerUnlockRecord(libRole);
        }
    }
    /// <summary>
    /// 刷新角色的解锁记录
    /// </summary>
    /// <param name="libRole"></param>
    public void FreshRoleCareerUnlockRecord(RoleLibraryData libRole)
    {
        // Recomputes a role's career unlock flags and progress values from the shared check data
        // in the resource manager.
        if (libRole == null || libRole.BaseData == null)
        {
            return;
        }
        
        // A missing record is created so older saves gain one; the sub-records are then used
        // without null checks.
        if (libRole.BaseData.CareerUnlockRecord == null)
        {
            libRole.BaseData.CareerUnlockRecord = new CareerUnlockRecord();
        }

        //刷新当前角色的解锁记录
        if (Singleton<ResManager>.Instance.CareerCommonData != null)
        {
            //行动服务 - 物品
            if (Singleton<ResManager>.Instance.CareerCommonData.CareerItemRegionUnlockCheckData != null)
            {
                // Each region flag is overwritten on each call, so a role that no longer meets a
                // check becomes locked again.
                libRole.BaseData.CareerUnlockRecord.CareerItemUnlockRecord.IsUnlock = Singleton<ResManager>.Instance.CareerCommonData.CareerItemRegionUnlockCheckData.IsReach(libRole.BaseData, libRole);
            }
                    
            //行动服务 - 技能
            if (Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkillRegionUnlockCheckData != null)
            {
                libRole.BaseData.CareerUnlockRecord.BattleSkillUnlockRecord.IsUnlock = Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkillRegionUnlockCheckData.IsReach(libRole.BaseData, libRole);
            }
            
            //衍射服务-焦点 - 1段
            if (Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1RegionUnlockCheckData != null)
            {
                libRole.BaseData.CareerUnlockRecord.FocusSkill1UnlockRecord.IsUnlock = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1RegionUnlockCheckData.IsReach(libRole.BaseData, libRole);
            }
                    
            //衍射服务-焦点 - 2段
            if (Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2RegionUnlockCheckData != null)
            {
                libRole.BaseData.CareerUnlockRecord.FocusSkill2UnlockRecord.IsUnlock = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2RegionUnlockCheckData.IsReach(libRole.BaseData, libRole);
            }
                    
            /*****************************物品页签数值记录****************************/
            //行动服务-物品 - 位置2
            if (Singleton<ResManager>.Instance.CareerCommonData.CareerItem2UnlockCheckData != null)
            {
                var temp = Singleton<ResManager>.Instance.CareerCommonData.CareerItem2UnlockCheckData.IsReach(libRole.BaseData, libRole);
                // A reached slot stores -1 for both current and target; otherwise the live values
                // are kept, e.g. current 4 and target 10 while unmet. The same pattern repeats for
                // each slot below.
                libRole.BaseData.CareerUnlockRecord.CareerItemUnlockRecord.Pos2CurrentValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.CareerItem2UnlockCheckData.GetCurrentValue(libRole);
                libRole.BaseData.CareerUnlockRecord.CareerItemUnlockRecord.Pos2TargetValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.CareerItem2UnlockCheckData.GetTargetValue();
            }
            //行动服务-物品 - 位置3
            if (Singleton<ResManager>.Instance.CareerCommonData.CareerItem3UnlockCheckData != null)
            {
                var temp = Singleton<ResManager>.Instance.CareerCommonData.CareerItem3UnlockCheckData.IsReach(libRole.BaseData, libRole);
                libRole.BaseData.CareerUnlockRecord.CareerItemUnlockRecord.Pos3CurrentValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.CareerItem3UnlockCheckData.GetCurrentValue(libRole);
                libRole.BaseData.CareerUnlockRecord.CareerItemUnlockRecord.Pos3TargetValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.CareerItem3UnlockCheckData.GetTargetValue();
            }
            /*****************************技能页签数值记录****************************/
            //行动服务-技能 - 位置2
            if (Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill2UnlockCheckData != null)
            {
                var temp = Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill2UnlockCheckData.IsReach(libRole.BaseData, libRole);
                libRole.BaseData.CareerUnlockRecord.BattleSkillUnlockRecord.Pos2CurrentValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill2UnlockCheckData.GetCurrentValue(libRole);
                libRole.BaseData.CareerUnlockRecord.BattleSkillUnlockRecord.Pos2TargetValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill2UnlockCheckData.GetTargetValue();
            }
            //行动服务-技能 - 位置3
            if (Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill3UnlockCheckData != null)
            {
                var temp = Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill3UnlockCheckData.IsReach(libRole.BaseData, libRole);
                libRole.BaseData.CareerUnlockRecord.BattleSkillUnlockRecord.Pos3CurrentValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill3UnlockCheckData.GetCurrentValue(libRole);
                libRole.BaseData.CareerUnlockRecord.BattleSkillUnlockRecord.Pos3TargetValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill3UnlockCheckData.GetTargetValue();
            }
            /*****************************焦点页签数值记录****************************/
            //衍射服务-焦点 - 1段 - 位置2
            if (Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part2UnlockCheckData != null)
            {
                var temp = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part2UnlockCheckData.IsReach(libRole.BaseData, libRole);
                libRole.BaseData.CareerUnlockRecord.FocusSkill1UnlockRecord.Pos2CurrentValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part2UnlockCheckData.GetCurrentValue(libRole);
                libRole.BaseData.CareerUnlockRecord.FocusSkill1UnlockRecord.Pos2TargetValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part2UnlockCheckData.GetTargetValue();
            }
            //衍射服务-焦点 - 1段 - 位置3
            if (Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part3UnlockCheckData != null)
            {
                var temp = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part3UnlockCheckData.IsReach(libRole.BaseData, libRole);
                libRole.BaseData.CareerUnlockRecord.FocusSkill1UnlockRecord.Pos3CurrentValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part3UnlockCheckData.GetCurrentValue(libRole);
                libRole.BaseData.CareerUnlockRecord.FocusSkill1UnlockRecord.Pos3TargetValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part3UnlockCheckData.GetTargetValue();
            }
            //衍射服务-焦点 - 2段 - 位置2
            if (Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part2UnlockCheckData != null)
            {
                var temp = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part2UnlockCheckData.IsReach(libRole.BaseData, libRole);
                libRole.BaseData.CareerUnlockRecord.FocusSkill2UnlockRecord.Pos2CurrentValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part2UnlockCheckData.GetCurrentValue(libRole);
                libRole.BaseData.CareerUnlockRecord.FocusSkill2UnlockRecord.Pos2TargetValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part2UnlockCheckData.GetTargetValue();
            }
            //衍射服务-焦点 - 2段 - 位置3
            if (Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part3UnlockCheckData != null)
            {
                var temp = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part3UnlockCheckData.IsReach(libRole.BaseData, libRole);
                libRole.BaseData.CareerUnlockRecord.FocusSkill2UnlockRecord.Pos3CurrentValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part3UnlockCheckData.GetCurrentValue(libRole);
                libRole.BaseData.CareerUnlockRecord.FocusSkill2UnlockRecord.Pos3TargetValue = temp? -1 : Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part3UnlockCheckData.GetTargetValue();
            }
        }
    }

    //编辑器开始测试游戏
    public async Task RunEditorGame(RTE_TestConfig testConfig, StoryModuleData moduleData)
    {
        if (IsStart)
        {
            return;
        }

        // Guard against parallel test starts; it is cleared on success and in the catch block.
        IsStart = true;

        // Stored for RestartGame, which replays this exact config and module.
        _testModule = moduleData;
        _testConfig = testConfig;

        try
        {
            var playerRole = new HeroRoleData();

            // Written while a creator instance exists, so the editor key slot is used.
            CurrentModuleKey = moduleData.Key;
            // Uses a fixed library key for the test role; the library data is not added to the
            // hall library.
            var libraryData = new RoleLibraryData();
            //数据清空不保存
            libraryData.Key = "editorRole";
            libraryData.BaseData = playerRole;

            // The first test character becomes the player; an empty character list throws, and the
            // catch block handles it.
            var charactor = testConfig.Charators[0];

            playerRole.LoadConfigData(charactor.CharacterId, true, charactor);
            // Missing model, model name and icon are filled from the role config or override
            // avatar, and custom values already set are kept.
            if (playerRole.ConfigData != null)
            {
                if (playerRole.Custom_ModelReference == null)
                {
                    playerRole.Custom_ModelReference = playerRole.ConfigData.ModelPathReference;
                }

                if (string.IsNullOrEmpty(playerRole.Custom_RoleModelName))
                {
                    playerRole.Custom_RoleModelName = playerRole.ConfigData.RoleModeName;
                }

                if (playerRole.Custom_IconReference == null)
                {
                    playerRole.Custom_IconReference = playerRole.OverrideAvatarReference;
                }
            }

            List<HeroRoleData> teammateDatas = new List<HeroRoleData>();
            teammateDatas.Add(playerRole);

            List<EnterModuleTeammateData> teammates = new List<EnterModuleTeammateData>();
            // Characters after the first become teammates, each installed as a battle player role.
            if (testConfig.Charators.Count > 1)
            {
                for (int i = 1; i < testConfig.Charators.Count; i++)
                {
                    var data = new HeroRoleData();
                    data.IsCustomRole = true;
                    data.LoadConfigData(testConfig.Charators[i].CharacterId, true, testConfig.Charators[i]);

                    BattlePlayerRole role = new BattlePlayerRole();
                    role.Data = data;
                    role.Install(true);
                    
                    // Each teammate gets a fresh id: a GUID with dashes removed and upper-cased,
                    // so 32 hex characters.
                    var guid = Guid.NewGuid();
                    var firstBornId = guid.ToString().Replace("-", "").ToUpper();
                    
                    // Teammates are tagged with the RTE test type, which separates them from the
                    // hub's teammate records.
                    var member = new EnterModuleTeammateData(EEnterModuleTeammateType.RTETest, firstBornId,data);
                    teammates.Add(member);
                    teammateDatas.Add(data);
                }
            }

            // Every test role, the player included, is marked custom and installed into a new
            // battle role, one await at a time.
            for (int i = 0; i < teammateDatas.Count; i++)
            {
                var tempRoleHeroData = teammateDatas[i] as HeroRoleData;

                if (tempRoleHeroData != null)
                {
                    tempRoleHeroData.IsCustomRole = true;
                    BattleRole tempRole = new BattleRole();
                    await tempRoleHeroData.Install(tempRole);
                }
            }

            // Sets the editor current role to the fixed test key.
            FreshCurrentRole(libraryData.Key);

            // Any running game world is unloaded first, followed by a short wait before the new
            // world is set up.
            if (Singleton<GameWorld>.HasInstance)
            {
                await Singleton<GameWorld>.Instance.UnInstall(false);
            }

            await new UnityEngine.WaitForSeconds(0.2f);
            
            // The player is wrapped in a new battle role after the unload, and this wrapper is
            // passed to the world.
            BattlePlayerRole initPlayerRole = new BattlePlayerRole();
            initPlayerRole.Data = playerRole;
            initPlayerRole.Install(true);
            
            // Test clues and global records are added to the player's info as bare keys with
            // default values.
            for (int j = 0; j < testConfig.Clues.Count; j++)
            {
                ClueRecord clueRecord = new ClueRecord();
                clueRecord.ClueKey = testConfig.Clues[j].ClueKey;

                playerRole.Info.ClueRecords.Add(clueRecord);
            }

            // Rule clues are added only when the editor sign config has a matching key; each
            // starts active with the config's inherit state.
            for (int i = 0; i < testConfig.RuleClues.Count; i++)
            {
                if (CreatorHelper.ModuleEditorInfo != null && CreatorHelper.ModuleEditorInfo.SignConfig != null)
                {
                    var configs = CreatorHelper.ModuleEditorInfo.SignConfig.RuleModuleClueConfigs;
                    if (configs != null && configs.Count > 0)
                    {
                        var tmpRuleRecord = testConfig.RuleClues[i];
                        if (tmpRuleRecord != null && !string.IsNullOrEmpty(tmpRuleRecord.ClueKey))
                        {
                            // Keys with no matching config are skipped silently.
                            var data = configs.Find(o => o.Key == tmpRuleRecord.ClueKey);
                            if (data != null)
                            {
                                RuleModuleClueRecord ruleClueRecord = new RuleModuleClueRecord();
                                ruleClueRecord.Active = true;
                                ruleClueRecord.State = data.InheritState;
                                ruleClueRecord.ModuleKey = moduleData.Config.ModuleKey;
                                ruleClueRecord.Key = data.Key;

                                playerRole.Info.RuleModuleClueDatas.Add(ruleClueRecord);
                            }
                        }
                    }
                }
            }

            for (int j = 0; j < testConfig.GlobalRecords.Count; j++)
            {
                MapRecordValue recordValue = new MapRecordValue();
                recordValue.Key = testConfig.GlobalRecords[j].RecordKey;

                playerRole.Info.EventRecords.Add(recordValue);
            }

            //补全队友的模型与头像配置
            for (int i = 0; i < teammates.Count; i++)
            {
                var tempTeammate = teammates[i];

                // Teammates receive the same model and icon defaults as the player, after their
                // install.
                if (tempTeammate.Data.ConfigData != null)
                {
                    if (tempTeammate.Data.Custom_ModelReference == null)
                    {
                        tempTeammate.Data.Custom_ModelReference = tempTeammate.Data.ConfigData.ModelPathReference;
                    }

                    if (string.IsNullOrEmpty(tempTeammate.Data.Custom_RoleModelName))
                    {
                        tempTeammate.Data.Custom_RoleModelName = tempTeammate.Data.ConfigData.RoleModeName;
                    }

                    if (tempTeammate.Data.Custom_IconReference == null)
                    {
                        tempTeammate.Data.Custom_IconReference = tempTeammate.Data.OverrideAvatarReference;
                    }
                }
            }

            // A new game world instance is created and installed with the test player, teammates,
            // config and module.
            Singleton<GameWorld>.CreateInstance();
            await Singleton<GameWorld>.Instance.Install(new GameWorldCreateInfo()
            {
                ModuleKey = CurrentModuleKey,
                PlayerRole = initPlayerRole,
                TestConfig = testConfig,
                Teammates = teammates,
                CurModuleData = moduleData,
            });

            //打开设置与时间控制界面
            PrefabSingleton<UISetAndTimeCtrlPanel>.Instance.Open();

            // The guard is released only after the world install and the panel open have finished.
            IsStart = false;

            // Local references are cleared after the world has taken what it needs.
            playerRole = null;
            libraryData = null;
            teammateDatas = null;
            teammates = null;
        }
        catch (Exception e)
        {
            // Failures are logged and the guard is released, so another test run can start.
            IsStart = false;
            Debug.LogError(e);
        }
    }
}
