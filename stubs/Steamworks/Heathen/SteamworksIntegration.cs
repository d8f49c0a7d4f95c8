// Stand-in for Heathen's Steamworks integration (HeathenEngineering.SteamworksIntegration): no Steam client, so the workshop lists no items and uploads fail.
using System;
using System.Collections.Generic;
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.Events;

namespace HeathenEngineering.SteamworksIntegration
{
    public class SteamworksBehaviour : MonoBehaviour { }

    /// <summary>This app's id, as the Steam client reports it (it throws while none is initialised).</summary>
    public readonly struct AppData
    {
        public readonly AppId_t id;
        AppData(AppId_t id) { this.id = id; }
        public static AppData Me => new AppData(SteamUtils.GetAppID());
    }

    public class WorkshopItem
    {
        public PublishedFileId_t FileId;
        public string Title;
        public string Description;
        public string SpriteUrl;
        public string SaveFloderPath;
        public string metadata;
        public string[] Tags = Array.Empty<string>();
    }

    public class UserGeneratedContentQueryManager : MonoBehaviour
    {
        [Serializable] public class ResultsReturnedEvent : UnityEvent<List<WorkshopItem>> { }

        public ResultsReturnedEvent evtResultsReturned = new ResultsReturnedEvent();

        /// <summary>Queries the items the user uses; with no Steam client the workshop lists no items.</summary>
        public void GetAllUseMod(uint page) => evtResultsReturned.Invoke(new List<WorkshopItem>());
    }

    public struct WorkshopItemDataCreateStatus
    {
        public bool hasError;
        public string errorMessage;
        public CreateItemResult_t? createItemResult;
        public SubmitItemUpdateResult_t? submitItemUpdateResult;
    }

    public struct WorkshopItemDataUpdateStatus
    {
        public bool hasError;
        public string errorMessage;
    }

    public class WorkshopItemData
    {
        public AppData appId;
        public string title;
        public string description;
        public string metadata;
        public ERemoteStoragePublishedFileVisibility visibility;
        public string changeNote;
        public DirectoryInfo content;
        public FileInfo preview;
        public string[] tags;
        public PublishedFileId_t? publishedFileId;

        /// <summary>Uploads the item's changes; with no Steam client it reports failure at once.</summary>
        public void Update(Action<WorkshopItemDataUpdateStatus> callback, Action<UGCUpdateHandle_t> uploadStarted = null)
            => callback?.Invoke(new WorkshopItemDataUpdateStatus { hasError = true, errorMessage = WorkshopUploadWorker.NoClient });
    }

    public class WorkshopUploadWorker
    {
        internal const string NoClient = "Steam is not initialised: the workshop cannot be reached.";
        readonly WorkshopItemData _data;
        WorkshopUploadWorker(WorkshopItemData data) { _data = data; }

        public event EventHandler<WorkshopItemDataCreateStatus> Completed;
        public event EventHandler<UGCUpdateHandle_t> UpdateStarted;

        public static WorkshopUploadWorker Get(WorkshopItemData data) => new WorkshopUploadWorker(data);

        /// <summary>Creates and uploads the item; with no Steam client it completes with an error at once.</summary>
        public void RunCreate() => Completed?.Invoke(this, new WorkshopItemDataCreateStatus
        {
            hasError = true, errorMessage = NoClient, createItemResult = new CreateItemResult_t { m_eResult = EResult.k_EResultFail }
        });
    }
}
