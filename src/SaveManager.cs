using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The game's saves, kept with Easy Save 3 under the persistent data path, in one folder per Steam
/// user ("Default" without Steam):
/// - hall data (GameHallData, with the current role's save slots) in HallData.es3, and a backup
///   copy taken at start-up that is read when the main file cannot be;
/// - the hall world (its module record) in HallWorld.es3;
/// - module saves in Role/(role key)/(module key)/(slot key)/, holding the module record
///   under "GameWorld" and the slot's screenshot. The slots are the PlayerSaveRecord of the
///   current role: "Invisible" is the exit save, "Auto" the auto save, the rest manual saves.
/// </summary>
public class SaveManager : Singleton<SaveManager>
{
    private const string HallDataKey = "HallData";
    private const string HallWorldKey = "HallWorld";
    private const string GameWorldKey = "GameWorld";

    public bool IsSaving;
    public bool IsLoading;
    public bool IsLoadData;

    private string _prefix = "Default";

    protected override void Initialize()
    {
        _prefix = _GetPrefix();
    }

    #region Paths

    /// <summary>
    /// Points the save folder at the signed-in Steam user, or "Default" when there is none.
    /// </summary>
    public Task UpdateSavePathPrefix()
    {
        _prefix = _GetPrefix();
        return Task.CompletedTask;
    }

    private static string _GetPrefix()
    {
        if (MonoSingleton<SteamRuntimeManager>.HasInstance && !string.IsNullOrEmpty(MonoSingleton<SteamRuntimeManager>.Instance.SteamID))
        {
            return MonoSingleton<SteamRuntimeManager>.Instance.SteamID;
        }
        return "Default";
    }

    private string _HallDataPath => _prefix + "/HallData.es3";
    private string _HallDataBackupPath => _prefix + "/HallData_Backup.es3";
    private string _HallWorldPath => _prefix + "/HallWorld.es3";

    private string _RoleFolder()
    {
        var role = Singleton<HallWorld>.Instance.CurrentRole;
        return _prefix + "/Role/" + (role != null ? role.SaveKey : "");
    }

    private string _GetFolderPath(string moduleKey, string saveKey)
    {
        return _RoleFolder() + "/" + moduleKey + "/" + saveKey;
    }

    /// <summary>
    /// The slot's save file of the current module, relative to the persistent data path.
    /// </summary>
    public string GetFilePath(string saveKey)
    {
        return _GetFolderPath(Singleton<HallWorld>.Instance.CurrentModuleKey, saveKey) + "/GameWorld.es3";
    }

    private static string _FullPath(string path)
    {
        return GameHelper.ToUTF_8(Application.persistentDataPath) + "/" + path;
    }

    #endregion

    #region Hall

    public void SaveHallData()
    {
        if (!Singleton<HallWorld>.HasInstance || Singleton<HallWorld>.Instance.HallData == null)
        {
            return;
        }
        GameHelper.SaveFile(HallDataKey, Singleton<HallWorld>.Instance.HallData, _HallDataPath);
    }

