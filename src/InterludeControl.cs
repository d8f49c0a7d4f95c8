/*
 * Runs one role's interlude session: it picks or restores an interlude module for a library role,
 * plays its segments through the UIInterludePanel singleton, shows the choices at the end, and
 * saves progress as InterludeSaveData entries with ES3. The static AllInterlude, SaveDatas and
 * InterludeCompleteRoleKey are shared by every instance, and Init must have loaded them before the
 * other methods run. InitRoleInterlude either resumes a saved entry or clones the role into
 * InterludeRole and prepares _nowSaveData. OnClickStartInterlude then stores that entry and plays
 * the first choose data, and JumpToTarChoose moves between choose datas. Buffered history records
 * join the current save on each SaveInterludeData, and InterludeComplete copies the clone back
 * into the hall library.
 */
using System.Collections.Generic;
using MOD;
using Sirenix.Utilities;
using UnityEngine;
using System.Threading.Tasks;
using System;
using System.Linq;
using System.IO;
using Game;
using GamePlayEvent;
using GameRecord;

/// <summary>
/// Holds the state of the session currently on the panel: the cloned role, the module, the active
/// choose data and the save entry being built.
/// </summary>
public class InterludeControl
{
    /// <summary>
    /// 复制出来的角色基础数据
    /// </summary>
    public HeroRoleData InterludeRole;

    /// <summary>
    /// 当前角色库的Key
    /// </summary>
    public string InterludeRoleKey;
    /// <summary>
    /// The module being played; OnClickRoleNextInterlude replaces it only when a save entry is
    /// present.
    /// </summary>
    private MOD.InterludeData _nowInterlude;
    /// <summary>
    /// The choose data whose segments are playing; ShowChooseDisplay reads its options and
    /// JumpToTarChoose swaps it.
    /// </summary>
    private MOD.InterludeChooseData _nowChooseData;
    /// <summary>
    /// The save entry for this session; it is created in InitRoleInterlude and added to SaveDatas
    /// in OnClickStartInterlude, or taken from SaveDatas on resume, so edits to it change the
    /// listed entry through the same reference.
    /// </summary>
    private InterludeSaveData _nowSaveData;

    /// <summary>
    /// Maps a role key to the module drawn for it; GetRandomInterlude fills each key once, so the
    /// draw stays the same for this instance unless OnClickRoleNextInterlude overwrites it.
    /// </summary>
    private Dictionary<string, MOD.InterludeData> _randomInterlude = new Dictionary<string, MOD.InterludeData>();

    /// <summary>
    /// 所有幕间数据
    /// </summary>
    public static List<MOD.InterludeData> AllInterlude;

    /// <summary>
    /// Every saved session; SaveInterludeData writes the whole list under the key "InterludesSave".
    /// </summary>
    public static List<InterludeSaveData> SaveDatas;

    /// <summary>
    /// Finished pairs stored as ModuleKey + "|" + RoleKey, for example module "M1" and role "R7"
    /// give "M1|R7".
    /// </summary>
    public static List<string> InterludeCompleteRoleKey;

    /// <summary>
    /// Makes the death handling in LiftStateModifier run only once per session; InitRoleInterlude
    /// resets it.
    /// </summary>
    public bool IsBreakOptionRun = false;

    /// <summary>
    /// 缓存幕间记录
    /// </summary>
    public List<GameTextShowRecordData> CacheHistorys = new List<GameTextShowRecordData>();
    
    /// <summary>
    /// Only written here, in Init, when no modules are configured.
    /// </summary>
    private bool _isLoad;

    
    
    
    /// <summary>
    /// Loads the shared module list, saves and completion keys; with no modules it logs an error
    /// and leaves _isLoad false.
    /// </summary>
    public void Init()
    {
        LoadAllInterludeData();
        LoadCompleteRoleKeyData();
        if (AllInterlude == null || AllInterlude.Count <= 0)
        {
            this._isLoad = false;
            Debug.LogError("未配置幕间模组，无法打开界面");
            return;
        }
    }

