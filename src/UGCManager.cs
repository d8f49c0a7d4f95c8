/*
 * Keeps local state for subscribed Steam workshop items and serves filtered item lists by content
 * tag. Install loads the saved record if one is valid, rewrites the disabled-mods text file, and
 * then applies saved state to the live Steam items. SaveRecord rebuilds the record from the
 * current items, saves it and rewrites the same file. Each list property runs GetValidModItem,
 * which keeps installed, active, non-outdated items sorted by priority.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using System.Linq;
using System.IO;

public class UGCRecord : MOD_ES3Data
{
    public List<UGCItemLocalData> SubscribeItems = new List<UGCItemLocalData>();//订阅过的Mod Item的状态
}
public class UGCManager : MonoSingleton<UGCManager>
{
    /// <summary>
    /// Replaced wholesale by Install when a saved record exists, and refilled from the live items
    /// by SaveRecord.
    /// </summary>
    public UGCRecord Record = new UGCRecord();
    public string SaveRecordPath = "UGC/UGCRecord";

    public List<string> AllModItemTags = new List<string>() { "Config", "Language", "Voice", "Plugins", "Resource", "Project" };//所有Mod里内含的内容类型
    /// <summary>
    /// Each of these properties reruns GetValidModItem on every read and returns a new filtered
    /// list.
    /// </summary>
    public List<UGCItemData> LanguageModItems//语言Mod的数据
    {
        get
        {
            return GetValidModItem("Language");
        }
    }
    public List<UGCItemData> VoiceModItems//语音Mod的数据
    {
        get
        {
            return GetValidModItem("Voice");
        }
    }
    public List<UGCItemData> ConfigModItems//配置表Mod的数据
    {
        get
        {
            return GetValidModItem("Config");
        }
    }
    public List<UGCItemData> ResourceModItems//资源Mod的数据
    {
        get
        {
            return GetValidModItem("Resource");
        }
    }
    public List<UGCItemData> CreatorProjectModItems//创作者工程工坊数据
    {
        get
        {
            return GetValidModItem("Project");
        }
    }
    /// <summary> 安装</summary>
    public async Task Install()
    {
        // Without a valid saved record, Record stays the empty default.
        if (GameHelper.ESCheckValid(SaveRecordPath, "UGCRecord"))
        {
            await GameHelper.ESLoad<UGCRecord>("UGCRecord", SaveRecordPath, (o) =>
            {
                Record = o;
            });
        }
        // The disabled-mods file is rewritten from the loaded record before the Steam items pick
        // up their saved state.
        UpdateModStateTxtFile();
        ChecksubscriptionData();
    }
    public void ChecksubscriptionData()
    {
        // Without a Steam runtime nothing is applied. Items with no saved entry keep their current
        // state.
        if (!SteamRuntimeManager.HasInstance) { return; }
        SteamRuntimeManager.Instance.SteamUGC_AllItems.ForEach(o =>
        {
            UGCItemLocalData localdata = Record.SubscribeItems.Find(r => r.Id == o.Id);
            if (localdata != null)
                o.Reload(localdata);
        });
    }
    public void SaveRecord()
    {
        PrefabSingleton<UIMODManagerPanel>.Instance.IsCloseTip = true;
        // The list is rebuilt from every current Steam item's local data, so entries for items no
        // longer listed drop out. A SteamRuntimeManager instance must exist.
        Record.SubscribeItems.Clear();
        Record.SubscribeItems.AddRange(SteamRuntimeManager.Instance.SteamUGC_AllItems.Select(o => o.LocalData));
        GameHelper.SaveFile("UGCRecord", Record, SaveRecordPath);
        UpdateModStateTxtFile();
    }
    public List<UGCItemData> GetValidModItem(string key)
    {
        if (!SteamRuntimeManager.HasInstance) { return new List<UGCItemData>(); }
        List<UGCItemData> data = new List<UGCItemData>();
        try
        {
            // Keeps items that Steam reports as installed, that are marked active locally and that
            // carry the tag, in ascending Priority order.
            data = SteamRuntimeManager.Instance.SteamUGC_AllItems.Where(o => (o.ItemState).HasFlag(Steamworks.EItemState.k_EItemStateInstalled) && o.LocalData.IsActive && o.Tags.Contains(key)).OrderBy(o => o.LocalData.Priority).ToList();
            // Walks backwards so RemoveAt does not shift items not yet visited. Any item tagged
            // Outdated is dropped.
            for (int i = data.Count - 1; i >= 0; i--)
            {
                List<string> tags = data[i].Tags;
                if (tags != null)
                {
                    bool remove = false;
                    for (int j = 0; j < tags.Count; j++)
                    {
                        if (tags[j] == "Outdated")//Mod支持的游戏版本过低
                        {
                            remove = true;
                            break;
                        }
                    }
                    if (remove)
                    {
                        data.RemoveAt(i);
                    }
                }

            }
        }
        catch (System.Exception e)
        {
            // The error is logged and whatever data holds is returned: an empty list if the query
            // threw, or a partly pruned list if the loop did.
            Debug.LogError("获取创意工坊内容失败： " + key);
            Debug.LogError(e.Message);
        }
        return data;
    }
    public void UpdateModStateTxtFile()//更新mod在.txt中的记录,记录所有已关闭的mod
    {
        // Collects the IDs of inactive items, separated by newlines with none trailing. IDs 5 and
        // 9 inactive give "5\n9"; no inactive items give an empty file.
        string modStateViaTxt = string.Empty;//记录 关闭 状态的mod
        List<UGCItemLocalData> list = Record.SubscribeItems;
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsActive)
                {
                    if (!string.IsNullOrEmpty(modStateViaTxt))
                    {
                        modStateViaTxt += "\n";
                    }
                    modStateViaTxt += list[i].Id.ToString();
                }
            }
        }

        // The file goes one folder above Application.dataPath.
        string txtPath = new DirectoryInfo(Application.dataPath).Parent.FullName + "/DontLoadModsList.txt";//该文件保存在：游戏目录(不是Data目录)
        ES3.SaveRaw(modStateViaTxt, txtPath);
    }

}
