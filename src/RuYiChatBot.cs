/*
 * Sends one chat message at a time over HTTP with BestHTTP and hands the reply text to the hall
 * NPC dialog panel. SendChatMeggess sets IsTalk, picks an app key by interface language and posts
 * the message. OnRequestFinished logs the outcome, passes the body on, disposes the request and
 * clears IsTalk so the next message can go. The nested classes describe JSON shapes for LitJson.
 */
using System;
using System.Threading.Tasks;
using BestHTTP;
using LitJson;
using NPOI.HSSF.Record;
using UnityEngine;
using UnityEngine.Networking;

[AutoCreateSingleton]
public class RuYiChatBot : Singleton<RuYiChatBot>
{
    /// <summary>
    /// True from the send until the callback runs; sends made in between are dropped.
    /// </summary>
    public bool IsTalk;
    [Sirenix.OdinInspector.Button]
    public async Task SendChatMeggess(string message)
    {
        if (IsTalk) return;
        IsTalk = true;
        // The Chinese key is the default and is replaced by the English key when the interface
        // language is not Chinese.
        string AppKey = AppKey_Cn;
        if (Singleton<LocalizationHandler>.Instance.IsChineseLanguage)
        {
            AppKey = AppKey_Cn;
        }
        else
        {
            AppKey = AppKey_En;
        }

        var messge = new Message() { q = message, app_key = AppKey, user_id = "demo_user" };

        string json = JsonMapper.ToJson(messge);
        
        HTTPRequest rq = new HTTPRequest(new Uri(ChatGptUrl), HTTPMethods.Post,
            OnRequestFinished);
        // The request body carries the raw message in a form field named text.
        rq.AddField("text", message);
        await rq.Send();
    }

    void OnRequestFinished(BestHTTP.HTTPRequest originalRequest,
        BestHTTP.HTTPResponse result)
    {
        var response = result;
        // Only the three failure states are logged as errors; any other state, a normal finish
        // included, goes to the default branch.
        switch (originalRequest.State)
        {
            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Debug.Log("错误: " + originalRequest.State.ToString());
                break;

            // Connecting to the server is timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Debug.Log("错误: " + originalRequest.State.ToString());
                break;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Debug.Log("错误: " + originalRequest.State.ToString());
                break;

            default:
                Debug.Log("成功  " + originalRequest.State.ToString());
                if (response == null) break;
                string data = response.DataAsText;
                // An exception thrown by the panel while handling the reply is caught and logged
                // with the raw body, so IsTalk is still cleared below.
                try
                {
                    Debug.Log(data);
                    PrefabSingleton<UIHallNpcDialogPanel>.Instance.Run(data);
                }
                catch
                {
                    Debug.LogError("错误返回数据： " + data);
                }

                break;
        }
        originalRequest.Dispose();
        IsTalk = false;
    }

    public long CurrentTimeStamp()
    {
        // Milliseconds since the Unix epoch, computed from the local clock rather than UTC.
        return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
    }

    public string AppKey_Cn = "YOUR_APP_KEY_CN";
    public string AppKey_En = "YOUR_APP_KEY_EN";
    public string Url = "http://api.ruyi.ai/v1/message";
    public string ChatGptUrl = "http://203.0.113.10/gpt";

    /// <summary>
    /// Members are pre-filled with empty strings, arrays and objects, so keys missing from the JSON
    /// leave no null fields.
    /// </summary>
    public class ChatResultData
    {
        public int code;

        public string msg = "";

        public Result result = new Result();

        public class Result
        {
            public int meta_process_milliseconds;
            public string _text = "";
            public string msg_id = "";

            public Intent[] intents = new Intent[0];
        }

        public class Intent
        {
            public int is_match;
            public Parameters parameters = new Parameters();
            public string action = "";
            public string name = "";

            /// <summary>
            /// Inside Intent, the name Result means the nested Intent.Result with text and type,
            /// not the outer ChatResultData.Result.
            /// </summary>
            public Result result = new Result();

            public class Result
            {
                public string text = "";
                public string type = "";
            }


            public class Parameters
            {
                public string service = "";
            }


            public Outputs[] outputs = new Outputs[0];


            public class Outputs
            {
                public string type = "";


                public Property property = new Property();
            }


            public class Property
            {
                public string text = "";
                public string emotion = "";
            }



            public string score = "";
            public string scoreColor = "";
            public string id = "";
        }
    }

    public class Message
    {
        /// <summary>
        /// Defaults to false, and SendChatMeggess never sets it.
        /// </summary>
        public bool reset_session;
        public string q = "";
        public string app_key = "";
        public string user_id = "";
    }
}
