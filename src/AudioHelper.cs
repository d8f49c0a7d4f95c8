using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

public static class AudioHelper
{
    public static async Task<AudioClip> LoadFromFile(string audioPath)
    {
        string filePath = audioPath;
        filePath = "file://" + filePath;
        // Extensions are matched case-sensitively, so a path ending in ".MP3" keeps
        // AudioType.UNKNOWN.
        AudioType audioType = AudioType.UNKNOWN;
        if (audioPath.EndsWith(".mp3"))
        {
            audioType = AudioType.MPEG;
        }
        else if (audioPath.EndsWith(".wav"))
        {
            audioType = AudioType.WAV;
        }
        else if (audioPath.EndsWith(".ogg"))
        {
            audioType = AudioType.OGGVORBIS;
        }

        UnityWebRequest request = new UnityWebRequest(filePath);
        DownloadHandlerAudioClip downladhand = new DownloadHandlerAudioClip(filePath, audioType);
        request.downloadHandler = downladhand;
        
        await request.SendWebRequest();
        
        // Only the download handler's error string is checked. On error it is logged and null is
        // returned, so callers get a null clip.
        if (!string.IsNullOrEmpty(request.downloadHandler.error))
        {
            Debug.LogError(request.downloadHandler.error);
            return null;
        }
        else
        {
            return downladhand.audioClip;
        }

    }

    public static string GetAudioFileName(string text,string roleName,bool isIncludeSuffix=true)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(roleName))
        {
            return string.Empty;
        }

        //如果是繁体字需要先转简体字
        string strValue = text;
        if (Singleton<LocalizationHandler>.HasInstance)
        {
            strValue = Singleton<LocalizationHandler>.Instance.GetTraditionalChineseToSimplified(text);
        }
        // Example: "你好" becomes Base64 of its UTF-8 bytes, then the MD5 of that, giving "<pinyin
        // role>_<32 hex chars>.mp3".
        string encodStr = GetBaseStrText(strValue);
        if (string.IsNullOrEmpty(encodStr))
        {
            return string.Empty;
        }

        return GameHelper.ToPinYin(roleName) + "_" + GetMd5Str(encodStr) + (isIncludeSuffix?".mp3":"");
    }
    
    public static string GetMd5Str(string tarStr)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] bytes = Encoding.UTF8.GetBytes(tarStr);
        byte[] md5Bytes = md5.ComputeHash(bytes);
        md5.Clear();
        string retStr = "";
        for (int i = 0; i < md5Bytes.Length; i++)
        {
            // "x2" writes two lowercase hex digits per byte, so the 16 hash bytes become a
            // 32-character string.
            retStr += md5Bytes[i].ToString("x2");
        }

        return retStr;
    }
    
    public static string GetBaseStrText(string encodStr)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(encodStr);
        return System.Convert.ToBase64String(bytes);
    }
}
