/*
 * Connects the game to Steam in four ways: it publishes and updates Workshop items, lists the
 * current account's subscribed items, reads and stores achievement stats, and keeps a saved list
 * of per-account save folders. Uploads take one of two routes. One uses the integration library's
 * WorkshopItemData, built by LoaderDataToWorksData; the other calls SteamUGC directly, where
 * CreateWinWorkshopItem creates the item and then hands off to UpdateWinWorkshopItem. Each async
 * method starts a Steam request, lets a callback set local flags, and checks those flags once per
 * frame while it feeds the progress panel. Item listing shares SteamUGC_AllItems, the page
 * counters and _ugcIsReceiveItemsFinish between the waiting methods and the query callbacks, so
 * two listings running together would write into the same list. Achievement stats are requested
 * and stored from Update, driven by m_bRequestedStats and m_bStoresStats, once
 * InitSteamAchievements has registered the callbacks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using MOD;
using UnityEngine.Events;
using LitJson;
using Steamworks;
using System.Threading.Tasks;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using ES3Internal;
using HeathenEngineering.SteamworksIntegration;

/// <summary>
/// One instance serves every caller, so the listing fields and achievement flags below are shared
/// by every call that overlaps another.
/// </summary>
public class SteamRuntimeManager : MonoSingleton<SteamRuntimeManager>
{
    /// <summary>
    /// Decimal text of the 64-bit Steam account id, set by Initialize or Init and then handed to
    /// BattleHelper.SaveTempSteamRecord.
    /// </summary>
    public string SteamID;
    public SteamworksBehaviour WorksBehaviour;
    /// <summary>
    /// Filled by Init from the manager object; UGC_CreateQueryRequest dereferences it, so Init must
    /// run before that method.
    /// </summary>
    public UserGeneratedContentQueryManager QueryContent;
    
    
    const string WORKSHOP_INFO_FILE = "WorkshopConfig.txt";
    /// <summary>
    /// Cleared by the two UGC_Update methods, and set by a query callback after the last page,
    /// after a failed query, or when no valid query handle could be made.
    /// </summary>
    private bool _ugcIsReceiveItemsFinish = false;
    /// <summary>
    /// Save records are reconciled first because that step needs no Steam API; the account id is
    /// read only when Steam has started, since GetSteamID depends on it.
    /// </summary>
    protected override void Initialize()
    {
        UpdateSteamSaveRecords();
        if (SteamManagerInitialized)
        {
            SteamID = SteamUser.GetSteamID().m_SteamID.ToString();
            BattleHelper.SaveTempSteamRecord(SteamID);
        }
    }

    /// <summary>
    /// Unlike Initialize, this does not check SteamManagerInitialized before reading the account
    /// id.
    /// </summary>
    public void Init(GameObject managerObj)
    {
        WorksBehaviour = managerObj.GetComponent<SteamworksBehaviour>();
        QueryContent = managerObj.GetComponent<UserGeneratedContentQueryManager>();

        SteamID = SteamUser.GetSteamID().m_SteamID.ToString();
        BattleHelper.SaveTempSteamRecord(SteamID);
    }
    
    /// <summary>
    /// Flow: convert uploader data, start the library's create worker, poll upload progress every
    /// frame until Completed fires, then branch on the legal-agreement flag, then on errors, then
    /// on success.
    /// </summary>
    public async Task CreateWorkshopItem(UGCUploaderData uploaderData)
    {
        bool isFinishRec = false;
        bool isFailure = false;
        WorkshopItemDataCreateStatus finishStatus = new WorkshopItemDataCreateStatus();
        // Assigning default(UGCUpdateHandle_t) gives the nullable a value, so the polling loop can
        // call .Value before UpdateStarted reports the real handle; until then it asks for the
        // progress of the default handle.
        UGCUpdateHandle_t? updateHandle = default(UGCUpdateHandle_t);
        
        bool isSuc = true;
        // isSuc turns false only when the content folder is missing; a missing preview or empty
        // tags still count as success.
        WorkshopItemData workDate = LoaderDataToWorksData(uploaderData, out isSuc);
        if (!isSuc)
        {
            return;
        }
        WorkshopUploadWorker workshopUploadWorker = HeathenEngineering.SteamworksIntegration.WorkshopUploadWorker.Get(workDate);
        // Both handlers are attached before RunCreate starts the work, so neither event can fire
        // before a handler exists.
        workshopUploadWorker.Completed += (object complateData, WorkshopItemDataCreateStatus finishInfo) =>
        {
            isFinishRec = true;
            isFailure = finishInfo.hasError;
            finishStatus = finishInfo;
        };
        workshopUploadWorker.UpdateStarted += (object startData, UGCUpdateHandle_t handleValue) =>
        {
            updateHandle = handleValue;
        };
        workshopUploadWorker.RunCreate();
        PrefabSingleton<UIProgressBarPanel>.Instance.Open("资源上传中");
        // The only way out of this loop is the Completed event; the loop has no timeout or cancel
        // check.
        while (!isFinishRec)
        {
            SteamUGC.GetItemUpdateProgress(updateHandle.Value,out ulong processed, out ulong total);
            PrefabSingleton<UIProgressBarPanel>.Instance.UpdateValue(processed, total);
            await new WaitForEndOfFrame();
        }
        // Checked before isFailure because an item that needs the legal agreement is not handled
        // as an error; an unset createItemResult falls through to the failure check.
        if (finishStatus.createItemResult.HasValue && finishStatus.createItemResult.Value.m_bUserNeedsToAcceptWorkshopLegalAgreement)
        {
            PrefabSingleton<UIProgressBarPanel>.Instance.Close();
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("提交此物品需要您同意了创意工坊服务条款", "确定", "放弃", ()=>{SteamFriends.ActivateGameOverlayToWebPage("http://steamcommunity.com/workshop/workshoplegalagreement/");}, ()=>{}, true, true);
            return;
        }
        else if (isFailure)
        {
            string errorText = string.Format("创建创意工坊物品失败，报错码:{0}", finishStatus.errorMessage);
            PrefabSingleton<UIProgressBarPanel>.Instance.Close();
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(errorText, "确定", "放弃", ()=>{}, ()=>{});
            return;
        }
        else
        {
            await PrefabSingleton<UIProgressBarPanel>.Instance.FinishValue();
            // GetValueOrDefault yields file id 0 when the worker reported no submit result.
            uploaderData.FileId = finishStatus.submitItemUpdateResult.GetValueOrDefault().m_nPublishedFileId.m_PublishedFileId;
            // The updated uploader data, now holding FileId, is written into the content folder,
            // so a later update can target the same published item.
            GameHelper.SaveFile("Uploader", uploaderData, uploaderData.ContentPath + "/" + "Uploader");
            SteamFriends.ActivateGameOverlayToWebPage(string.Format("steam://url/CommunityFilePage/{0}", finishStatus.submitItemUpdateResult.GetValueOrDefault().m_nPublishedFileId.m_PublishedFileId.ToString()));
        }
    }
    
    /// <summary>
    /// Same polling pattern as CreateWorkshopItem, but it calls WorkshopItemData.Update.
    /// LoaderDataToWorksData sets publishedFileId only when uploaderData.FileId is nonzero.
    /// </summary>
    public async Task UpdateWorkshopItem(UGCUploaderData uploaderData)
    {
        bool isFinishRec = false;
        bool isFailure = false;
        WorkshopItemDataUpdateStatus updateStatus = new WorkshopItemDataUpdateStatus();
        UGCUpdateHandle_t? updateHandle = default(UGCUpdateHandle_t);
        bool isSuc = true;
        WorkshopItemData workDate = LoaderDataToWorksData(uploaderData, out isSuc);
        if (!isSuc)
        {
            return;
        }
        // The first callback reports completion and the second reports the update handle, which
        // the polling loop reads below.
        workDate.Update((WorkshopItemDataUpdateStatus finishStatusCall) =>
        {
            isFinishRec = true;
            isFailure = finishStatusCall.hasError;
            updateStatus = finishStatusCall;
        }, (UGCUpdateHandle_t updateValue) =>
        {
            updateHandle = updateValue;
        });
        PrefabSingleton<UIProgressBarPanel>.Instance.Open("资源上传中");
        while (!isFinishRec)
        {
            SteamUGC.GetItemUpdateProgress(updateHandle.Value,out ulong processed, out ulong total);
            PrefabSingleton<UIProgressBarPanel>.Instance.UpdateValue(processed, total);
            await new WaitForEndOfFrame();
        }
        if (isFailure)
        {
            string errorText = string.Format("创建创意工坊物品失败，报错码:{0}", updateStatus.errorMessage);
            PrefabSingleton<UIProgressBarPanel>.Instance.Close();
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(errorText, "确定", "放弃", ()=>{}, ()=>{});
        }
        else
        {
            SteamUGC.SubmitItemUpdate(updateHandle.GetValueOrDefault(), uploaderData.ChangeNote);
            await PrefabSingleton<UIProgressBarPanel>.Instance.FinishValue();
            GameHelper.SaveFile("Uploader", uploaderData, uploaderData.ContentPath + "/" + "Uploader");
            // The page opened is the FileId already stored in uploaderData; an update does not
            // change it.
            SteamFriends.ActivateGameOverlayToWebPage(string.Format("steam://url/CommunityFilePage/{0}", uploaderData.FileId.ToString()));
        }
    }

    /// <summary>
    /// Resets the shared paging state, starts page 1 through the event-based query, then waits
    /// frame by frame until a callback sets _ugcIsReceiveItemsFinish.
    /// </summary>
    public async Task UGC_UpdateAllItems()
    {
        _ugcCurLoadPage = 1;
        _ugcResultItemCount = 0;
        SteamUGC_AllItems.Clear();
        _ugcIsReceiveItemsFinish = false;
        UGC_CreateQueryRequest(_ugcCurLoadPage);
        while (!_ugcIsReceiveItemsFinish)
        {
            await new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Collects results across pages; only the two UGC_Update methods clear it.
    /// </summary>
    public List<UGCItemData> SteamUGC_AllItems = new List<UGCItemData>();
    /// <summary>
    /// The shown code only sets this to 1; later page numbers travel as the index argument of the
    /// query methods.
    /// </summary>
    public uint _ugcCurLoadPage = 1;
    /// <summary>
    /// Running total of results reported across pages. The query callbacks compare it with Steam's
    /// total match count to decide whether to fetch another page.
    /// </summary>
    public uint _ugcResultItemCount = 0;
    /// <summary>
    /// Stored so the next call can remove the previous listener before it adds a new one.
    /// </summary>
    private UnityAction<List<WorkshopItem>> _ugcResultsListener;
    /// <summary>
    /// Each call replaces the listener it added to evtResultsReturned, so every result set is
    /// appended once to SteamUGC_AllItems.
    /// </summary>
    public void UGC_CreateQueryRequest(uint index = 1)
    {
        if (_ugcResultsListener != null)
        {
            QueryContent.evtResultsReturned.RemoveListener(_ugcResultsListener);
        }
        // Maps each returned WorkshopItem to a UGCItemData. Item state is read live from SteamUGC,
        // not taken from the WorkshopItem.
        _ugcResultsListener = (List<WorkshopItem> o) =>
        {
            for (int i = 0; i < o.Count; i++)
            {
                UGCItemData iOneResult = new UGCItemData();
                var item = o[i];
                iOneResult.Id = item.FileId.m_PublishedFileId;
                iOneResult.LocalData.Id = item.FileId.m_PublishedFileId;
                iOneResult.ItemState = (EItemState)SteamUGC.GetItemState(item.FileId);
                iOneResult.Name = item.Title;
                iOneResult.Des = item.Description;
                iOneResult.SpriteUrl = item.SpriteUrl;
                iOneResult.SaveFolderPath = item.SaveFloderPath;
                iOneResult.MetaData = item.metadata;
                // item.Tags must be non-null; an empty array adds no tags.
                for (int tagIndex = 0; tagIndex < item.Tags.Length; tagIndex++)
                {
                    iOneResult.Tags.Add(item.Tags[tagIndex]);
                }
                
                SteamUGC_AllItems.Add(iOneResult);
            }
            // One batch of results ends the wait; this path does not page.
            _ugcIsReceiveItemsFinish = true;
        };
        QueryContent.evtResultsReturned.AddListener(_ugcResultsListener);
        // Results arrive through evtResultsReturned and are handled by the listener added above.
        QueryContent.GetAllUseMod(1);
        
    }

    /// <summary>
    /// Queries the current account's subscribed items for this app, newest first, at the given
    /// 1-based page, and reads each item's details straight from the query handle.
    /// </summary>
    public void TmpUGC_CreateQueryRequest(uint index = 1)
    {
        UGCQueryHandle_t queryHandle = SteamUGC.CreateQueryUserUGCRequest
            (
                SteamUser.GetSteamID().GetAccountID(),
                EUserUGCList.k_EUserUGCList_Subscribed,
                EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items,
                EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc,
                SteamUtils.GetAppID(),		
                SteamUtils.GetAppID(),
                index);
        // Setting the flag here keeps UGC_UpdateAllItems from waiting forever when no query could
        // be made.
        if (queryHandle == UGCQueryHandle_t.Invalid)
        {
            Debug.LogError("k_UGCQueryHandleInvalid");
            _ugcIsReceiveItemsFinish = true;
            return;
        }
        CallResult<SteamUGCQueryCompleted_t> SteamUGCQueryCompleted_tResult = new CallResult<SteamUGCQueryCompleted_t>();

        // The handler is async so the error dialog below can be awaited without blocking the Steam
        // callback.
        SteamUGCQueryCompleted_tResult.Set(SteamUGC.SendQueryUGCRequest(queryHandle),  async (SteamUGCQueryCompleted_t result, bool bIOFailure) =>
        {
            if (result.m_eResult == EResult.k_EResultOK && !bIOFailure)
            {
                uint numResultsReturned = result.m_unNumResultsReturned;
                uint totalMatchingResults = result.m_unTotalMatchingResults;
                Debug.Log("SteamUGCQueryCompleted_t：" + numResultsReturned + "/" + totalMatchingResults);
                // Every returned result counts, even one whose details fail to load. Example: 120
                // matches come back as pages of 50, 50 and 20; after the third page the count is
                // 120, which is not greater than 120, so the listing finishes.
                _ugcResultItemCount += numResultsReturned;
                for (uint k = 0; k < numResultsReturned; k++)
                {
                    SteamUGCDetails_t details;
                    // When details can't be read the item is only logged and skipped, though it
                    // still counts toward _ugcResultItemCount.
                    if (SteamUGC.GetQueryUGCResult(result.m_handle, k, out details))
                    {
                        UGCItemData iOneResult = new UGCItemData();
                        iOneResult.Install(details);
                        // 4096 is the largest number of characters the call may write for the
                        // preview URL; the same limit applies to metadata and the install folder
                        // below.
                        if(!SteamUGC.GetQueryUGCPreviewURL(result.m_handle, k, out iOneResult.SpriteUrl, 4096))
                        {
                            Debug.Log("SteamUGCQueryCompleted_t 获取图片地址失败");
                        }
                        if (!SteamUGC.GetQueryUGCMetadata(result.m_handle, k, out iOneResult.MetaData, 4096))
                        {
                            Debug.Log("SteamUGCQueryCompleted_t 获取MetaData失败");
                        }
                        iOneResult.ItemState = (EItemState)SteamUGC.GetItemState(details.m_nPublishedFileId);
                        // A failure is only logged; SaveFolderPath keeps whatever the call wrote,
                        // and the install status and timestamp are discarded.
                        if (!SteamUGC.GetItemInstallInfo(details.m_nPublishedFileId, out var installStatus, out iOneResult.SaveFolderPath, 4096,out uint timestamps))
                        {
                            Debug.Log("SteamUGCQueryCompleted_t 获取InstallInfo失败");
                        }
                        uint numTags = SteamUGC.GetQueryUGCNumTags(result.m_handle, k);
                        for (uint j = 0; j < numTags; j++)
                        {
                            if (!SteamUGC.GetQueryUGCTag(result.m_handle, k, j, out string tag, 1024))
                            {
                                Debug.Log("SteamUGCQueryCompleted_t 获取UGCTag失败");
                            }
                            // The tag is added even after a failed read, so the list length always
                            // matches Steam's tag count.
                            iOneResult.Tags.Add(tag);
                        }
                        uint numKeyValues = SteamUGC.GetQueryUGCNumKeyValueTags(result.m_handle, k);
                        for (uint j = 0; j < numKeyValues; j++)
                        {
                            if (SteamUGC.GetQueryUGCKeyValueTag(result.m_handle, k, j, out string key, 1024, out string ValueValue, 1024))
                            {
                                // Several values under one key are gathered into a single list, in
                                // the order Steam returns them.
                                if (!iOneResult.KeyValueTags.ContainsKey(key))
                                {
                                    iOneResult.KeyValueTags.Add(key,new List<string>());
                                }
                                iOneResult.KeyValueTags[key].Add(ValueValue);
                            }
                            else
                            {
                                Debug.Log("SteamUGCQueryCompleted_t 获取KeyValueTag失败");
                            };
                        }
                        SteamUGC_AllItems.Add(iOneResult);
                    }
                    else
                    {
                        Debug.LogError("获取创意工坊物品详情错误:" + k);
                    }
                }
                // Released only after every read from result.m_handle, because reads depend on the
                // handle still being open.
                SteamUGC.ReleaseQueryUGCRequest(result.m_handle);
                if (totalMatchingResults > _ugcResultItemCount)
                {
                    // The next page goes through UGC_CreateQueryRequest, which replaces its
                    // listener and does not run this direct query.
                    UGC_CreateQueryRequest(index + 1);
                }
                else
                {
                    _ugcIsReceiveItemsFinish = true;
                }
            }
            else
            {
                // The dialog shows only if a confirm panel instance already exists; either way the
                // handle is released and the wait ends.
                if (PrefabSingleton<UIMsgConfirmPanel>.HasInstance)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show("获取创意工坊物品信息失败\n" + result.m_eResult.ToString());
                }
                SteamUGC.ReleaseQueryUGCRequest(result.m_handle);
                _ugcIsReceiveItemsFinish = true;
            }
        });
        
        
    }

    

    /// <summary>
    /// Copies uploader fields into the library's item data. isSuc is false only when ContentPath is
    /// empty or not an existing folder, yet the partly filled data is returned in that case too.
    /// </summary>
    public WorkshopItemData LoaderDataToWorksData(UGCUploaderData loaderData, out bool isSuc)
    {
        isSuc = true;
        WorkshopItemData workItemData = new WorkshopItemData();
        // AppData.Me stands for the running app, so the item is published under this game's app
        // id.
        workItemData.appId = HeathenEngineering.SteamworksIntegration.AppData.Me;
        workItemData.title = loaderData.Title;
        workItemData.description = loaderData.Description;
        workItemData.metadata = loaderData.MetaData;
        workItemData.visibility = loaderData.Visibility;
        workItemData.changeNote = loaderData.ChangeNote;
        if (!string.IsNullOrEmpty(loaderData.ContentPath) && Directory.Exists(loaderData.ContentPath))
        {
            workItemData.content = new DirectoryInfo(loaderData.ContentPath);
        }
        else
        {
            Debug.LogError("内容文件夹为空");
            isSuc = false;
        }
        // A missing preview file leaves preview unset without error, whereas UpdateWinWorkshopItem
        // stops when the preview is missing.
        if (!string.IsNullOrEmpty(loaderData.PreviewPath) && File.Exists(loaderData.PreviewPath))
        {
            workItemData.preview = new FileInfo(loaderData.PreviewPath);
        }
        if (loaderData.Tags != null && loaderData.Tags.Count > 0)
        {
            workItemData.tags = loaderData.Tags.ToArray();
        }
        // FileId 0 marks an item not yet published; any other value names the existing item that
        // will be updated.
        if (loaderData.FileId != 0)
        {
            workItemData.publishedFileId = new PublishedFileId_t(loaderData.FileId);
        }

        return workItemData;
    }

    /// <summary>
    /// Every Steam call in this class that checks readiness goes through this property.
    /// </summary>
    public bool SteamManagerInitialized => PCSteamManager.Initialized;

    /// <summary>
    /// Kept in fields so the callback registrations remain referenced for as long as this object
    /// lives.
    /// </summary>
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;


    /// <summary>
    /// Callbacks compare their game id with this one and ignore any event meant for another app.
    /// </summary>
    CGameID m_GameID;

    /// <summary>
    /// m_bRequestedStats false makes the next Update request stats; m_bStoresStats true makes
    /// Update try StoreStats until it succeeds.
    /// </summary>
    bool m_bRequestedStats;
    bool m_bStoresStats;
    /// <summary>
    /// Must run before stats callbacks can arrive. Clearing m_bRequestedStats makes the next Update
    /// request current stats, which in turn triggers OnUserStatsReceived.
    /// </summary>
    public void InitSteamAchievements()
    {
        if (!SteamManagerInitialized)
            return;
        
        //回调初始化
        m_GameID = new CGameID(SteamUtils.GetAppID());

        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
        m_bRequestedStats = false;
    }
    
    
    /// <summary>
    /// On a successful stats result for this game, loads the achievement table and logs whether
    /// each listed SteamId is unlocked; nothing is stored.
    /// </summary>
    void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (!SteamManagerInitialized)
            return;
        //接受成就完成信息
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                GameHelper.MyDebug("Received stats and achievements from Steam", 5);

                List<GameAchievementTableData> achievementList = new List<GameAchievementTableData>();

                //获取解锁成就信息
                MODHelper.GetConfigDatas<GameAchievementTableData>(GameAchievementTableData.FolderName, (List<GameAchievementTableData> o) =>
                {
                    achievementList = o;
                }, "Data");

                for (int i = 0; i < achievementList.Count; i++)
                {
                    bool pbAchieved = false;
                    string steamId = achievementList[i].SteamId;

                    //轮询获取成就解锁情况
                    bool ret = SteamUserStats.GetAchievement(steamId, out pbAchieved);

                    GameHelper.MyDebug(steamId + " achieved:" + pbAchieved, 5);

                    if (!ret)
                    {
                        GameHelper.MyDebug("failed for getting achievement:" + steamId, 5);
                    }
                }
            }
            else
            {
                GameHelper.MyDebug("RequestStats - failed, " + pCallback.m_eResult, 5);
            }
        }
    }
    /// <summary>
    /// Handles the result of a StoreStats call that Update issued.
    /// </summary>
    void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        //当成就达成时完成
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                GameHelper.MyDebug("StroeStats-success", 5);
            }
            else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
            {
                GameHelper.MyDebug("StoreStats-failed to validate", 5);

                UserStatsReceived_t c = new UserStatsReceived_t
                {
                    m_eResult = EResult.k_EResultOK,
                    m_nGameID = (ulong)m_GameID
                };
                OnUserStatsReceived(c);
            }
            else
            {
                GameHelper.MyDebug("failed-StroeStats", 5);
            }

        }
    }
    /// <summary>
    /// Steam sends this for an unlock and for progress updates alike.
    /// </summary>
    void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            // A max progress of 0 marks a plain unlock; otherwise the pair is the progress, such
            // as (3,10).
            if (0 == pCallback.m_nMaxProgress)
            {
                GameHelper.MyDebug("Achievement " + pCallback.m_rgchAchievementName + " unlocked", 5);
            }
            else
            {
                GameHelper.MyDebug("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress.ToString() + "," + pCallback.m_nMaxProgress.ToString() + ")", 5);
            }
        }
    }
    /// <summary>
    /// Keeps an Easy Save list, under key and file "SteamSaveRecord", of account-style folders
    /// found in persistentDataPath. A folder qualifies if its name is not "Default" and parses as a
    /// ulong. Each scan adds at most one folder, because the loop breaks after the first match. If
    /// the key is missing the list is built fresh; if anything throws, the record file is deleted
    /// and rebuilt.
    /// </summary>
    public void UpdateSteamSaveRecords()
    {
        try
        {
            if (ES3.KeyExists("SteamSaveRecord", "SteamSaveRecord"))
            {
                List<string> saveRecord = ES3.Load<List<string>>("SteamSaveRecord", "SteamSaveRecord");
                if (saveRecord.Count > 0)
                {
                    List<string> invalidSteamID = new List<string>();
                    for (int i = 0; i < saveRecord.Count; i++)
                    {
                        string steamID = saveRecord[i];
                        if (!Directory.Exists(GameHelper.ToUTF_8(Application.persistentDataPath) + "/" + steamID))
                        {
                            invalidSteamID.Add(steamID);
                        }
                        else
                        {
                            invalidSteamID.Add(steamID);
                        }


                    }
                    if (invalidSteamID.Count > 0)
                    {
                        invalidSteamID.ForEach(o =>
                        {
                            saveRecord.Remove(o);
                        });
                    }
                }
                //检查是否并无记录且文件夹目录并无SteamID记录
                DirectoryInfo theFolder = new DirectoryInfo(GameHelper.ToUTF_8(Application.persistentDataPath));
                DirectoryInfo[] dirInfo = theFolder.GetDirectories("*", SearchOption.TopDirectoryOnly);
                foreach(DirectoryInfo item in dirInfo)
                {
                    string curFolder = item.Name;
                    // Example: with folders Default, 111 and 222 and neither in the list, only 111
                    // is added on this run, assuming it is listed first.
                    if(curFolder!="Default" && ulong.TryParse(curFolder,out _) && !saveRecord.Contains(curFolder))
                    {
                        saveRecord.Add(curFolder);
                        break;
                    }
                }
                // Saved even when nothing changed.
                ES3.Save<List<string>>("SteamSaveRecord", saveRecord, "SteamSaveRecord");
            }
            else
            {
                List<string> saveRecord = new List<string>();
                //检查文件夹目录是否存在SteamID记录
                DirectoryInfo theFolder = new DirectoryInfo(GameHelper.ToUTF_8(Application.persistentDataPath));
                DirectoryInfo[] dirInfo = theFolder.GetDirectories("*", SearchOption.TopDirectoryOnly);
                foreach (DirectoryInfo item in dirInfo)
                {
                    string curFolder = item.Name;
                    if (curFolder != "Default" && ulong.TryParse(curFolder,out _) && !saveRecord.Contains(curFolder))
                    {
                        saveRecord.Add(curFolder);
                        break;
                    }
                }
                // Saved only when a folder was found, so a save folder with no accounts gets no
                // record file.
                if (saveRecord.Count > 0)
                    ES3.Save<List<string>>("SteamSaveRecord", saveRecord, "SteamSaveRecord");
            }
        }
        catch
        {
            // Any failure in loading, pruning or scanning ends up here; the record file is removed
            // before the list is rebuilt by the same single-folder scan.
            if (File.Exists(GameHelper.ToUTF_8(Application.persistentDataPath) + "/SteamSaveRecord"))
            {
                File.Delete(GameHelper.ToUTF_8(Application.persistentDataPath)+ "/SteamSaveRecord");
            }
            List<string> saveRecord = new List<string>();

            //检查文件夹目录是否存在SteamID记录
            DirectoryInfo theFolder = new DirectoryInfo(GameHelper.ToUTF_8(Application.persistentDataPath));
            DirectoryInfo[] dirInfo = theFolder.GetDirectories("*", SearchOption.TopDirectoryOnly);
            foreach (DirectoryInfo item in dirInfo)
            {
                string curFolder = item.Name;
                if (curFolder != "Default" && ulong.TryParse(curFolder, out _) && !saveRecord.Contains(curFolder))
                {
                    saveRecord.Add(curFolder);
                    break;
                }
            }
            if (saveRecord.Count > 0)
                ES3.Save<List<string>>("SteamSaveRecord", saveRecord, "SteamSaveRecord");
        }
    }
    /// <summary>
    /// Creates an empty item through SteamUGC, waits for the create result, stores the new FileId
    /// in uploaderData, and then fills and submits the item through UpdateWinWorkshopItem.
    /// </summary>
    public async Task CreateWinWorkshopItem(UGCUploaderData uploaderData)
    {
        if (SteamManagerInitialized)
        {
            bool isFinishRec = false;
            bool isFailure = false;
            SteamAPICall_t createWorkshopItem = SteamUGC.CreateItem(SteamUtils.GetAppID(), EWorkshopFileType.k_EWorkshopFileTypeFirst);
            CallResult<CreateItemResult_t> create_item_Result_t_CallResult = new CallResult<CreateItemResult_t>();
            create_item_Result_t_CallResult.Set(createWorkshopItem,  async (CreateItemResult_t result, bool bIOFailure) =>
            {
                // The legal-agreement case counts as a failure here. The flags are set before the
                // dialog is awaited, so the waiting loop ends while the dialog is still open.
                if (result.m_bUserNeedsToAcceptWorkshopLegalAgreement)
                {
                    isFailure = true;
                    isFinishRec = true;
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("提交此物品需要您同意了创意工坊服务条款", "确定", "放弃", ()=>{SteamFriends.ActivateGameOverlayToWebPage("http://steamcommunity.com/workshop/workshoplegalagreement/");}, ()=>{}, true, true);    
                }
                else if (result.m_eResult == EResult.k_EResultOK && !bIOFailure)
                {
                    // FileId is set before isFinishRec, so UpdateWinWorkshopItem reads the new id.
                    uploaderData.FileId = result.m_nPublishedFileId.m_PublishedFileId;
                    isFinishRec = true;
                }
                else
                {
                    isFinishRec = true;
                    isFailure = true;
                    string errorText = string.Format("创建创意工坊物品失败，报错码:{0}", result.m_eResult.ToString());
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(errorText, "确定", "放弃", ()=>{}, ()=>{});
                }
            });
            Debug.Log("CreateWorkshopItem发送MOD创建申请:" + createWorkshopItem + "," + SteamUtils.GetAppID());
            
            while (!isFinishRec)
            {
                // Closing the mod manager panel stops the wait. A late create result can still set
                // uploaderData.FileId afterwards, but nothing submits content for it.
                if (PrefabSingleton<UIMODManagerPanel>.Instance.IsOpen == false)
                {
                    Debug.Log("CreateWorkshopItem中断创建");
                    return;
                }
                await new WaitForEndOfFrame();
            }
            if (isFailure)
            {
                return;
            }
            await UpdateWinWorkshopItem(uploaderData);
        }
        else
        {
            Debug.LogError("Steam Manager Initialize Fail");
        }
    }
    /// <summary>
    /// Starts an update handle for uploaderData.FileId, applies the title, description, content,
    /// preview, metadata, key-value tags, visibility and tags, then submits and polls progress
    /// until the submit result arrives.
    /// </summary>
    public async Task UpdateWinWorkshopItem(UGCUploaderData uploaderData)
    {
        if (SteamManagerInitialized)
        {
            bool isFinishRec = false;
            PublishedFileId_t publishedFileId = new PublishedFileId_t(uploaderData.FileId);
            UGCUpdateHandle_t handle = SteamUGC.StartItemUpdate(SteamUtils.GetAppID(), publishedFileId);
            if (!string.IsNullOrEmpty(uploaderData.Title))
            {
                SteamUGC.SetItemTitle(handle, uploaderData.Title);
            }
            if (!string.IsNullOrEmpty(uploaderData.Description))
            {
                SteamUGC.SetItemDescription(handle, uploaderData.Description);
            }

            // An empty or null title or description is skipped and leaves the existing value in
            // place, but the content folder and preview file are both required.
            if (!string.IsNullOrEmpty(uploaderData.ContentPath) && Directory.Exists(uploaderData.ContentPath))
            {
                SteamUGC.SetItemContent(handle, uploaderData.ContentPath);
            }
            else
            {
                // Directory.Exists returns false for a null or empty path, so reaching this branch
                // always shows the message and returns, and the handle is never submitted.
                if (!Directory.Exists(uploaderData.ContentPath))
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("未找到创意工坊文件", "确定", "", ()=>{}, ()=>{});
                    return;
                }
            }

            if (!string.IsNullOrEmpty(uploaderData.PreviewPath) && File.Exists(uploaderData.PreviewPath))
            {
                SteamUGC.SetItemPreview(handle, uploaderData.PreviewPath);
            }
            else
            {
                // Same reasoning as the content check: File.Exists is false for a null or empty
                // path, so a missing preview always stops here.
                if (!File.Exists(uploaderData.PreviewPath))
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("未找到创意工坊封面文件", "确定", "", ()=>{}, ()=>{});
                    return;
                }
            }
            if (!string.IsNullOrEmpty(uploaderData.MetaData))
            {
                SteamUGC.SetItemMetadata(handle, uploaderData.MetaData);
            }
            // KeyValueTags and Tags must be non-null. Entries with an empty key are skipped, and
            // each value in a list becomes its own key-value pair.
            foreach (var item in uploaderData.KeyValueTags)
            {
                if (!string.IsNullOrEmpty(item.Key))
                {
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        SteamUGC.AddItemKeyValueTag(handle, item.Key, item.Value[i]);
                    }
                }
            }
            SteamUGC.SetItemVisibility(handle, uploaderData.Visibility);
            if (uploaderData.Tags.Count > 0)
            {
                SteamUGC.SetItemTags(handle, uploaderData.Tags);
            }
            
            CallResult<SubmitItemUpdateResult_t> SubmitItemUpdateResult = new CallResult<SubmitItemUpdateResult_t>();
            SteamAPICall_t submitWorkshopItem = SteamUGC.SubmitItemUpdate(handle, uploaderData.ChangeNote);
            SubmitItemUpdateResult.Set(submitWorkshopItem, (async (result, bIOFailure) =>
            {
                if (result.m_eResult == EResult.k_EResultOK && !bIOFailure)
                {
                    // The flag is set before FinishValue is awaited, so the polling loop stops
                    // while the panel plays its finish step.
                    isFinishRec = true;
                    await PrefabSingleton<UIProgressBarPanel>.Instance.FinishValue();
                    GameHelper.SaveFile("Uploader", uploaderData, (uploaderData.ContentPath + "/" + "Uploader"));
                    Steamworks.SteamFriends.ActivateGameOverlayToWebPage(string.Format("steam://url/CommunityFilePage/{0}", result.m_nPublishedFileId.ToString()));
                   
                }
                else
                {
                    isFinishRec = true;
                    // The format string comes from localization, and the Steam result code fills
                    // its first placeholder.
                    string errorText = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("提交创意工坊失败提示"),result.m_eResult.ToString());
                    PrefabSingleton<UIProgressBarPanel>.Instance.Close();
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(errorText, "确定", "", ()=>{}, ()=>{});
                }
            }));
            
            Debug.Log("UpdateWorkshopItem发送MOD更新申请");
            
            PrefabSingleton<UIProgressBarPanel>.Instance.Open("资源上传中");
            // Unlike CreateWinWorkshopItem, this loop has no way out other than the submit result.
            while (!isFinishRec)
            {
                SteamUGC.GetItemUpdateProgress(handle,out ulong processed, out ulong total);
                PrefabSingleton<UIProgressBarPanel>.Instance.UpdateValue(processed, total);
                await new WaitForEndOfFrame();
                
            }
        }
        else
        {
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("Steam组件未初始化成功", "确定", "", ()=>{}, ()=>{});
        }
    }

    public void SaveWorkshopFildId(PublishedFileId_t fileId)
    {
        
    }
    
    //真机UGC_Object处理
    #region 
    public async Task UGC_UpdateWinAllItems()
    {
        if (SteamManagerInitialized)
        {
            _ugcCurLoadPage = 1;
            _ugcResultItemCount = 0;
            SteamUGC_AllItems.Clear();
            _ugcIsReceiveItemsFinish = false;
            UGC_CreateWinQueryRequest(_ugcCurLoadPage);
            while (!_ugcIsReceiveItemsFinish)
            {
                await new WaitForEndOfFrame();
            }
        }
       
    }

    /// <summary>
    /// 创意工坊搜索请求返回信息
    /// </summary>
    public void UGC_CreateWinQueryRequest(uint index = 1)
    {
        // The same query as TmpUGC_CreateQueryRequest, but further pages come back through this
        // method itself, so every page uses this direct path.
        UGCQueryHandle_t queryHandle = SteamUGC.CreateQueryUserUGCRequest
            (
                SteamUser.GetSteamID().GetAccountID(),
                EUserUGCList.k_EUserUGCList_Subscribed,
                EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items,
                EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc,
                SteamUtils.GetAppID(),		
                SteamUtils.GetAppID(),
                index);
        if (queryHandle == UGCQueryHandle_t.Invalid)
        {
            Debug.LogError("k_UGCQueryHandleInvalid");
            _ugcIsReceiveItemsFinish = true;
            return;
        }
        CallResult<SteamUGCQueryCompleted_t> SteamUGCQueryCompleted_tResult = new CallResult<SteamUGCQueryCompleted_t>();

        SteamUGCQueryCompleted_tResult.Set(SteamUGC.SendQueryUGCRequest(queryHandle), async (result, bIOFailure) =>
        {
            if (result.m_eResult == EResult.k_EResultOK && !bIOFailure)
            {
                uint numResultsReturned = result.m_unNumResultsReturned;
                uint totalMatchingResults = result.m_unTotalMatchingResults;
                Debug.Log("SteamUGCQueryCompleted_t：" + numResultsReturned + "/" + totalMatchingResults);
                _ugcResultItemCount += numResultsReturned;
                for (uint k = 0; k < numResultsReturned; k++)
                {
                    SteamUGCDetails_t details;
                    if (SteamUGC.GetQueryUGCResult(result.m_handle, k, out details))
                    {
                        UGCItemData iOneResult = new UGCItemData();
                        iOneResult.Install(details);
                        if(!SteamUGC.GetQueryUGCPreviewURL(result.m_handle, k, out iOneResult.SpriteUrl, 4096))
                        {
                            Debug.Log("SteamUGCQueryCompleted_t 获取图片地址失败");
                        }
                        if (!SteamUGC.GetQueryUGCMetadata(result.m_handle, k, out iOneResult.MetaData, 4096))
                        {
                            Debug.Log("SteamUGCQueryCompleted_t 获取MetaData失败");
                        }
                        iOneResult.ItemState = (EItemState)SteamUGC.GetItemState(details.m_nPublishedFileId);
                        if (!SteamUGC.GetItemInstallInfo(details.m_nPublishedFileId, out var installStatus, out iOneResult.SaveFolderPath, 4096,out uint timestamps))
                        {
                            Debug.Log("SteamUGCQueryCompleted_t 获取InstallInfo失败");
                        }
                        uint numTags = SteamUGC.GetQueryUGCNumTags(result.m_handle, k);
                        for (uint j = 0; j < numTags; j++)
                        {
                            if (!SteamUGC.GetQueryUGCTag(result.m_handle, k, j, out string tag, 1024))
                            {
                                Debug.Log("SteamUGCQueryCompleted_t 获取UGCTag失败");
                            }
                            iOneResult.Tags.Add(tag);
                        }
                        uint numKeyValues = SteamUGC.GetQueryUGCNumKeyValueTags(result.m_handle, k);
                        for (uint j = 0; j < numKeyValues; j++)
                        {
                            if (SteamUGC.GetQueryUGCKeyValueTag(result.m_handle, k, j, out string key, 1024, out string ValueValue, 1024))
                            {
                                if (!iOneResult.KeyValueTags.ContainsKey(key))
                                {
                                    iOneResult.KeyValueTags.Add(key,new List<string>());
                                }
                                iOneResult.KeyValueTags[key].Add(ValueValue);
                            }
                            else
                            {
                                Debug.Log("SteamUGCQueryCompleted_t 获取KeyValueTag失败");
                            };
                        }
                        SteamUGC_AllItems.Add(iOneResult);
                        Debug.Log("创意工坊： " + iOneResult.Id + "目标名称: " + iOneResult.Name);
                    }
                    else
                    {
                        Debug.LogError("获取创意工坊物品详情错误:" + k);
                    }
                }
                SteamUGC.ReleaseQueryUGCRequest(result.m_handle);
                if (totalMatchingResults > _ugcResultItemCount)
                {
                    // Each page is a new request with its own handle; results keep adding to
                    // SteamUGC_AllItems until the running count reaches the total.
                    UGC_CreateWinQueryRequest(index + 1);
                }
                else
                {
                    _ugcIsReceiveItemsFinish = true;
                }
            }
            else
            {
                if (PrefabSingleton<UIMsgConfirmPanel>.HasInstance)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show("获取创意工坊物品信息失败\n" + result.m_eResult.ToString());
                }
                SteamUGC.ReleaseQueryUGCRequest(result.m_handle);
                _ugcIsReceiveItemsFinish = true;
            }
        });
    }
    
    #endregion
    /// <summary>
    /// The store flag is set even when Steam isn't initialized, but Update returns early in that
    /// case, so the store waits until Steam is ready.
    /// </summary>
    public void UnlockAchievement(string achievementId)
    {
        GameHelper.MyDebug("解锁steam成就:" + achievementId, 3);
        if (SteamManagerInitialized)
        {
            SteamUserStats.SetAchievement(achievementId);
        }
        m_bStoresStats = true;
    }
    /// <summary>
    /// Runs without an initialization check. It clears stats and achievements, marks a store as
    /// pending, and makes Update request fresh stats.
    /// </summary>
    public void ResetAllAchievement()
    {
        SteamUserStats.ResetAllStats(true);
        m_bStoresStats = true;
        m_bRequestedStats = false;
    }
    /// <summary>
    /// Returns false for an empty id; otherwise returns the flag GetAchievement writes, and does
    /// not check whether the call succeeded.
    /// </summary>
    public bool CheckUnlockAchievement(string achievementId)
    {
        if (string.IsNullOrEmpty(achievementId))
        {
            return false;
        }
        bool isAchieved = false;
        SteamUserStats.GetAchievement(achievementId, out isAchieved);
        GameHelper.MyDebug("检查成就是否已解锁,id:" + achievementId + " achieved:" + isAchieved, 5);
        return isAchieved;
    }
    /// <summary>
    /// Runs each frame: it first requests current stats until a request succeeds, then retries
    /// StoreStats while a store is pending.
    /// </summary>
    private void Update()
    {
        if (!SteamManagerInitialized)
            return;
        //从Steam拉取成就
        if (!m_bRequestedStats)
        {

            if (!SteamManagerInitialized)
            {
                m_bRequestedStats = true;
                return;
            }

            bool bSuccess = SteamUserStats.RequestCurrentStats();

            // This function should only return false if we weren't logged in, and we already checked that.
            // But handle it being false again anyway, just ask again later.
            m_bRequestedStats = bSuccess;
        }

        if (m_bStoresStats)
        {
            bool bSuccess = SteamUserStats.StoreStats();
            // The flag stays true after a failed store, so the next frame tries again.
            m_bStoresStats = !bSuccess;
            // If this failed, we never sent anything to the server, try
            // again later.
        }
    }
}
