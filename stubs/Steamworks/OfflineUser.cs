// Stand-in for the Steam client behind Steamworks.NET: the offline user of the local folder that STEAM_WORKSHOP_DIR names.
// User.json there holds the user (SteamId, AppId, Language, Achievements); each subfolder named by a published file id is an
// item the user subscribed to and installed, described by its Item.json (Title, Description, Tags, KeyValueTags, Metadata, Preview).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Steamworks
{
    internal sealed class OfflineUser
    {
        internal const string Setting = "STEAM_WORKSHOP_DIR";

        public sealed class Item
        {
            [JsonIgnore] public ulong Id;
            [JsonIgnore] public string Folder;
            public string Title;
            public string Description;
            public List<string> Tags = new List<string>();
            public List<KeyValuePair<string, string>> KeyValueTags = new List<KeyValuePair<string, string>>();
            public string Metadata;
            public string Preview;

            /// <summary>The preview file in the item's folder; none when Item.json names none.</summary>
            public string PreviewUrl => string.IsNullOrEmpty(Preview) ? "" : Path.Combine(Folder, Preview);
            public ulong SizeOnDisk => (ulong)Directory.GetFiles(Folder, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
            public uint TimeStamp => (uint)new DateTimeOffset(Directory.GetLastWriteTimeUtc(Folder)).ToUnixTimeSeconds();
        }

        sealed class UserFile
        {
            public ulong SteamId;
            public uint AppId;
            public string Language = "english";
            public List<string> Achievements = new List<string>();
        }

        readonly string _folder;
        UserFile _user;
        HashSet<string> _achieved;

        OfflineUser(string folder)
        {
            _folder = folder;
            _user = File.Exists(UserPath) ? JsonConvert.DeserializeObject<UserFile>(File.ReadAllText(UserPath)) : new UserFile();
            _achieved = new HashSet<string>(_user.Achievements);
        }

        string UserPath => Path.Combine(_folder, "User.json");
        public ulong SteamId => _user.SteamId;
        public uint AppId => _user.AppId;
        public string Language => _user.Language;

        /// <summary>The user of the folder STEAM_WORKSHOP_DIR names, or null when it names none.</summary>
        public static OfflineUser FromSetting()
        {
            string folder = Environment.GetEnvironmentVariable(Setting);
            return !string.IsNullOrEmpty(folder) && Directory.Exists(folder) ? new OfflineUser(folder) : null;
        }

        /// <summary>The subscribed items, by published file id.</summary>
        public Item[] Items() => Directory.GetDirectories(_folder)
            .Where(d => ulong.TryParse(Path.GetFileName(d), out _) && File.Exists(Path.Combine(d, "Item.json")))
            .Select(d =>
            {
                var item = JsonConvert.DeserializeObject<Item>(File.ReadAllText(Path.Combine(d, "Item.json")));
                item.Id = ulong.Parse(Path.GetFileName(d));
                item.Folder = Path.GetFullPath(d);
                return item;
            })
            .OrderBy(i => i.Id).ToArray();

        public Item Find(ulong id) => Items().FirstOrDefault(i => i.Id == id);

        public bool GetAchievement(string name, out bool achieved)
        {
            achieved = _achieved.Contains(name);
            return true;
        }

        public bool SetAchievement(string name)
        {
            _achieved.Add(name);
            return true;
        }

        /// <summary>Resets and stores at once, as Steam does.</summary>
        public bool ResetAllStats(bool achievementsToo)
        {
            if (achievementsToo) _achieved.Clear();
            return StoreStats();
        }

        /// <summary>The stats are those read from User.json at sign-in; UserStatsReceived_t follows.</summary>
        public bool RequestCurrentStats()
        {
            SteamAPI.Post(new UserStatsReceived_t { m_nGameID = AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        /// <summary>Writes the achievements to User.json; UserAchievementStored_t follows for each new one, then UserStatsStored_t.</summary>
        public bool StoreStats()
        {
            foreach (string name in _achieved.Except(_user.Achievements))
                SteamAPI.Post(new UserAchievementStored_t { m_nGameID = AppId, m_rgchAchievementName = name });
            _user.Achievements = _achieved.OrderBy(a => a, StringComparer.Ordinal).ToList();
            File.WriteAllText(UserPath, JsonConvert.SerializeObject(_user, Formatting.Indented));
            SteamAPI.Post(new UserStatsStored_t { m_nGameID = AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }
    }
}
