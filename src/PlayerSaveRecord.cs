/*
 * Tracks the player's save slots: a hidden slot written on exit, an auto slot, and a growing list
 * of manual saves. Each entry point makes sure its slot exists and then calls that SaveData's
 * Save, which hands the object to SaveManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerSaveRecord : MOD_ES3Data
{
    public SaveData InvisibleData = new SaveData();
    public SaveData AutoData = new SaveData();
    public List<SaveData> Saves = new List<SaveData>();

    public PlayerSaveRecord()
    {
        // The fixed Keys "Invisible" and "Auto" are what the lazy re-creation in ExitSave and
        // AutoSave restores if either slot is null.
        InvisibleData = new SaveData()
        {
            Key = "Invisible"
        };
        AutoData = new SaveData()
        {
            IsAuto = true,
            Key = "Auto"
        };
        Saves = new List<SaveData>();
    }

    /// <summary>
    /// 自动存档逻辑
    /// </summary>
    public void AutoSave()
    {
        if (AutoData == null)
        {
            AutoData = new SaveData();
            AutoData.IsAuto = true;
            AutoData.Key = "Auto";
        }
        AutoData.Save();
    }

    /// <summary>
    /// 退出游戏时必然触发的存档逻辑
    /// </summary>
    public async void ExitSave()
    {
        if (InvisibleData == null)
        {
            InvisibleData = new SaveData();
            InvisibleData.Key = "Invisible";
        }
        // The file name comes from SaveManager for the slot Key, and the full path is built under
        // persistentDataPath.
        var name = Singleton<SaveManager>.Instance.GetFilePath(InvisibleData.Key);
        var path = Application.persistentDataPath + "/" + name;
        try
        {
            // An existing hidden save whose "GameWorld" entry fails the validity check is deleted
            // before the new write. Any exception in this block, including one from Save, is
            // swallowed.
            if (System.IO.File.Exists(path) && !GameHelper.ESCheckValid(name,"GameWorld"))
            {
                System.IO.File.Delete(path);

                //会爆引用，不一定哪里用到了，直接这样让这个文件完全释放吧
                await new WaitForEndOfFrame();
            }
            InvisibleData.Save();
        }
        catch { }
    }

    /// <summary>
    /// 添加存档
    /// </summary>
    /// <param name="isAuto"></param>
    public void AddSave(bool isAuto = false)
    {
        var save = new SaveData();
        save.IsAuto = isAuto;
        if (Saves.Count != 0)
        {
            // Keys count up from the last entry, so an empty list gives "0", then "1", "2". If the
            // last Key is not numeric, int.Parse throws.
            string value = (int.Parse(Saves.Last().Key) + 1).ToString();
            save.Key = value;
        }
        else
            save.Key = Saves.Count.ToString();

        Saves.Add(save);
        save.Save();
    }
}
