/*
 * Generates audio through two form-encoded POST requests to a speech service: an authorization
 * call that returns a token, and a synthesis call that returns a temporary download link whose
 * bytes are saved under the target folder. OnCreateAudioTask fetches a token only when the static
 * tokenStr is empty or the expiry stored in PlayerPrefs has passed, then synthesizes. Each request
 * is signed by joining its parameters in a fixed key order, passing them through
 * AudioHelper.GetBaseStrText, appending the secret and hashing with MD5. The outcome is reported
 * through _isDownLoad, which only the download step sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using LitJson;
using BestHTTP;
using UnityEngine;

/// <summary>
/// 配音文件生成请求
/// </summary>
public class XunFeiVoiceHttps : BaseXunFeiVoiceHttps
{
    /// <summary>
    /// Token lifetime in milliseconds, added to the request time when a token is saved; a token
    /// requested at time T is refreshed once the clock passes T + 1800000.
    /// </summary>
    public const long TokenDurTime = 1800000;
    /// <summary>
    /// Static, so every instance shares one token; it is not persisted, so the first request in a
    /// session fetches a token even if the stored expiry is still ahead.
    /// </summary>
    public static string tokenStr = "";
    //记录现在的时间戳
    private long _nowTimeVaule;
    /// <summary>
    /// Becomes true only after the audio bytes are written, and OnCreateAudioTask returns it as the
    /// result.
    /// </summary>
    private bool _isDownLoad = false;


    public override async Task<bool> OnCreateAudioTask(DubbingElementData data, string path)
    {
        
        if (string.IsNullOrEmpty(tokenStr) || CheckGetToken())
        {
            //获取token
            await SendHttp(true, data, path);
        }
        // The token call is awaited first because the synthesis request sends and signs tokenStr.
        await SendHttp(false, data, path);

        return _isDownLoad;
    }

    public async Task SendHttp(bool isNeedToken, DubbingElementData data, string audioPath)
    {
        var tarUrl = new System.Uri("https://openapi.xfyousheng.com/author");

        if (isNeedToken)
        {
            tarUrl = new System.Uri("https://openapi.xfyousheng.com/author");
        }
        else
        {
            tarUrl = new System.Uri("https://openapi.xfyousheng.com/tts/synth");
        }
        
        
        HTTPRequest request = new HTTPRequest(tarUrl, HTTPMethods.Post);
        // One timestamp per request is reused in the time field, the token signature and the
        // signed parameter string, so all three agree.
        _nowTimeVaule = GetNowMillisecond();

        var va = new AllParamsCollection();
        var allUrl = "";
        request.SetHeader("Accept", "application/json");
        request.AddField("appid", appId);
        request.AddField("version", "1.0");
        request.AddField("time", _nowTimeVaule.ToString());

        string jsonString = "";
        //配置请求字段
        if (isNeedToken)
        {
            Dictionary<string,object> dict = new Dictionary<string, object>();
            // The token request hashes appid, secret and the same timestamp with
            // AudioHelper.GetMd5Str.
            dict.Add("sign_text",AudioHelper.GetMd5Str(appId+apiSecret+_nowTimeVaule.ToString()));
            dict.Add("time",_nowTimeVaule);
            jsonString = JsonMapper.ToJson(dict);
            va.service = "author";
        }
        else
        {
            request.AddField("token", tokenStr);
            AudioJsonData ajd = new AudioJsonData();
            
            // Double quotes are stripped, and a [te{pitch}] prefix is added unless the text
            // already holds a [te tag, so the pitch from SpeakerParams is applied once.
            var replaceText = data.Content.Replace("\"", string.Empty);
            if (!replaceText.Contains("[te"))
            {
                replaceText = string.Format("[te{0}]{1}", data.SpeakerParams.pitch.ToString(), replaceText);
            }
            ajd.text = replaceText;
            ajd.vcn = data.SpeakerParams.GetSpeakerRole();
            ajd.vol = data.SpeakerParams.volume.ToString();
            ajd.speed = data.SpeakerParams.speed.ToString();
            ajd.ttstype = "3";
            ajd.aue = "1";
            ajd.aup = "0";

            // DataContractJsonSerializer writes AudioJsonData to the stream; the position is reset
            // to 0 before reading it back as the data string, because after writing it sits at the
            // end.
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(AudioJsonData));
            MemoryStream mStream = new MemoryStream();
            ser.WriteObject(mStream, ajd);

            StreamReader reader = new StreamReader(mStream);
            mStream.Position = 0;
            jsonString = reader.ReadToEnd();

            reader.Close();
            mStream.Close();

            va.service = "tts/synth";
        }
        
        //媒体请求参数的拼接
        va.appid = appId;
        va.data = jsonString;
        va.time = _nowTimeVaule;
        va.token = tokenStr;
        va.version = "1.0";

        // The token variant leaves out the token key; both strings feed the signature below.
        if (isNeedToken)
        {
            allUrl = va.GetTokenFormatStr();
        }
        else
        {
            allUrl = va.GetFormatStr();
        }

        // The sign field is the MD5 of the transformed parameter string followed by apiSecret, and
        // the data field sent is the same jsonString that was signed.
        string BaseStr = AudioHelper.GetMd5Str(AudioHelper.GetBaseStrText(allUrl) + apiSecret);
        request.AddField("sign", BaseStr);
        request.AddField("data", jsonString);
        
        await request.Send();

        // Only status 200 counts; any other status or no response clears tokenStr, so the next
        // call fetches a new token.
        if (request.Response != null && request.Response.StatusCode == 200)
        {
            var tokenData = request.Response.DataAsText;
            if (isNeedToken)
            {
                NetBackData nbd = JsonMapper.ToObject<NetBackData>(new JsonReader(tokenData));
                if (nbd!=null)
                {
                    // The new token and its expiry, request time plus TokenDurTime, are saved
                    // together.
                    tokenStr = nbd.body.token;
                    SaveTokenGetTime(_nowTimeVaule);
                }
            }
            else
            {
                NetBackData nbd = JsonMapper.ToObject<NetBackData>(new JsonReader(tokenData));
                // An empty download link is logged and leaves _isDownLoad unchanged.
                string url = nbd.body.url;
                if (string.IsNullOrEmpty(url))
                {
                    Debug.LogError("无效下载地址： "+tokenData+","+data.Content);
                    return;
                }
                request = new HTTPRequest(new System.Uri(url), HTTPMethods.Get);
                await request.Send();
                if (request.Response != null && request.Response.StatusCode == 200)
                {
                    //写入
                    string filePath = Path.Combine(audioPath, data.FileName);
                    // The file is written as data.FileName inside audioPath; WriteAllBytes
                    // overwrites an existing file.
                    File.WriteAllBytes(filePath, request.Response.Data);
                    _isDownLoad = true;
                    Debug.Log("文件写入完成："+filePath+","+data.Content);
                    
                }
                else
                {
                    Debug.LogError(request.State+",获取下载地址失败： "+tokenData+","+data.Content);
                }
            }
            tokenData = null;
        }
        else
        {
            tokenStr = "";
            Debug.LogError((request.Response != null ? request.Response.StatusCode.ToString() : request.State.ToString())+",发送请求失败： "+data.Content);
        }
    }

    /// <summary>
    /// 广播参数集合
    /// </summary>
    public class AllParamsCollection
    {
        public string service;

        /// <summary>
        /// 可以在现有的测试token
        /// </summary>
        public string token = "";

        public string appid;
        public string salt;
        public long time;

        //配置信息，生成签名的核心字段
        public string data;

        /// <summary>
        /// 固定为 1.0
        /// </summary>
        public string version = "1.0";

        //拼接参数字符
        public string GetFormatStr()
        {
            // Parameter string for synthesis signing, keys in the order appid, data, service,
            // time, token, version, with values unescaped.
            string value = "";
            value += "appid=" + appid;
            value += "&" + "data=" + data;
            value += "&" + "service=" + service;
            value += "&" + "time=" + time.ToString();
            value += "&" + "token=" + token;
            value += "&" + "version=" + version;
            return value;
        }
        
        //拼接参数字符
        public string GetTokenFormatStr()
        {
            // Same as GetFormatStr without the token pair; used for the authorization request.
            string value = "";
            value += "appid=" + appid;
            value += "&" + "data=" + data;
            value += "&" + "service=" + service;
            value += "&" + "time=" + time.ToString();
            value += "&" + "version=" + version;
            return value;
        }
    }
    
    //通用返回格式
    public class NetBackData
    {
        //状态码
        public int status;

        //描述
        public string message;

        //结果数据
        public BodyData body;
    }

    public class BodyData
    {
        //授权的秘钥
        public string token;

        //临时下载地址
        public string url;
    }


    public class AudioJsonData
    {
        //待合成的文本编码以UTF8编码，小于2000个字节
        public string text;
        /// <summary>
        /// 发音人，详见在线语音合成(流式版)接口文档音色列表。若无此字段，则使用在线语音合成(非流式版)默认发音人交302文状体
        /// </summary>
        public string vcn;

        public string vol = "";
        public string speed = "";
        public string pit = "";

        /// <summary>
        /// 音频格式：
        /// raw ：未压缩的PCM（16k、16bit）
        /// 【1】lame ：MP3格式（16k，8bit）
        /// speex-wb ：宽带的SI格式（16k，8bit）
        /// </summary>
        public string aue;

        /// <summary>
        /// 默认为“2”，表示小时版， “3”表示系统版，当该参数为3时注意你的账号余额是否充足
        /// </summary>
        public string ttstype;

        /// <summary>
        /// 预留“设置上传的音频采样率”，需要对接服务的时候再进行设置
        /// </summary>
        public string aup;
    }
    
    private bool CheckGetToken()
    {
        long dnTime = GetNowMillisecond();
        long tkTime = GetTokenGetTime();

        // A missing stored expiry reads as 0, so a refresh is requested whenever no token time has
        // been saved.
        if (dnTime > tkTime)
        {
            return true;
        }

        return false;
    }
	
    /// <summary>
    /// 更新token时间
    /// </summary>
    /// <param name="getTime"></param>
    private void SaveTokenGetTime(long getTime)
    {
        long nextTime = getTime + TokenDurTime;
        PlayerPrefs.SetString("nextUptateTime", nextTime.ToString());
    }
	
    /// <summary>
    /// 获取token
    /// </summary>
    private long GetTokenGetTime()
    {
        if (PlayerPrefs.HasKey("nextUptateTime"))
        {
            // The expiry is held as a string and parsed back with long.Parse, which throws on a
            // non-numeric value.
            return long.Parse(PlayerPrefs.GetString("nextUptateTime"));
        }
        return 0;
    }

    /// <summary>
    /// 获取当前时间毫秒时间戳
    /// </summary>
    public long GetNowMillisecond()
    {
        var datetim1 = DateTime.Now;
        datetim1 = datetim1.ToUniversalTime();
        // DateTime ticks are 100 ns, so after subtracting the fixed tick offset from the UTC
        // ticks, dividing by 10000 gives milliseconds.
        long num = (datetim1.Ticks - 621355968000000000L) / 10000L;
        return num;
    }
}
