/*
 * Indexes the audio files of one voice package as FileData name/path pairs in ResPaths. Install
 * clears the list, then fills it from the internal package config by name or by scanning an
 * external folder and its subfolders for mp3, ogg and wav files. GetVoicePath returns the path of
 * the first entry whose name contains the given text, and GetVoiceFileData needs an exact name
 * match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class VoicePackageData
{
    //保存路径
    public List<FileData> ResPaths = new List<FileData>();

    public void Install(string pathOrPackgeName, bool isInternal)
    {
        // Clearing first makes a reinstall replace the list instead of adding to it. A missing
        // external folder leaves it empty with no log.
        ResPaths.Clear();
        if (isInternal) //内部语音包
        {
            LoadPackgeAllVoice(pathOrPackgeName);
        }
        else //外部语音包
        {
            if (Directory.Exists(pathOrPackgeName))
            {
                LoadFolderAllVoice(pathOrPackgeName, ResPaths);
            }
        }
    }

    //获取数据
    public string GetVoicePath(string fileName)
    {
        // A substring match, so "a1" also finds "a10". The first entry in list order wins, and ""
        // is returned when none match.
        FileData data = ResPaths.Find(o => o.FileName.Contains(fileName));
        if (data != null)
        {
            return data.Path;
        }

        return "";
    }

    public FileData GetVoiceFileData(string fileName)
    {
        if (ResPaths != null && ResPaths.Count > 0)
        {
            for (int i = 0; i < ResPaths.Count; i++)
            {
                if (ResPaths[i].FileName == fileName)
                {
                    return ResPaths[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 加载文件夹下的资源
    /// </summary>
    /// <param name="folder"></param>
    /// <returns></returns>
    public void LoadFolderAllVoice(string folder, List<FileData> paths)
    {
        // Paths containing ".meta" are dropped, then only the three extensions are kept, matched
        // case-sensitively. Example: ".../Voice/abc.mp3" becomes FileName "abc" with the full path
        // kept.
        foreach (var filePath in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Where(o => !o.Contains(".meta"))
                     .Where(o => o.EndsWith(".mp3") || o.EndsWith(".ogg") || o.EndsWith(".wav"))
                     .ToArray())
        {
            paths.Add(new FileData()
            {
                FileName = Path.GetFileNameWithoutExtension(filePath),
                Path = filePath
            });
        }
    }

    public void LoadPackgeAllVoice(string packgeName)
    {
        if (string.IsNullOrEmpty(packgeName) || VoicePackgeConfig.Instance == null ||
            VoicePackgeConfig.Instance.AllInternalPackgeData == null ||
            VoicePackgeConfig.Instance.AllInternalPackgeData.Count <= 0)
        {
            UnityEngine.Debug.LogError("读取语音包失败： " + packgeName);
            return;
        }

        // Only the first config entry with a matching name is added, and an error is logged when
        // none matches.
        bool isCunZai = false;
        List<VoicePackgeConfigData> packge = VoicePackgeConfig.Instance.AllInternalPackgeData;
        for (int i = 0; i < packge.Count; i++)
        {
            VoicePackgeConfigData data = packge[i];
            if (data.PackgeName == packgeName)
            {
                // The list receives the config's FileData objects themselves, not copies.
                ResPaths.AddRange(data.AllFileDatas);
                isCunZai = true;
                break;
            }
        }

        if (!isCunZai)
        {
            UnityEngine.Debug.LogError("读取语音包失败： " + packgeName);
        }
    }

    //保存数据
    public class FileData
    {
        public string FileName;
        public string Path;
        public bool IsInternal;
    }
}
