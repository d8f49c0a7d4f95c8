// Stand-in for Steamworks.NET (Steamworks): no Steam client here, so SteamAPI.Init fails and every API call throws as when not
// initialised, unless STEAM_WORKSHOP_DIR names a folder of workshop items: then Init succeeds for its offline user (OfflineUser.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamAPI
    {
        static readonly List<Action<object>> s_Callbacks = new List<Action<object>>();
        static readonly Queue<object> s_Posted = new Queue<object>();
        static readonly Dictionary<ulong, object> s_Results = new Dictionary<ulong, object>();
        static readonly List<(ulong call, Action<object> dispatch)> s_Waiting = new List<(ulong, Action<object>)>();
        static ulong s_LastCall;
        static OfflineUser s_User;

        /// <summary>Succeeds only when STEAM_WORKSHOP_DIR names a folder: its offline user is signed in.</summary>
        public static bool Init() => (s_User = OfflineUser.FromSetting()) != null;

        /// <summary>Hands each posted callback to the registered Callbacks, and each finished call's result to the CallResult waiting for it.</summary>
        public static void RunCallbacks()
        {
            while (s_Posted.Count > 0)
            {
                object posted = s_Posted.Dequeue();
                foreach (var callback in s_Callbacks.ToArray()) callback(posted);
            }
            foreach (var waiting in s_Waiting.ToArray())
                if (s_Results.Remove(waiting.call, out object result)) { s_Waiting.Remove(waiting); waiting.dispatch(result); }
        }

        public static void Shutdown()
        {
            s_User = null;
            s_Callbacks.Clear(); s_Posted.Clear(); s_Results.Clear(); s_Waiting.Clear();
        }

        internal static Exception NotInitialized() => new InvalidOperationException("Steamworks is not initialized.");
        internal static OfflineUser User => s_User ?? throw NotInitialized();
        internal static void Register(Action<object> callback) => s_Callbacks.Add(callback);
        internal static void Post(object callback) => s_Posted.Enqueue(callback);
        internal static void Wait(SteamAPICall_t call, Action<object> dispatch) => s_Waiting.Add((call.m_SteamAPICall, dispatch));

        /// <summary>An API call whose result is ready at the next RunCallbacks.</summary>
        internal static SteamAPICall_t Call(object result)
        {
            _ = User;
            s_Results[++s_LastCall] = result;
            return new SteamAPICall_t(s_LastCall);
        }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => new CSteamID { m_SteamID = SteamAPI.User.SteamId };
    }

    /// <summary>The language calls answer the language in User.json whenever STEAM_WORKSHOP_DIR names a folder.</summary>
    public static class SteamUtils
    {
        public static AppId_t GetAppID() => new AppId_t(SteamAPI.User.AppId);
        /// <summary>
        /// This reads the setting afresh, so it answers even before Init or after Shutdown.
        /// Steamworks.NET throws until Init succeeds.
        /// </summary>
        public static string GetSteamUILanguage() => (OfflineUser.FromSetting() ?? throw SteamAPI.NotInitialized()).Language;
    }

    public static class SteamApps
    {
        public static string GetCurrentGameLanguage() => (OfflineUser.FromSetting() ?? throw SteamAPI.NotInitialized()).Language;
    }

    /// <summary>No overlay is shown.</summary>
    public static class SteamFriends
    {
        public static void ActivateGameOverlayToWebPage(string pchURL) => _ = SteamAPI.User;
    }

    public static class SteamUserStats
    {
        public static bool GetAchievement(string pchName, out bool pbAchieved) => SteamAPI.User.GetAchievement(pchName, out pbAchieved);
        public static bool SetAchievement(string pchName) => SteamAPI.User.SetAchievement(pchName);
        public static bool ResetAllStats(bool bAchievementsToo) => SteamAPI.User.ResetAllStats(bAchievementsToo);
        public static bool RequestCurrentStats() => SteamAPI.User.RequestCurrentStats();
        public static bool StoreStats() => SteamAPI.User.StoreStats();
    }

    /// <summary>The user's subscribed items are the folder's items; an upload ends as when the workshop cannot be reached.</summary>
    public static class SteamUGC
    {
        const int ResultsPerPage = 50;
        static readonly Dictionary<ulong, (OfflineUser.Item[] page, int total)> s_Queries = new Dictionary<ulong, (OfflineUser.Item[], int)>();
        static ulong s_LastHandle;

        public static EItemUpdateStatus GetItemUpdateProgress(UGCUpdateHandle_t handle, out ulong punBytesProcessed, out ulong punBytesTotal)
        {
            _ = SteamAPI.User;
            punBytesProcessed = punBytesTotal = 0;
            return EItemUpdateStatus.k_EItemUpdateStatusInvalid;
        }

        /// <summary>
        /// Only subscribed and installed are ever reported here, never a pending download or
        /// update.
        /// </summary>
        public static uint GetItemState(PublishedFileId_t nPublishedFileID) =>
            SteamAPI.User.Find(nPublishedFileID.m_PublishedFileId) != null ? (uint)(EItemState.k_EItemStateSubscribed | EItemState.k_EItemStateInstalled) : 0;

        public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp)
        {
            var item = SteamAPI.User.Find(nPublishedFileID.m_PublishedFileId);
            punSizeOnDisk = item?.SizeOnDisk ?? 0;
            pchFolder = item?.Folder ?? "";
            punTimeStamp = item?.TimeStamp ?? 0;
            return item != null;
        }

        public static UGCQueryHandle_t CreateQueryUserUGCRequest(AccountID_t unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType,
            EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            // The account, list type, matching type, sort order and app ids are ignored here, so
            // every query lists the folder's items.
            var items = SteamAPI.User.Items();
            s_Queries[++s_LastHandle] = (items.Skip(((int)unPage - 1) * ResultsPerPage).Take(ResultsPerPage).ToArray(), items.Length);
            return new UGCQueryHandle_t(s_LastHandle);
        }

        public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle) => SteamAPI.Call(new SteamUGCQueryCompleted_t
        {
            m_handle = handle, m_eResult = EResult.k_EResultOK,
            m_unNumResultsReturned = (uint)s_Queries[handle.m_UGCQueryHandle].page.Length, m_unTotalMatchingResults = (uint)s_Queries[handle.m_UGCQueryHandle].total,
        });

        static OfflineUser.Item Result(UGCQueryHandle_t handle, uint index) =>
            s_Queries.TryGetValue(handle.m_UGCQueryHandle, out var query) && index < query.page.Length ? query.page[index] : null;

        public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails)
        {
            var item = Result(handle, index);
            pDetails = item == null ? default : new SteamUGCDetails_t
            {
                m_nPublishedFileId = new PublishedFileId_t(item.Id), m_rgchTitle = item.Title ?? "", m_rgchDescription = item.Description ?? "",
            };
            return item != null;
        }

        /// <summary>
        /// The buffer sizes are ignored in these calls and the whole string is returned, where
        /// Steamworks.NET cuts it to that size.
        /// </summary>
        public static bool GetQueryUGCPreviewURL(UGCQueryHandle_t handle, uint index, out string pchURL, uint cchURLSize)
        {
            var item = Result(handle, index);
            pchURL = item?.PreviewUrl ?? "";
            return item != null;
        }

        public static bool GetQueryUGCMetadata(UGCQueryHandle_t handle, uint index, out string pchMetadata, uint cchMetadatasize)
        {
            var item = Result(handle, index);
            pchMetadata = item?.Metadata ?? "";
            return item != null;
        }

        public static uint GetQueryUGCNumTags(UGCQueryHandle_t handle, uint index) => (uint)(Result(handle, index)?.Tags.Count ?? 0);

        public static bool GetQueryUGCTag(UGCQueryHandle_t handle, uint index, uint indexTag, out string pchValue, uint cchValueSize)
        {
            var tags = Result(handle, index)?.Tags;
            pchValue = tags != null && indexTag < tags.Count ? tags[(int)indexTag] : "";
            return tags != null && indexTag < tags.Count;
        }

        public static uint GetQueryUGCNumKeyValueTags(UGCQueryHandle_t handle, uint index) => (uint)(Result(handle, index)?.KeyValueTags.Count ?? 0);

        public static bool GetQueryUGCKeyValueTag(UGCQueryHandle_t handle, uint index, uint keyValueTagIndex, out string pchKey, uint cchKeySize,
            out string pchValue, uint cchValueSize)
        {
            var tags = Result(handle, index)?.KeyValueTags;
            bool found = tags != null && keyValueTagIndex < tags.Count;
            pchKey = found ? tags[(int)keyValueTagIndex].Key : "";
            pchValue = found ? tags[(int)keyValueTagIndex].Value : "";
            return found;
        }

        public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle) => s_Queries.Remove(handle.m_UGCQueryHandle);

        public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType) =>
            SteamAPI.Call(new CreateItemResult_t { m_eResult = EResult.k_EResultNoConnection });

        public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID)
        {
            _ = SteamAPI.User;
            return new UGCUpdateHandle_t(++s_LastHandle);
        }

        // The item's changes are kept by the handle until SubmitItemUpdate, which cannot reach the workshop.
        public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle) => SteamAPI.User != null;
        /// <summary>
        /// These setters ignore their arguments and return true once initialised, even for an
        /// unknown handle, where Steamworks.NET returns false.
        /// </summary>
        public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription) => SteamAPI.User != null;
        public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder) => SteamAPI.User != null;
        public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile) => SteamAPI.User != null;
        public static bool SetItemMetadata(UGCUpdateHandle_t handle, string pchMetaData) => SteamAPI.User != null;
        public static bool AddItemKeyValueTag(UGCUpdateHandle_t handle, string pchKey, string pchValue) => SteamAPI.User != null;
        public static bool SetItemVisibility(UGCUpdateHandle_t handle, ERemoteStoragePublishedFileVisibility eVisibility) => SteamAPI.User != null;
        public static bool SetItemTags(UGCUpdateHandle_t updateHandle, IList<string> pTags) => SteamAPI.User != null;

        public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote) =>
            SteamAPI.Call(new SubmitItemUpdateResult_t { m_eResult = EResult.k_EResultNoConnection });
    }

    /// <summary>A registered Steam callback: SteamAPI.RunCallbacks calls it with each posted T.</summary>
    public sealed class Callback<T> where T : struct
    {
        public delegate void DispatchDelegate(T param);
        readonly DispatchDelegate _func;
        Callback(DispatchDelegate func) { _func = func; SteamAPI.Register(o => { if (o is T param) _func(param); }); }
        public static Callback<T> Create(DispatchDelegate func) => new Callback<T>(func);
    }

    /// <summary>Waits for the result of one API call: SteamAPI.RunCallbacks calls it once the result is ready.</summary>
    public sealed class CallResult<T> where T : struct
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        SteamAPICall_t _call;
        APIDispatchDelegate _func;
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            // A second Set does not cancel the earlier call: its result still reaches the latest
            // handler. Steamworks.NET cancels it. bIOFailure is always false here.
            _call = hAPICall;
            _func = func;
            SteamAPI.Wait(hAPICall, o => _func?.Invoke((T)o, false));
        }
    }

    public enum EResult { k_EResultNone = 0, k_EResultOK = 1, k_EResultFail = 2, k_EResultNoConnection = 3, k_EResultInvalidParam = 8 }

    [Flags]
    public enum EItemState { k_EItemStateNone = 0, k_EItemStateSubscribed = 1, k_EItemStateLegacyItem = 2, k_EItemStateInstalled = 4,
        k_EItemStateNeedsUpdate = 8, k_EItemStateDownloading = 16, k_EItemStateDownloadPending = 32 }

    public enum EItemUpdateStatus { k_EItemUpdateStatusInvalid }
    public enum ERemoteStoragePublishedFileVisibility { k_ERemoteStoragePublishedFileVisibilityPublic, k_ERemoteStoragePublishedFileVisibilityFriendsOnly,
        k_ERemoteStoragePublishedFileVisibilityPrivate, k_ERemoteStoragePublishedFileVisibilityUnlisted }
    public enum EWorkshopFileType { k_EWorkshopFileTypeFirst = 0 }
    public enum EUserUGCList { k_EUserUGCList_Subscribed = 6 }
    public enum EUGCMatchingUGCType { k_EUGCMatchingUGCType_Items = 0 }
    public enum EUserUGCListSortOrder { k_EUserUGCListSortOrder_CreationOrderDesc = 0 }

    public struct CSteamID
    {
        public ulong m_SteamID;
        public AccountID_t GetAccountID() => new AccountID_t((uint)(m_SteamID & 0xFFFFFFFF));
        public override string ToString() => m_SteamID.ToString();
    }

    public readonly struct AccountID_t { public readonly uint m_AccountID; public AccountID_t(uint value) { m_AccountID = value; } }

    public readonly struct AppId_t
    {
        public readonly uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
        public override string ToString() => m_AppId.ToString();
    }

    public readonly struct CGameID
    {
        readonly ulong _id;
        public CGameID(AppId_t nAppID) { _id = nAppID.m_AppId; }
        public static explicit operator ulong(CGameID id) => id._id;
    }

    public readonly struct PublishedFileId_t
    {
        public readonly ulong m_PublishedFileId;
        public PublishedFileId_t(ulong value) { m_PublishedFileId = value; }
        public override string ToString() => m_PublishedFileId.ToString();
    }

    public readonly struct SteamAPICall_t
    {
        public readonly ulong m_SteamAPICall;
        public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
        public override string ToString() => m_SteamAPICall.ToString();
    }

    public readonly struct UGCUpdateHandle_t { public readonly ulong m_UGCUpdateHandle; public UGCUpdateHandle_t(ulong value) { m_UGCUpdateHandle = value; } }

    public readonly struct UGCQueryHandle_t : IEquatable<UGCQueryHandle_t>
    {
        public static readonly UGCQueryHandle_t Invalid = new UGCQueryHandle_t(ulong.MaxValue);
        public readonly ulong m_UGCQueryHandle;
        public UGCQueryHandle_t(ulong value) { m_UGCQueryHandle = value; }
        public bool Equals(UGCQueryHandle_t other) => m_UGCQueryHandle == other.m_UGCQueryHandle;
        public override bool Equals(object obj) => obj is UGCQueryHandle_t o && Equals(o);
        public override int GetHashCode() => m_UGCQueryHandle.GetHashCode();
        public static bool operator ==(UGCQueryHandle_t a, UGCQueryHandle_t b) => a.Equals(b);
        public static bool operator !=(UGCQueryHandle_t a, UGCQueryHandle_t b) => !a.Equals(b);
    }

    public struct UserStatsReceived_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct UserStatsStored_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct UserAchievementStored_t { public ulong m_nGameID; public string m_rgchAchievementName; public uint m_nCurProgress; public uint m_nMaxProgress; }
    public struct SteamUGCQueryCompleted_t { public UGCQueryHandle_t m_handle; public EResult m_eResult; public uint m_unNumResultsReturned; public uint m_unTotalMatchingResults; }
    public struct SteamUGCDetails_t { public PublishedFileId_t m_nPublishedFileId; public string m_rgchTitle; public string m_rgchDescription; }
    public struct CreateItemResult_t { public EResult m_eResult; public PublishedFileId_t m_nPublishedFileId; public bool m_bUserNeedsToAcceptWorkshopLegalAgreement; }
    public struct SubmitItemUpdateResult_t { public EResult m_eResult; public bool m_bUserNeedsToAcceptWorkshopLegalAgreement; public PublishedFileId_t m_nPublishedFileId; }
}
