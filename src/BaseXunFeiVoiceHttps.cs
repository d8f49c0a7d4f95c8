/*
 * Prepares voice generation requests. GetSpeakAudio makes sure the output folder exists, refuses
 * content of 500 or more characters, copies the credential's AppId, APIKey and APISecret into the
 * protected fields, and then hands off to the virtual OnCreateAudioTask. The base
 * OnCreateAudioTask returns false, so a subclass must override it and read those fields.
 */
using System.Security.Cryptography;
using System.Threading.Tasks;
using BestHTTP;
using UnityEngine;

/// <summary>
/// 配音生成http请求
/// </summary>
public class BaseXunFeiVoiceHttps
{
    //存储我的appId
    protected string appId = "";
    protected string apiKey = "";
    protected string apiSecret = "";

    /// <summary>
    /// 生成配音文件
    /// </summary>
    /// <param name="credential"></param>
    /// <param name="data"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public async Task<bool> GetSpeakAudio(MODCredential credential, DubbingElementData data, string path)
    {
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }

        if (data.Content.Length >= 500)
        {
            Debug.LogError("超出500字符： \n" + data.Content);
            return false;
        }

        appId = credential.AppId;
        apiKey = credential.APIKey;
        apiSecret = credential.APISecret;
        
        return await OnCreateAudioTask(data, path);
    }

    public virtual async Task<bool> OnCreateAudioTask(DubbingElementData data, string path)
    {
        return false;
    }
}
