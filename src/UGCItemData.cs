/*
 * Data holders for Steam Workshop items. UGCItemData keeps an item's published-file details,
 * preview image and state, while UGCItemLocalData holds its local settings, an active flag and a
 * priority. Install copies id, title and description from the Steam details and stamps the same Id
 * on the local data, and Reload swaps in a whole local-data object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using Steamworks;
using System.Threading.Tasks;



public class UGCItemLocalData
{
    public UInt64 Id;
    public bool IsActive = true;
    public int Priority = 1;
}

public class UGCItemData : MOD_ES3Data
{
    public UInt64 Id;
    public string Name;
    public string Des;
    public List<string> Tags = new List<string>();
    public Dictionary<string, List<string>> KeyValueTags = new Dictionary<string, List<string>>();
    public string SpriteUrl;
    public string MetaData;
    public Sprite Sprite;
    public string SaveFolderPath;
    public EItemState ItemState;
    public UGCItemLocalData LocalData = new UGCItemLocalData();

    public void Install(SteamUGCDetails_t data)
    {
        Id = data.m_nPublishedFileId.m_PublishedFileId;
        Name = data.m_rgchTitle;
        Des = data.m_rgchDescription;
        LocalData.Id = Id;
    }

    public void Reload(UGCItemLocalData localData)
    {
        // The reference is replaced as given, so LocalData.Id becomes whatever the passed object
        // holds, not this item's Id.
        LocalData = localData;
    }

    public async Task LoadSprite(Image image)
    {
        // The sprite is cached by the download callback, so later calls assign it directly without
        // fetching SpriteUrl again.
        if (Sprite != null)
        {
            image.sprite = Sprite;
        }
        else
        {
            await GameHelper.DownloadImage(SpriteUrl, (o) =>
            {
                image.sprite = Sprite = o;
            });
        }
    }
}
