/*
 * Synthesizes one dubbing entry through Tencent Cloud's TextToVoice API and saves the returned MP3
 * in the given folder. The request is built from the entry's Tencent settings, its content and its
 * file name. The Base64 audio in the response is decoded and written to path/FileName. Any
 * exception in the request or the write is logged with the text and returns false.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using TencentCloud.Common;
using TencentCloud.Common.Profile;
using TencentCloud.Tts.V20190823;
using TencentCloud.Tts.V20190823.Models;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class VoiceHttps_Tencent
{
    /// <summary>
    /// Built when the object is created, so VoiceConfig.Instance must already be available at that
    /// point.
    /// </summary>
    private Credential _cred = new Credential()
    {
        SecretId = VoiceConfig.Instance.Tencent_SecretId,
        SecretKey = VoiceConfig.Instance.Tencent_SecretKey
    };

    public async Task<bool> GetSpeakAudio(DubbingElementData data,string path)
    {
        // The folder is created outside the try, so an error here reaches the caller instead of
        // returning false.
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        try
        {
            ClientProfile clientProfile = new ClientProfile();
            HttpProfile httpProfile = new HttpProfile();
            httpProfile.Endpoint = ("tts.tencentcloudapi.com");
            // 实例化一个client选项，可选的，没有特殊需求可以跳过
            clientProfile.HttpProfile = (httpProfile);
            // 实例化要请求产品的client对象,clientProfile是可选的
            TtsClient client = new TtsClient(_cred, "ap-chengdu", clientProfile);
            TextToVoiceRequest req = new TextToVoiceRequest();
            req.Text = (data.Content);
            // Example: "abc.mp3" becomes session "abc"; Replace removes every ".mp3" in the name.
            req.SessionId = (data.FileName.Replace(".mp3",""));
            req.Volume = (float)data.SpeakerParams.TVolume;
            req.Speed = data.SpeakerParams.TSpeed;
            req.EmotionCategory = (data.SpeakerParams.EmotionCategory);
            req.EmotionIntensity = data.SpeakerParams.EmotionIntensity;
            req.VoiceType = (data.SpeakerParams.TSpeaker);
            // Language code 1 is sent when the build's language is "Chinese", and 2 otherwise.
            req.PrimaryLanguage =  EditorBuildTool.CustomLocalizationType == "Chinese" ? 1 : 2;
            req.Codec = ("mp3");

            // 返回的resp是一个TextToVoiceResponse的实例，与请求对象对应
            TextToVoiceResponse resp = await client.TextToVoice(req);
            
            var bytes = Convert.FromBase64String(resp.Audio);
            // Any existing file of the same name is overwritten.
            File.WriteAllBytes(Path.Combine(path, data.FileName),bytes);
            Debug.Log("VoiceHttps_Tencent下载完成：" + data.Content);
            return true;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(data.Content+","+ex);
        }

        return false;
    }
}