    /// <summary>
    /// Reads the hall data; when the main file is missing or unreadable the backup is read, and
    /// with neither the hall starts from new data.
    /// </summary>
    public Task LoadHallData()
    {
        GameHallData data = null;
        if (_HallDataPath.ESCheckValid(HallDataKey))
        {
            data = GameHelper.ESLoad<GameHallData>(HallDataKey, _HallDataPath);
        }
        if (data == null && _HallDataBackupPath.ESCheckValid(HallDataKey))
        {
            Debug.LogError("大厅存档读取失败，使用备份：" + _HallDataBackupPath);
            data = GameHelper.ESLoad<GameHallData>(HallDataKey, _HallDataBackupPath);
        }
        Singleton<HallWorld>.Instance.HallData = data ?? new GameHallData();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Copies a readable hall data file over the backup.
    /// </summary>
    public void SaveBackupHallData()
    {
        try
        {
            if (_HallDataPath.ESCheckValid(HallDataKey))
            {
                File.Copy(_FullPath(_HallDataPath), _FullPath(_HallDataBackupPath), true);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Saves the hall data and the hall world's record.
    /// </summary>
    public void SaveHallWorld()
    {
        SaveHallData();
        var hall = Singleton<HallWorld>.HasInstance ? Singleton<HallWorld>.Instance.HallInstance : null;
        if (hall == null || hall.ModuleRecord == null)
        {
            return;
        }
        var record = hall.ModuleRecord;
        record.Data.UnitRecordRoleDataToSaveStr();
        GameHelper.SaveFile(HallWorldKey, record, _HallWorldPath);
        record.Data.UnitRecrdBackupToData();
    }

    /// <summary>
    /// Builds the hall world from its saved record, or fresh when there is none.
    /// </summary>
    public async Task LoadHallWorld(bool clearRoom)
    {
        HallModuleRecordData_01 record = null;
        if (_HallWorldPath.ESCheckValid(HallWorldKey))
        {
            var data = GameHelper.ESLoad<BaseModuleRecordData>(HallWorldKey, _HallWorldPath);
            // Records saved before versioning are upgraded to the current container.
            if (data != null && data.GetVer() < HallModuleRecordData_01.Ver)
            {
                data = data.Upgrade();
            }
            record = data as HallModuleRecordData_01;
            record?.Data.UnitRecrdSaveStrToData();
        }
        var hallWorld = Singleton<HallWorld>.Instance;
        hallWorld.HallInstance = new HallWorldInstance();
        if (record != null)
        {
            hallWorld.HallInstance.ModuleRecord = record;
        }
        await hallWorld.Reload(clearRoom);
    }

    /// <summary>
    /// Throws away the saved hall world and builds it fresh.
    /// </summary>
    public async Task RestartHallWorld()
    {
        GameHelper.DeleteFile(_HallWorldPath);
        await LoadHallWorld(true);
        SaveHallWorld();
    }

    #endregion

    #region Module saves

    /// <summary>
    /// The save slots of the current role, or null when no role is chosen.
    /// </summary>
    public PlayerSaveRecord GetStorageData()
    {
        if (!Singleton<HallWorld>.HasInstance)
        {
            return null;
        }
        var role = Singleton<HallWorld>.Instance.CurrentRole;
        if (role == null)
        {
            return null;
        }
        if (role.SaveRecord == null)
        {
            role.SaveRecord = new PlayerSaveRecord();
        }
        return role.SaveRecord;
    }

    /// <summary>
    /// Writes the running module into the slot, then its screenshot and time, then the hall data
    /// that lists the slots.
    /// </summary>
    public async void Save(SaveData data)
    {
        if (data == null || !Singleton<GameWorld>.HasInstance || Singleton<GameWorld>.Instance.GameInstance == null)
        {
            return;
        }
        IsSaving = true;
        try
        {
            var record = BattleHelper.ModuleRecord;
            record.SaveKey = data.Key;
            record.UnitRecordRoleDataToSaveStr();
            try
            {
                ES3.Save(GameWorldKey, record, GetFilePath(data.Key));
            }
            finally
            {
                record.UnitRecrdBackupToData();
            }
            try
            {
                await data.FreshData(_GetFolderPath(Singleton<HallWorld>.Instance.CurrentModuleKey, data.Key));
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            data.IsEmpty = false;
            SaveHallData();
            if (PrefabSingleton<UISavePanel>.HasInstance)
            {
                PrefabSingleton<UISavePanel>.Instance.FreshSaveRecord();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        finally
        {
            IsSaving = false;
        }
    }

    /// <summary>
    /// Adds a manual save slot and writes the running module into it.
    /// </summary>
    public void AddSave()
    {
        GetStorageData()?.AddSave(false);
    }

    /// <summary>
    /// Saves into the auto slot while in a module, or the hall while in the hall, with the
    /// auto-save icon shown.
    /// </summary>
    public async Task AutoSave(bool isModuleSave)
    {
        await PrefabSingleton<UISavePanel>.Instance.SetActiveAutoSaveTip(true);
        if (isModuleSave && Singleton<GameWorld>.HasInstance)
        {
            GetStorageData()?.AutoSave();
            while (IsSaving)
            {
                await new WaitForEndOfFrame();
            }
        }
        else
        {
            SaveHallWorld();
        }
        await PrefabSingleton<UISavePanel>.Instance.SetActiveAutoSaveTip(false);
    }

    /// <summary>
    /// The save taken when the game is quit inside a module.
    /// </summary>
    public void ExitSave()
    {
        GetStorageData()?.ExitSave();
    }

    public void ClearExitSave()
    {
        var storage = GetStorageData();
        if (storage == null)
        {
            return;
        }
        _DeleteFolder(_GetFolderPath(Singleton<HallWorld>.Instance.CurrentModuleKey, "Invisible"));
        storage.InvisibleData?.Clear();
    }

    /// <summary>
    /// Deletes one slot: its files go, a manual slot leaves the list, the auto and exit slots are
    /// emptied.
    /// </summary>
    public void DeleteData(SaveData data)
    {
        var storage = GetStorageData();
        if (data == null || storage == null)
        {
            return;
        }
        _DeleteFolder(_GetFolderPath(Singleton<HallWorld>.Instance.CurrentModuleKey, data.Key));
        if (!storage.Saves.Remove(data))
        {
            data.Clear();
        }
        SaveHallData();
    }

    /// <summary>
    /// Deletes every save of the current role and empties its slots.
    /// </summary>
    public void DeleteRoleSaveData()
    {
        var role = Singleton<HallWorld>.HasInstance ? Singleton<HallWorld>.Instance.CurrentRole : null;
        if (role == null)
        {
            return;
        }
        _DeleteFolder(_RoleFolder());
        role.SaveRecord = new PlayerSaveRecord();
        SaveHallData();
    }

    /// <summary>
    /// Whether the current module has the exit save (isAutoSave) or an auto or manual save.
    /// </summary>
    public bool CheackHaveMoudleSaveData(bool isAutoSave = false)
    {
        var storage = GetStorageData();
        if (storage == null)
        {
            return false;
        }
        if (isAutoSave)
        {
            return _SlotExists(storage.InvisibleData);
        }
        return _GetSaves(storage).Count > 0;
    }

    /// <summary>
    /// Whether the module has a save of the current role in any slot.
    /// </summary>
    public bool CheackMoudleSave(string moduleKey)
    {
        var storage = GetStorageData();
        if (storage == null || string.IsNullOrEmpty(moduleKey))
        {
            return false;
        }
        var slots = new List<SaveData>(storage.Saves) { storage.InvisibleData, storage.AutoData };
        return slots.Exists(o => o != null && !o.IsEmpty && ES3.FileExists(_GetFolderPath(moduleKey, o.Key) + "/GameWorld.es3"));
    }

    /// <summary>
    /// Whether the role is the current one and its module has an exit save (isAutoSave) or an auto
    /// or manual save.
    /// </summary>
    public bool CheackHaveRoleSaveData(string roleKey, bool isAutoSave = false)
    {
        var role = Singleton<HallWorld>.HasInstance ? Singleton<HallWorld>.Instance.CurrentRole : null;
        if (role == null || string.IsNullOrEmpty(roleKey) || role.SaveKey != roleKey)
        {
            return false;
        }
        return CheackHaveMoudleSaveData(isAutoSave);
    }

    public void LoadExitSave()
    {
        var storage = GetStorageData();
        if (storage == null)
        {
            return;
        }
        LoadData(storage.InvisibleData, true);
    }

    /// <summary>
    /// Loads the newest of the auto and manual saves.
    /// </summary>
    public void LoadNearistSave()
    {
        var storage = GetStorageData();
        if (storage == null)
        {
            return;
        }
        var saves = _GetSaves(storage);
        if (saves.Count == 0)
        {
            return;
        }
        saves.Sort((a, b) => b.SaveTime.CompareTo(a.SaveTime));
        LoadData(saves[0], false);
    }

    /// <summary>
    /// Leaves the running world (module or hall) and builds the module from the slot's record.
    /// An exit save is used once: it is cleared after it has been loaded.
    /// </summary>
    public async void LoadData(SaveData data, bool isExitSave)
    {
        if (data == null || IsLoading)
        {
            return;
        }
        IsLoading = true;
        try
        {
            string path = GetFilePath(data.Key);
            if (!path.ESCheckValid(GameWorldKey))
            {
                Debug.LogError("存档无效：" + path);
                return;
            }
            var record = GameHelper.ESLoad<ModuleRecordData>(GameWorldKey, path);
            if (record == null)
            {
                return;
            }
            record.UnitRecrdSaveStrToData();

            IsLoadData = true;
            await PrefabSingleton<UILoadingPanel>.Instance.OpenLoading();
            UIHelper.CloseAllUI(false);
            if (Singleton<GameWorld>.HasInstance)
            {
                await Singleton<GameWorld>.Instance.UnInstall(false);
            }
            if (Singleton<HallWorld>.HasInstance)
            {
                Singleton<HallWorld>.Instance.UnInstall();
            }

            Singleton<GameWorld>.CreateInstance();
            await Singleton<GameWorld>.Instance.Install(new GameWorldCreateInfo()
            {
                ModuleKey = record.ModuleKey,
                RecordData = record,
                CurModuleData = record.ModuleData,
                Teammates = record.Teammates,
                PlayerRole = record.HeroRole,
            });
            if (isExitSave)
            {
                ClearExitSave();
                SaveHallData();
            }
            await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        finally
        {
            IsLoadData = false;
            IsLoading = false;
        }
    }

    private bool _SlotExists(SaveData data)
    {
        return data != null && !data.IsEmpty && ES3.FileExists(GetFilePath(data.Key));
    }

    /// <summary>
    /// The auto and manual slots of the current module that hold a save.
    /// </summary>
    private List<SaveData> _GetSaves(PlayerSaveRecord storage)
    {
        var saves = new List<SaveData>();
        if (_SlotExists(storage.AutoData))
        {
            saves.Add(storage.AutoData);
        }
        saves.AddRange(storage.Saves.FindAll(_SlotExists));
        return saves;
    }

    private static void _DeleteFolder(string path)
    {
        try
        {
            string fullPath = _FullPath(path);
            if (Directory.Exists(fullPath))
            {
                Directory.Delete(fullPath, true);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    #endregion
}
