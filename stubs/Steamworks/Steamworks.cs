// Stand-in for Steamworks.NET (Steamworks): no Steam client here, so SteamAPI.Init fails and every API call throws as when not initialised.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>No Steam client runs here: initialising always fails.</summary>
        public static bool Init() => false;
        public static void RunCallbacks() { }
        public static void Shutdown() { }

        internal static Exception NotInitialized() => new InvalidOperationException("Steamworks is not initialized.");
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => throw SteamAPI.NotInitialized();
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() => throw SteamAPI.NotInitialized();
        public static string GetSteamUILanguage() => throw SteamAPI.NotInitialized();
    }

    public static class SteamApps
    {
        public static string GetCurrentGameLanguage() => throw SteamAPI.NotInitialized();
    }

    public static class SteamFriends
    {
        public static void ActivateGameOverlayToWebPage(string pchURL) => throw SteamAPI.NotInitialized();
    }

    public static class SteamUserStats
    {
        public static bool GetAchievement(string pchName, out bool pbAchieved) => throw SteamAPI.NotInitialized();
        public static bool SetAchievement(string pchName) => throw SteamAPI.NotInitialized();
        public static bool ResetAllStats(bool bAchievementsToo) => throw SteamAPI.NotInitialized();
        public static bool RequestCurrentStats() => throw SteamAPI.NotInitialized();
        public static bool StoreStats() => throw SteamAPI.NotInitialized();
    }

    public static class SteamUGC
    {
        public static EItemUpdateStatus GetItemUpdateProgress(UGCUpdateHandle_t handle, out ulong punBytesProcessed, out ulong punBytesTotal) => throw SteamAPI.NotInitialized();
        public static uint GetItemState(PublishedFileId_t nPublishedFileID) => throw SteamAPI.NotInitialized();
        public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp) => throw SteamAPI.NotInitialized();
        public static UGCQueryHandle_t CreateQueryUserUGCRequest(AccountID_t unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType,
            EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage) => throw SteamAPI.NotInitialized();
        public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle) => throw SteamAPI.NotInitialized();
        public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails) => throw SteamAPI.NotInitialized();
        public static bool GetQueryUGCPreviewURL(UGCQueryHandle_t handle, uint index, out string pchURL, uint cchURLSize) => throw SteamAPI.NotInitialized();
        public static bool GetQueryUGCMetadata(UGCQueryHandle_t handle, uint index, out string pchMetadata, uint cchMetadatasize) => throw SteamAPI.NotInitialized();
        public static uint GetQueryUGCNumTags(UGCQueryHandle_t handle, uint index) => throw SteamAPI.NotInitialized();
        public static bool GetQueryUGCTag(UGCQueryHandle_t handle, uint index, uint indexTag, out string pchValue, uint cchValueSize) => throw SteamAPI.NotInitialized();
        public static uint GetQueryUGCNumKeyValueTags(UGCQueryHandle_t handle, uint index) => throw SteamAPI.NotInitialized();
        public static bool GetQueryUGCKeyValueTag(UGCQueryHandle_t handle, uint index, uint keyValueTagIndex, out string pchKey, uint cchKeySize,
            out string pchValue, uint cchValueSize) => throw SteamAPI.NotInitialized();
        public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle) => throw SteamAPI.NotInitialized();
        public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType) => throw SteamAPI.NotInitialized();
        public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID) => throw SteamAPI.NotInitialized();
        public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle) => throw SteamAPI.NotInitialized();
        public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription) => throw SteamAPI.NotInitialized();
        public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder) => throw SteamAPI.NotInitialized();
        public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile) => throw SteamAPI.NotInitialized();
        public static bool SetItemMetadata(UGCUpdateHandle_t handle, string pchMetaData) => throw SteamAPI.NotInitialized();
        public static bool AddItemKeyValueTag(UGCUpdateHandle_t handle, string pchKey, string pchValue) => throw SteamAPI.NotInitialized();
        public static bool SetItemVisibility(UGCUpdateHandle_t handle, ERemoteStoragePublishedFileVisibility eVisibility) => throw SteamAPI.NotInitialized();
        public static bool SetItemTags(UGCUpdateHandle_t updateHandle, IList<string> pTags) => throw SteamAPI.NotInitialized();
        public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote) => throw SteamAPI.NotInitialized();
    }

    /// <summary>A registered Steam callback; with no client it is never called.</summary>
    public sealed class Callback<T> where T : struct
    {
        public delegate void DispatchDelegate(T param);
        readonly DispatchDelegate _func;
        Callback(DispatchDelegate func) { _func = func; }
        public static Callback<T> Create(DispatchDelegate func) => new Callback<T>(func);
    }

    /// <summary>Waits for the result of one API call; with no client no call is made, so it is never called.</summary>
    public sealed class CallResult<T> where T : struct
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        SteamAPICall_t _call;
        APIDispatchDelegate _func;
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null) { _call = hAPICall; _func = func; }
    }

    public enum EResult { k_EResultNone = 0, k_EResultOK = 1, k_EResultFail = 2, k_EResultInvalidParam = 8 }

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
        public override string ToString() => m_SteamAPICall.ToString();
    }

    public readonly struct UGCUpdateHandle_t { public readonly ulong m_UGCUpdateHandle; }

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
