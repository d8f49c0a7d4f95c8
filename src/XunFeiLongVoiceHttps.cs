/*
 * Turns a dubbing element's text into an audio file through a remote long-text speech service's
 * create-and-query HTTP API. OnCreateAudioTask chains three steps: DoCreate posts the text and
 * returns a task id, DoQuery polls until the task is done and yields a download URL, and a plain
 * GET fetches bytes that are written to path/FileName. Each POST URL carries host, date and an
 * HMAC-SHA256 authorization built from apiKey and apiSecret, so a freshly signed URL is assembled
 * for every request. Failures at any stage are logged and come back as false or null.
 */
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Threading.Tasks;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class XunFeiLongVoiceHttps : BaseXunFeiVoiceHttps
{
    private const string Host = "api-dx.xf-yun.com";

    /// <summary>
    /// Returns true only after the file is written; a missing task id, an empty URL or a non-200
    /// download each give false.
    /// </summary>
    public override async Task<bool> OnCreateAudioTask(DubbingElementData data, string path)
    {
        var taskid = await DoCreate(data);
        if (taskid != null)
        {
            string url = await DoQuery(taskid);
            if (!string.IsNullOrEmpty(url))
            {
                // The download URL comes from the query result and is fetched with a GET that
                // carries no signing parameters.
                HTTPRequest response = new HTTPRequest(new Uri(url));
                await response.Send();
                if (response.Response != null && response.Response.StatusCode == 200)
                {
                    byte[] audioData = response.Response.Data;
                    string filePath = Path.Combine(path, data.FileName);
                    File.WriteAllBytes(filePath, audioData);
                    Debug.Log("音频保存成功:" + filePath);
                    return true;
                }
                else
                {
                    Debug.LogError("Error: " + response.Response?.DataAsText);
                    return false;
                }
            }
        }
        return false;
    }


    private string AssembleAuthUrl(string path)
    {
        string[] authParams = AssembleAuthParams(path);
        // For example, a path of /v1/private/dts_create gives https, then Host, then that path,
        // then ?host=…&date=…&authorization=… in that order.
        return $"https://{Host}" + path + "?" + String.Join("&", authParams);
    }

    private string[] AssembleAuthParams(string path)
    {
        var host = Host;
        // The RFC 1123 UTC date is computed once because the signature and the query string must
        // carry the same value; it is signed raw and URL-encoded only in the query.
        var date = DateTime.UtcNow.ToString("R");
        // The signed request line names POST, which matches both endpoints called here.
        var requestLine = "POST " + path + " HTTP/1.1";
        var signature = GenerateSignature(host, date, requestLine);
        var authorization = GenerateAuthorization(host, date, signature);
        var encodedDate = WebUtility.UrlEncode(date);
        return new[]
        {
            "host=" + host,
            "date=" + encodedDate,
            "authorization=" + authorization
        };
    }

    private string GenerateSignature(string host, string date, string requestLine)
    {
        // The three lines are joined with \n in this fixed order, and any change to the order,
        // spacing or case changes the hash.
        var signatureString = $"host: {host}\ndate: {date}\n{requestLine}";
        using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(apiSecret));
        var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(signatureString));
        return Convert.ToBase64String(hash);
    }

    private string GenerateAuthorization(string host, string date, string signature)
    {
        // The headers list names the three parts signed in GenerateSignature, and the whole string
        // is then Base64-encoded.
        var authString =
            $"api_key=\"{apiKey}\", algorithm=\"hmac-sha256\", headers=\"host date request-line\", signature=\"{signature}\"";
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(authString));
    }

    private async Task<JObject> DTSCreate(DubbingElementData textData)
    {
        var url = AssembleAuthUrl("/v1/private/dts_create");
        // The text is sent as Base64 of its UTF-8 bytes.
        var query = Convert.ToBase64String(Encoding.UTF8.GetBytes(textData.Content));
        var requestBody = JsonConvert.SerializeObject(new
        {
            header = new { app_id = appId },
            parameter = new
            {
                dts = new
                {
                    vcn = $"{textData.SpeakerParams.speaker}",
                    language = textData.Language,
                    speed = textData.SpeakerParams.speed * 10,
                    volume = textData.SpeakerParams.volume * 10,
                    pitch = textData.SpeakerParams.pitch,
                    bit_depth = 1,
                    sample_rate = 0,
                    reserve1 = 0,
                    reserve2 = 0,
                    reserve3 = 0,
                    audio = new
                    {
                        encoding = "lame",
                        sample_rate = 16000,
                        channels = 1,
                        bit_depth = 16,
                        frame_size = 0
                    },
                    pybuffer = new
                    {
                        encoding = "utf8",
                        compress = "raw",
                        format = "plain"
                    }
                }
            },
            payload = new
            {
                text = new
                {
                    encoding = "utf8",
                    compress = "raw",
                    format = "plain",
                    text = query
                }
            }
        });
        HTTPRequest response = new HTTPRequest(new Uri(url), HTTPMethods.Post);
        response.SetHeader("Content-Type", "application/json");
        response.RawData = System.Text.Encoding.UTF8.GetBytes(requestBody);
        await response.Send();
        // Only a 200 response is parsed, and a missing response or any other status logs the body
        // and returns null.
        if (response.Response != null && response.Response.StatusCode == 200)
        {
            return JObject.Parse(response.Response.DataAsText);
        }
        else
        {
            Debug.LogError("Error: " + response.Response?.DataAsText);
            return null;
        }
    }

    private async Task<JObject> DTSQuery(string taskId)
    {
        var url = AssembleAuthUrl("/v1/private/dts_query");
        // The query body carries only the header, holding the app id and the task id.
        var body = JObject.FromObject(new
        {
            header = new
            {
                app_id = appId,
                task_id = taskId
            }
        });
        var requestBody = body.ToString();
        HTTPRequest response = new HTTPRequest(new Uri(url), HTTPMethods.Post);
        response.AddHeader("Content-Type", "application/json");
        response.RawData = Encoding.UTF8.GetBytes(requestBody);
        await response.Send();
        if (response.Response != null && response.Response.StatusCode == 200)
        {
            return JObject.Parse(response.Response.DataAsText);
        }
        else
        {
            Debug.LogError("Error: " + response.Response?.DataAsText);
            return null;
        }
    }

    private async Task<string> DoCreate(DubbingElementData data)
    {
        JObject response = await DTSCreate(data);
        if (response != null)
        {
            // The code is compared as a string, so a missing code also counts as failure; the task
            // id returned on success may itself be null if the field is absent.
            string code = response["header"]?["code"]?.ToString();
            if (code == "0")
            {
                string taskId = response["header"]?["task_id"]?.ToString();
                return taskId;
            }
            else
            {
                Debug.LogError("创建任务失败，返回状态码: " + code);
            }
        }

        return null;
    }

    private async Task<string> DoQuery(string taskId)
    {
        // Up to 9 queries are made with a one-second pause after each unfinished one, so the wait
        // is about 9 seconds before null is returned. A null HTTP response is retried, a non-zero
        // code stops polling at once, and any status other than "5" keeps polling.
        for (var i = 0; i < 9; i++)
        {
            JObject response = await DTSQuery(taskId);
            if (response != null)
            {
                string code = response["header"]?["code"]?.ToString();
                if (code == "0")
                {
                    string taskStatus = response["header"]?["task_status"]?.ToString();
                    if (taskStatus == "5")
                    {
                        // 任务已完成
                        string audio = response["payload"]?["audio"]?["audio"]?.ToString();
                        // The audio field holds Base64 text, which is decoded as UTF-8 into the
                        // download URL.
                        string url = Encoding.UTF8.GetString(Convert.FromBase64String(audio));
                        return url;
                    }
                }
                else
                {
                    Debug.LogError("查询任务失败，返回状态码: " + code);
                    break;
                }
            }

            // This pause also runs after the ninth attempt, just before null is returned.
            await new WaitForSeconds(1);
        }

        return null;
    }
}