    /// <summary>
    /// Hooks the role life-state and attribute events to this instance; InitRoleInterlude calls
    /// this on every entry.
    /// </summary>
    public void RegitserEventModifier()
    {
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.LifeStateChange, LiftStateModifier);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.AttrChange, SanStateModifier);
    }

    public void UnRegitserEventModifier()
    {
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.LifeStateChange, LiftStateModifier);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.AttrChange, SanStateModifier);
    }

    /// <summary>
    /// Starts a session for roleKey: it either resumes a stored entry or draws a module, prepares a
    /// fresh save entry, and shows the preview and confirm prompt.
    /// </summary>
    public void InitRoleInterlude(HeroRoleData tarRole,string roleKey)
    {
        RegitserEventModifier();
        IsBreakOptionRun = false;
        PrefabSingleton<UIInterludePanel>.Instance.HideTxtBgImg();
        // A stored entry for this role takes over; _SetInterludeDisplay is async void, so this
        // returns before its playback finishes.
        if (CheckRoleIsSave(roleKey))
        {
            _SetInterludeDisplay(roleKey);
            return;
        }

        // The role is cloned so changes made during the interlude stay off the library copy until
        // InterludeComplete writes them back; data and BattlePlayerRole are linked both ways
        // before Install.
        Game.BattlePlayerRole role = new BattlePlayerRole();
        InterludeRole = GameHelper.Clone<HeroRoleData>(tarRole);
        InterludeRole.Role = role;
        role.Data = InterludeRole;
        InterludeRoleKey = roleKey;
        role.Install(false);
        
        // The draw is keyed by the panel's current element, so the lookup below needs roleKey to
        // equal that element's key and a module to exist for its profession.
        if (!_randomInterlude.ContainsKey(roleKey))
        {
            GetRandomInterlude(PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle);
        }

        _nowInterlude = _randomInterlude[roleKey];
        // This entry is not yet in SaveDatas; nothing is written to disk until the player confirms
        // in OnClickStartInterlude.
        _nowSaveData = new InterludeSaveData();
        _nowSaveData.RoleKey = roleKey;
        _nowSaveData.InterludeKey = _nowInterlude.ModuleKey;
        
        // Starts the module's music and copies it into the new save entry; the returned task is
        // not awaited.
        RestBgmToInterludeStart();

        // The preview appears only when the start text is non-empty; the confirm prompt shows
        // either way.
        if (_nowInterlude.StartInterludeInfo != null && !string.IsNullOrEmpty(_nowInterlude.StartInterludeInfo.InputText))
        {
            PrefabSingleton<UIInterludePanel>.Instance.ShowInterludePreview(_nowInterlude.StartInterludeInfo.GetValue(),
                _nowInterlude.InterludeCoverPath,_nowInterlude.Localization_ModuleName);
        }
        PrefabSingleton<UIInterludePanel>.Instance.ShowConfirmTip();
    }

    /// <summary>
    /// 清除当前控制的角色数据
    /// </summary>
    public void ClearCtrlRoleData()
    {
        InterludeRoleKey = string.Empty;
        InterludeRole = null;
    }
    
    
    
    
    /// <summary>
    /// 加载幕间模组数据
    /// </summary>
    public static void LoadAllInterludeData()
    {
        // Shares the ResManager list itself, so later changes there are seen here.
        AllInterlude = Singleton<ResManager>.Instance.AllInterlude;
        
        // A missing save list becomes an empty one, so the Add in OnClickStartInterlude and the
        // loops elsewhere can use it.
        SaveDatas = (MODHelper.GetInterludeSaveData());
        if (SaveDatas == null)
        {
            SaveDatas = new List<InterludeSaveData>();
        }

    }

    public void LoadCompleteRoleKeyData()
    {
        // The list is used without a null check by CheckRoleEnterInterlude and
        // SaveRoleInterludeComplete.
        InterludeCompleteRoleKey = (MODHelper.GetCompleteKeyData());
    }

    /// <summary>
    /// Returns true when nothing has been drawn yet, false when this role has no draw, and false
    /// when its "ModuleKey|roleKey" pair is already marked complete.
    /// </summary>
    public bool CheckRoleEnterInterlude(string roleKey)
    {
        if (_randomInterlude == null || _randomInterlude.Count <= 0) return true;

        if (!_randomInterlude.ContainsKey(roleKey))
        {
            return false;
        }
        string tarKey = _randomInterlude[roleKey].ModuleKey + "|" + roleKey;
        if (InterludeCompleteRoleKey.Contains(tarKey))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the key from _nowInterlude, not from the drawn map, and writes the whole list each
    /// time a new key is added; an existing key only logs an error.
    /// </summary>
    public void SaveRoleInterludeComplete(string roleKey)
    {
        if (string.IsNullOrEmpty(roleKey))
        {
            return;
        }
        string tarKey = _nowInterlude.ModuleKey + "|" + roleKey;
        if (InterludeCompleteRoleKey.Contains(tarKey) == false)
        {
            InterludeCompleteRoleKey.Add(tarKey);
            MODHelper.SaveInterludeCompleteKey(InterludeCompleteRoleKey);
            return;
        }
        Debug.LogError("重复角色进入幕间：" + tarKey);
    }
    

    /// <summary>
    /// Commits the session: it takes the first choose data, fills the save entry, spends the
    /// panel's PassSpacePoint, saves and then plays. Any exception is only logged.
    /// </summary>
    public async Task OnClickStartInterlude()
    {
        try
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // With no module or no choose data the player sees a popup and the start button is
            // turned back on, so nothing is spent or saved.
            if (_nowInterlude == null || _nowInterlude.Config == null || _nowInterlude.Config.All == null || _nowInterlude.Config.All.Count <= 0)
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("幕间未开放");
                PrefabSingleton<UIInterludePanel>.Instance.SetStartButtonUIState(true);
                return;
            }
            _nowChooseData = _nowInterlude.Config.All[0];
            _nowSaveData.InterludeChooseKey = _nowChooseData.ChooseKey;
            _nowSaveData.RoleData = InterludeRole;
            _nowSaveData.InterludeTxtBgPath = _nowInterlude.InterludeCoverPath;
            // Negating the cost turns it into a deduction, for example a PassSpacePoint of 2
            // changes the points by -2.
            Singleton<HallWorld>.Instance.ChangeSpacePoint(PrefabSingleton<UIInterludePanel>.Instance.PassSpacePoint * -1);
            PrefabSingleton<UIInterludePanel>.Instance.ClearLogTxtElement();
            // The entry is stored and written before playback, so a session cut off partway can be
            // resumed through CheckRoleIsSave.
            SaveDatas.Add(_nowSaveData);
            SaveInterludeData();
            PrefabSingleton<UIInterludePanel>.Instance.HideAllButtonUI();
            await StartInterlude();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// Cycles the role to the next eligible module for its profession, refreshes the preview and
    /// music, and shows the confirm prompt again.
    /// </summary>
    public async Task OnClickRoleNextInterlude()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        PrefabSingleton<UIInterludePanel>.Instance.ClearLogTxtElement();
        PrefabSingleton<UIInterludePanel>.Instance.HideAllButtonUI();
        
        List<MOD.InterludeData> curSearch = SearchInterlude(this.InterludeRole.ProfessionId);
        if (curSearch == null || curSearch.Count <= 0) return;
        int curIndex = curSearch.IndexOf(this._nowInterlude);
        // Wraps to the start: with 3 modules, index 2 goes to 0; a current module missing from the
        // list also restarts at 0.
        if (curIndex == -1 || curIndex == curSearch.Count-1)
        {
            curIndex = 0;
        }
        else
        {
            curIndex = curIndex + 1;
        }
        MOD.InterludeData tar = curSearch[curIndex];
        // Overwrites only an existing draw; a role with no draw gets no entry here.
        if (_randomInterlude.ContainsKey(InterludeRoleKey))
        {
            _randomInterlude[InterludeRoleKey] = tar;
        }
        // _nowInterlude changes only when a save entry exists; otherwise the preview and music
        // below still use the previous module.
        if (_nowSaveData != null)
        {
            _nowInterlude = tar;
            _nowSaveData.InterludeKey = tar.ModuleKey;
        }

        if (_nowInterlude.StartInterludeInfo != null)
        {
            await PrefabSingleton<UIInterludePanel>.Instance.ShowInterludePreview(_nowInterlude.StartInterludeInfo.GetValue(),
                _nowInterlude.InterludeCoverPath,_nowInterlude.Localization_ModuleName);
        }

        await RestBgmToInterludeStart();
        // Copies the module's music into the save entry so a resumed session plays the same track.
        if (_nowInterlude.BGM != null)
        {
            _nowSaveData.BGM.AudioReference = GameHelper.Clone<AudioResourceReference>(_nowInterlude.BGM.AudioReference);
            _nowSaveData.BGM.Volume = _nowInterlude.BGM.Volume;
        }

        await PrefabSingleton<UIInterludePanel>.Instance.ShowConfirmTip();
    }

    /// <summary>
    /// Returns every unlocked module whose excluded-profession list does not contain profId; zeros
    /// in that list are ignored, so [0, 3] shuts out profession 3 only.
    /// </summary>
    public List<MOD.InterludeData> SearchInterlude(int profId)
    {
        List<MOD.InterludeData> interludeDatas = new List<MOD.InterludeData>();
        for (int i = 0; i < AllInterlude.Count; i++)
        {
            MOD.InterludeData curInter = AllInterlude[i];
            if (curInter.IsLock == false)
            {
                bool canAdd = true;
                List<int> curNoProf =curInter.GetNoProfList();

                if (curNoProf != null && curNoProf.Count > 0)
                {
                    for (int j = 0; j < curNoProf.Count; j++)
                    {
                        int curProfId = curNoProf[j];
                        if (curProfId != 0 && curProfId == profId)
                        {
                            canAdd = false;
                            break;
                        }
                    }
                    if (!canAdd)
                    {
                        continue;
                    }
                }
                interludeDatas.Add(curInter);
            }
        }

        return interludeDatas;
    }


    /// <summary>
    /// Returns the cached module for the element's role, or draws one uniformly from
    /// SearchInterlude and caches it; with no eligible module it returns null and caches nothing.
    /// </summary>
    public MOD.InterludeData GetRandomInterlude(UIInterludeRoleElement element)
    {
        if (_randomInterlude.ContainsKey(element.RoleKey))
        {
            return _randomInterlude[element.RoleKey];
        }
        List<MOD.InterludeData> curSearch = SearchInterlude(element.ElementData.ProfessionId);

        if (curSearch == null || curSearch.Count <= 0)
        {
            return null;
        }

        // Random.Range with int bounds excludes the upper bound, so the index always falls in
        // 0..Count-1.
        MOD.InterludeData rTar = curSearch[UnityEngine.Random.Range(0, curSearch.Count)];
        _randomInterlude.Add(element.RoleKey, rTar);
        return rTar;
    }

    /// <summary>
    /// 开始幕间
    /// </summary>
    public async Task StartInterlude()
    {
        // Always restarts from the first choose data, including on resume when the saved history
        // is empty.
        _nowChooseData = _nowInterlude.Config.All[0];
        for (int i = 0; i < _nowChooseData.Segments.Count; i++)
        {
            var segment = _nowChooseData.Segments[i];
            // Once the panel reports a break, the remaining segments are skipped and not shown.
            if (PrefabSingleton<UIInterludePanel>.Instance.IsContentBreak)
            {
                continue;
            }
            await ShowContentDisplay(segment);
        }
        // A broken run skips the choices and the save, so the file keeps its previous state.
        if (PrefabSingleton<UIInterludePanel>.Instance.IsContentBreak)
        {
            //幕间被强制终止时，保留上一次的存档
            return;
        }
        ShowChooseDisplay();
        SaveInterludeData();
    }
    /// <summary>
    /// 保存幕间存档
    /// </summary>
    public void SaveInterludeData()
    {
        var path = MODHelper.GetInterludeSavePath();
        try
        {
            if (_nowSaveData != null)
            {
                // The buffer is cleared on every path so the same records cannot be appended
                // twice.
                _nowSaveData.Historys.AddRange(CacheHistorys);
            }
            CacheHistorys.Clear();

            // With no current session only the buffer is cleared and nothing is written.
            if (_nowSaveData != null)
            {
                ES3.Save("InterludesSave", SaveDatas, path);
            }
        }
        catch (Exception e)
        {
            CacheHistorys.Clear();
            Debug.LogError("幕间存档错误：" + e.Message +"\nPath: "+path + "\nPerPath"+Application.persistentDataPath);
            // Rebuilds the file location from ES3's default directory setting, either the
            // persistent data path or the data path, plus the relative save path.
            string fullPath = ES3Settings.defaultSettings.directory == ES3.Directory.PersistentDataPath ?
                 Application.persistentDataPath : Application.dataPath;
            fullPath += "/" + path;
            if (File.Exists(fullPath))
            {
                File.Delete(fullPath);
                Debug.Log("删除成功");
            }
        }
    }

    /// <summary>
    /// Removes at most one entry matching the current module and role, scanning from the end, and
    /// reports whether it found one; it does not write to disk.
    /// </summary>
    bool _RemoveSaveData()
    {
        bool isFind = false;
        if (SaveDatas != null)
        {
            for (int i = SaveDatas.Count - 1; i >= 0; i--)
            {
                var curData = SaveDatas[i];
                if (_nowInterlude != null 
                    && curData != null 
                    && curData.InterludeKey == _nowInterlude.ModuleKey 
                    && curData.RoleKey == InterludeRoleKey)
                {
                    SaveDatas.RemoveAt(i);
                    isFind = true;
                    break;
                }
            }
        }

        return isFind;
    }
    /// <summary>
    /// 幕间完成
    /// </summary>
    public void InterludeComplete()
    {
        try
        {
            _RemoveSaveData();
            //通用属性
            var libraryRoles = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles;
            for (int i = 0; i < libraryRoles.Count; i++)
            {
                var curRole = libraryRoles[i];
                if (curRole.Key == InterludeRoleKey)
                {
                    // Cloning again keeps the library copy from sharing objects with the session
                    // role.
                    curRole.BaseData = GameHelper.Clone<HeroRoleData>(InterludeRole);
                    break;
                }
            }
            SaveRoleInterludeComplete(InterludeRoleKey);
            SaveInterludeData();
            PrefabSingleton<UIInterludePanel>.Instance.UpdataRoleInfo(InterludeRole);
            PrefabSingleton<UIInterludePanel>.Instance.PanelBackToRoleInfo();
        }
        catch (Exception e)
        {
            Debug.LogError("幕间完成出现错误" + e.Message);
            PrefabSingleton<UIInterludePanel>.Instance.PanelBackToRoleInfo();
        }
       
    }

    /// <summary>
    /// Runs InitRoleInterlude again for the panel's current role; if a save entry exists this
    /// resumes it instead of starting fresh.
    /// </summary>
    public void RestInterlude()
    {
        InitRoleInterlude(PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData, PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.RoleKey);
    }
    /// <summary>
    /// Leaves without finishing: unlike InterludeComplete it never copies InterludeRole back to the
    /// library, so the role panel is refreshed from the element's own data.
    /// </summary>
    public void CloseInterlude()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // When no save entry matched the current episode and role, the save file itself is
        // deleted only if no other entries remain; otherwise the list minus that entry is written back.
        if (!_RemoveSaveData())
        {
            try
            {
                var path = MODHelper.GetInterludeSavePath();
                CacheHistorys.Clear();
                string fullPath = ES3Settings.defaultSettings.directory == ES3.Directory.PersistentDataPath ?
                    Application.persistentDataPath : Application.dataPath;
                fullPath += "/" + path;
                if (File.Exists(fullPath) && (SaveDatas == null || SaveDatas.Count <= 0))
                {
                    File.Delete(fullPath);
                    Debug.Log("删除成功");
                }
            }
            catch
            {
                Debug.LogError("删除失败");
            }
        }
        else
        {
            SaveInterludeData();
        }
        PrefabSingleton<AudioManager>.Instance.StopVoice(0);
        PrefabSingleton<UIInterludePanel>.Instance.UpdataRoleInfo(PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData);
        PrefabSingleton<UIInterludePanel>.Instance.PanelBackToRoleInfo();
    }

    /// <summary>
    /// Handles a role's life-state event: it acts only when the new state in parms[1] is Death and
    /// the session clone is dead too. It then drops the save entry, writes the saves, stops voices
    /// and shows the fail button, once per session.
    /// </summary>
    public async Task LiftStateModifier(int eventMode = 0, params object[] parms)
    {
        var tar = ((ELifeState)parms[1]);
        if (tar != ELifeState.Death) return;
        if (InterludeRole.LifeState != ELifeState.Death) return;
        if (this.IsBreakOptionRun) return;
        
        this.IsBreakOptionRun = true;
        
        GameHelper.MyDebug("进入幕间死亡流程,未实装。", (int)LogType.Log);
        PrefabSingleton<UIInterludePanel>.Instance.SetTouchTipState(false);
        _RemoveSaveData();
        
        SaveInterludeData();
        PrefabSingleton<UIInterludePanel>.Instance.StopAllVoice();
        PrefabSingleton<UIInterludePanel>.Instance.SetFailBtnView();
    }

    public async Task SanStateModifier(int eventMode = 0, params object[] parms)
    {
    }
    /// <summary>
    /// 展示幕间结尾的选项
    /// </summary>
    public void ShowChooseDisplay()
    {
        if (_nowChooseData == null || _nowChooseData.InterludeOptions == null)
        {
            return;
        }
        int validCount = _nowChooseData.InterludeOptions
            .Where(o => o.Localization_BtnDes != null && (!string.IsNullOrEmpty(o.Localization_BtnDes.InputText) || !string.IsNullOrEmpty(o.Localization_BtnDes.TarKey)))
            .ToList().Count;

        PrefabSingleton<UIInterludePanel>.Instance.SetButtonView(UIInterludePanel.EButtonType.Left, null, this);
        PrefabSingleton<UIInterludePanel>.Instance.SetButtonView(UIInterludePanel.EButtonType.Center, null, this);
        PrefabSingleton<UIInterludePanel>.Instance.SetButtonView(UIInterludePanel.EButtonType.Right, null, this);
        switch (validCount)
        {
            case 1:
                PrefabSingleton<UIInterludePanel>.Instance.SetButtonView(UIInterludePanel.EButtonType.Center, _nowChooseData.InterludeOptions[0], this);
                break;
            case 2:
                PrefabSingleton<UIInterludePanel>.Instance.SetButtonView(UIInterludePanel.EButtonType.Left, _nowChooseData.InterludeOptions[0], this);
                PrefabSingleton<UIInterludePanel>.Instance.SetButtonView(UIInterludePanel.EButtonType.Right, _nowChooseData.InterludeOptions[1], this);
                break;
        }
        
    }

    /// <summary>
    /// 展示一段幕间数据
    /// </summary>
    /// <param name="data"></param>
    public async Task ShowContentDisplay(MOD.InterludeSegmentData data)
    {
        GameTextShowRecordData tar = new GameTextShowRecordData()
        {
            SegmentData = data
        };

        await PrefabSingleton<UIInterludePanel>.Instance.ShowContent(tar);
    }

    /// <summary>
    /// 查看角色是否已经保存了幕间
    /// </summary>
    /// <param name="roleKey"></param>
    /// <returns></returns>
    public bool CheckRoleIsSave(string roleKey)
    {
        if (SaveDatas == null || SaveDatas.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < SaveDatas.Count; i++)
        {
            if (SaveDatas[i].RoleKey == roleKey)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Returns the module of the first stored entry for roleKey, or null when there is none or its
    /// key is not in AllInterlude.
    /// </summary>
    public MOD.InterludeData GetRoleInterlude(string roleKey)
    {
        for (int i = 0; i < SaveDatas.Count; i++)
        {
            var tar = SaveDatas[i];
            if (tar.RoleKey == roleKey)
            {
                return _GetInterlude(tar.InterludeKey);
            }
        }

        return null;
    }
    
    /// <summary>
    /// 设置保存幕间的展示
    /// </summary>
    /// <param name="roleKey"></param>
    async void _SetInterludeDisplay(string roleKey)
    {
        for (int i = 0; i < SaveDatas.Count; i++)
        {
            var curData = SaveDatas[i];
            if (curData.RoleKey == roleKey)
            {
                this._nowSaveData = curData;
                _nowInterlude = _GetInterlude(curData.InterludeKey);
                _nowChooseData = _GetInterludeChoose(_nowInterlude,curData.InterludeChooseKey);
                // The saved role is used directly, not cloned, so changes during the resumed
                // session land in the stored entry's RoleData.
                InterludeRole = _nowSaveData.RoleData;
                Game.BattlePlayerRole role = new BattlePlayerRole();
                role.Data = InterludeRole;
                InterludeRole.Role = role;
                role.Install(false);
                InterludeRoleKey = _nowSaveData.RoleKey;
                SwitchInterludeBgm(curData.BGM);
                if (!string.IsNullOrEmpty(_nowSaveData.InterludeTxtBgPath))
                {
                    PrefabSingleton<UIInterludePanel>.Instance.ShowTxtBgImg(_nowSaveData.InterludeTxtBgPath);
                }
                // An entry with no history replays from the first choose data; otherwise the
                // stored log is rebuilt and the saved choice's options are shown.
                if (curData.Historys.Count <= 0)
                {
                    await StartInterlude();
                }
                else
                {
                    _ShowHistoryLog();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Records are held here until the next SaveInterludeData moves them into the current entry.
    /// </summary>
    public void SaveCacheHistoryLog(GameTextShowRecordData recordData)
    {
        CacheHistorys.Add(recordData);
    }
    /// <summary>
    /// Redraws every saved record in order, moves the scroll view, then shows the options of the
    /// current choose data.
    /// </summary>
    private void _ShowHistoryLog()
    {
        var histories = _nowSaveData.Historys;
        for (int i = 0; i < histories.Count; i++)
        {
            PrefabSingleton<UIInterludePanel>.Instance.ShowHisContent(histories[i]);
        }
        PrefabSingleton<UIInterludePanel>.Instance.SetScrollVert();
        ShowChooseDisplay();
    }


    /// <summary>
    /// Linear search by ModuleKey; the first match wins and a missing key gives null.
    /// </summary>
    MOD.InterludeData _GetInterlude(string interludeKey)
    {
        for (int i = 0; i < AllInterlude.Count; i++)
        {
            if (AllInterlude[i].ModuleKey == interludeKey)
            {
                return AllInterlude[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Finds a choose data by key inside the module's config; null module, null config or no match
    /// all return null.
    /// </summary>
    MOD.InterludeChooseData _GetInterludeChoose(MOD.InterludeData interlude,string chooseKey)
    {
        List<MOD.InterludeChooseData> cds = new List<MOD.InterludeChooseData>();
        if (interlude != null && interlude.Config != null)
        {
            cds = interlude.Config.All;
        }
        if (cds == null|| cds.Count <= 0)
        {
            return null;
        }
        for (int i = 0; i < cds.Count; i++)
        {
            if (cds[i] != null && cds[i].ChooseKey == chooseKey)
            {
                return cds[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the saved role of the first entry for roleKey, skipping null entries.
    /// </summary>
    public RoleData GetSaveRoleData(string roleKey)
    {
        if (SaveDatas != null)
        {
            for (int i = 0; i < SaveDatas.Count; i++)
            {
                if (SaveDatas[i] != null && SaveDatas[i].RoleKey == roleKey)
                {
                    return SaveDatas[i].RoleData;
                }
            }
        }

        return null;
    }
    
    /// <summary>
    /// 保存幕间子记录
    /// </summary>
    /// <param name="recordKey"></param>
    public void SaveInterludeRecord(string recordKey)
    {
        var records = _nowSaveData.Record;
        if (!records.Contains(recordKey))
        {
            records.Add(recordKey);
        }
    }

    /// <summary>
    /// 改变角色数据
    /// </summary>
    /// <param name="changeAttrData"></param>
    public async Task ChangeRoleAttr(ChangeAttrData changeAttrData)
    {
        int upValue = _GetChangeAttrValue(changeAttrData);
        await InterludeRole.ChangeAttr(true, changeAttrData, "",true);
        int nextValue = _GetChangeAttrValue(changeAttrData);
        await ShowChangeArrtLog(upValue, nextValue, changeAttrData);
    }

    /// <summary>
    /// 改变角色物品数据
    /// </summary>
    /// <param name="addMode"></param>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    public async Task ChangeRoleItem(EAddChangeMode addMode,int itemId,int num)
    {
        if (itemId == 0) return;

        for (int i = 0; i < num; i++)
        {
            switch (addMode)
            {
                case EAddChangeMode.Add:
                    await ((RoleData)InterludeRole).AddItem(itemId);
                    break;
                case EAddChangeMode.Remove:
                    await InterludeRole.RemoveItem(itemId,false);
                    break;
            }
        }
    }

    /// <summary>
    /// 改变角色特性
    /// </summary>
    /// <param name="specId"></param>
    public async Task ChangeRoleSpec(int specId)
    {
        // Goes through the BattlePlayerRole linked to the clone when the session was set up.
        await TraitHelper.AddTrait(this.InterludeRole.Role,specId);
    }

    /// <summary>
    /// 展示角色数据令改变记录
    /// </summary>
    /// <param name="upValue"></param>
    /// <param name="nextValue"></param>
    /// <param name="changeAttrData"></param>
    public async Task ShowChangeArrtLog(int upValue,int nextValue,ChangeAttrData changeAttrData)
    {
        GameTextShowRecordData rData = new GameTextShowRecordData();
        rData.AttrRecord = new RoleAttrRecordData();
        rData.AttrRecord.ArrtData = changeAttrData;
        rData.AttrRecord.BeforeValue = upValue.ToString();
        rData.AttrRecord.AfterValue = nextValue.ToString();
        await PrefabSingleton<UIInterludePanel>.Instance.ShowContent(rData);
    }

    /// <summary>
    /// Reads the value the change targets; later checks overwrite earlier ones, so a skill wins
    /// over an extra attribute, and an extra attribute over a base one. It returns 0 when no type
    /// is set.
    /// </summary>
    int _GetChangeAttrValue(MOD.ChangeAttrData changeAttrData)
    {
        int value = 0;
        if (changeAttrData.RoleAttr != null && changeAttrData.RoleAttr.Type != EHeroAttribute.None)
        {
            value = BattleHelper.GetAttrVaule(changeAttrData.RoleAttr.Type, InterludeRole);
        }
        if (changeAttrData.RoleExAttr != null && changeAttrData.RoleExAttr.Type != ERoleExtraAttribute.None)
        {
            value = BattleHelper.GetExtraVaule(changeAttrData.RoleExAttr.Type, InterludeRole);
        }

        if (changeAttrData.RoleSkill != null && changeAttrData.RoleSkill.Type != GamePlayEvent.EExploreSkill.None)
        {
            value = BattleHelper.GetSkillVaule(changeAttrData.RoleSkill.Type, InterludeRole);
        }

        return value;
    }


    /// <summary>
    /// Switches to the choose data with tarKey, records it in the save entry and plays its
    /// segments, then shows the choices and saves unless the panel broke off; an unknown key does
    /// nothing.
    /// </summary>
    public async Task JumpToTarChoose(string tarKey)
    {
        var choIces = _nowInterlude.Config.All;
        for (int i = 0; i < choIces.Count; i++)
        {
            if (choIces[i].ChooseKey == tarKey)
            {
                _nowChooseData = choIces[i];
                _nowSaveData.InterludeChooseKey = tarKey;
                
                for (int j = 0; j < _nowChooseData.Segments.Count; j++)
                {
                    var segment = _nowChooseData.Segments[j];

                    if (PrefabSingleton<UIInterludePanel>.Instance.IsContentBreak)
                    {
                        continue;
                    }

                    // Another jump made while a segment is awaited changes the saved key, so the
                    // rest of this loop is skipped and only the newer choice plays.
                    string nowKey = this._nowSaveData.InterludeChooseKey;
                    if (nowKey != tarKey)
                    {
                        
                        continue;
                    }
                    await ShowContentDisplay(segment);
                }
                if (PrefabSingleton<UIInterludePanel>.Instance.IsContentBreak==false)
                {
                    ShowChooseDisplay();
                    SaveInterludeData();
                }
                break;
            }
        }
    }
    
    /// <summary>
    /// 检查幕间子记录  
    /// </summary>
    /// <returns></returns>
    public bool CheckRecord(string recordKey)
    {
        if (_nowSaveData == null || _nowSaveData.Record == null || _nowSaveData.Record.Count <= 0)
        {
            return false;
        }

        var records = _nowSaveData.Record;
        for (int i = 0; i < records.Count; i++)
        {
            if (records[i] == recordKey)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Logs a dice check as a record and waits for the panel to show it.
    /// </summary>
    public async Task ShowDiceCheckLog(EHeroAttribute heroAttr ,GamePlayEvent.EExploreSkill skillType, int rollValue, EDiceResult result)
    {
        GameTextShowRecordData rData = new GameTextShowRecordData();
        rData.DiceRecord = new DiceRecordData();
        rData.DiceRecord.HeroAttr = heroAttr;
        rData.DiceRecord.RollValue = rollValue;
        rData.DiceRecord.Result = result;
        rData.DiceRecord.SkillType = skillType;
        await PrefabSingleton<UIInterludePanel>.Instance.ShowContent(rData);
    }

    /// <summary>
    /// Logs a sanity check's success and fail values the same way.
    /// </summary>
    public async Task ShowSanCheckLog(string sucValue,string failValue)
    {
        GameTextShowRecordData rData = new GameTextShowRecordData();
        rData.SanRecord = new SanRecordData();
        rData.SanRecord.SuccessValue = sucValue;
        rData.SanRecord.FailValue = failValue;
        await PrefabSingleton<UIInterludePanel>.Instance.ShowContent(rData);
    }

    /// <summary>
    /// Plays the clip and mirrors it into the current save entry, cloning the reference so the
    /// entry does not share it with the module; a null clip does nothing.
    /// </summary>
    public async Task SwitchInterludeBgm(AudioClipData clipData)
    {
        if (clipData != null)
        {
            PrefabSingleton<AudioManager>.Instance.SetBgm(clipData);
            if (_nowSaveData.BGM == null)
            {
                _nowSaveData.BGM = new AudioClipData();
            }

            _nowSaveData.BGM.AudioReference = GameHelper.Clone<AudioResourceReference>(clipData.AudioReference);
            _nowSaveData.BGM.Volume = clipData.Volume;
        }
    }

    /// <summary>
    /// Restarts the current module's own music; the call to SwitchInterludeBgm is not awaited.
    /// </summary>
    public async Task RestBgmToInterludeStart()
    {
        if (_nowInterlude != null && _nowInterlude.BGM != null)
        {
            SwitchInterludeBgm(_nowInterlude.BGM);
        }
    }

    /// <summary>
    /// Hide clears the stored path so a resumed session shows no background; Show stores the path
    /// before showing it.
    /// </summary>
    public async Task SetTxtBgImg(InterludeEvent.SetInterludeTxtBg.ETxtBgState setMode,string sprPath)
    {
        switch (setMode)
        {
            case InterludeEvent.SetInterludeTxtBg.ETxtBgState.Hide:
                PrefabSingleton<UIInterludePanel>.Instance.HideTxtBgImg();
                this._nowSaveData.InterludeTxtBgPath = string.Empty;
                break;
            case InterludeEvent.SetInterludeTxtBg.ETxtBgState.Show:
                this._nowSaveData.InterludeTxtBgPath = sprPath;
                PrefabSingleton<UIInterludePanel>.Instance.ShowTxtBgImg(sprPath);
                break;
        }    
    }
    
}

/// <summary>
/// One stored session, serialized as part of the list ES3 saves; the list and BGM fields start
/// non-null so a fresh entry can be filled straight away.
/// </summary>
public class InterludeSaveData
{
    public string RoleKey;
    public HeroRoleData RoleData;
    public string InterludeKey;
    public string InterludeChooseKey;
    public string InterludeTxtBgPath;
    /// <summary>
    /// Keys added by SaveInterludeRecord and checked by CheckRecord.
    /// </summary>
    public List<string> Record = new List<string>();
    public AudioClipData BGM = new AudioClipData();
    /// <summary>
    /// Shown records moved here from CacheHistorys on each save and replayed by _ShowHistoryLog on
    /// resume.
    /// </summary>
    public List<GameTextShowRecordData> Historys = new List<GameTextShowRecordData>();

}
