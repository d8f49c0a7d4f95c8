// Stand-in for the TencentCloud SDK (TencentCloud.Common, Tts.V20190823): the text-to-speech service can't be reached here, so a request throws.
using System.Threading.Tasks;
using TencentCloud.Common;
using TencentCloud.Common.Profile;
using TencentCloud.Tts.V20190823.Models;

namespace TencentCloud.Common
{
    public class Credential
    {
        public string SecretId { get; set; }
        public string SecretKey { get; set; }
    }

    public class TencentCloudSDKException : System.Exception
    {
        public TencentCloudSDKException(string message) : base(message) { }
    }
}

namespace TencentCloud.Common.Profile
{
    public class HttpProfile
    {
        public string Endpoint { get; set; }
    }

    public class ClientProfile
    {
        public HttpProfile HttpProfile { get; set; } = new HttpProfile();
    }
}

namespace TencentCloud.Tts.V20190823.Models
{
    public class TextToVoiceRequest
    {
        public string Text { get; set; }
        public string SessionId { get; set; }
        public float? Volume { get; set; }
        public float? Speed { get; set; }
        public long? VoiceType { get; set; }
        public long? PrimaryLanguage { get; set; }
        public string Codec { get; set; }
        public string EmotionCategory { get; set; }
        public long? EmotionIntensity { get; set; }
    }

    public class TextToVoiceResponse
    {
        public string Audio { get; set; }
        public string SessionId { get; set; }
    }
}

namespace TencentCloud.Tts.V20190823
{
    public class TtsClient
    {
        readonly string _endpoint;

        public TtsClient(Credential credential, string region, ClientProfile profile)
        {
            // The credential and region are ignored here, while the real client uses them to sign
            // and route its requests; only the endpoint is kept, for the error message.
            _endpoint = profile?.HttpProfile?.Endpoint ?? "tts.tencentcloudapi.com";
        }

        /// <summary>Sends the request; no network is reachable here, so it fails.</summary>
        public Task<TextToVoiceResponse> TextToVoice(TextToVoiceRequest req)
            => Task.FromException<TextToVoiceResponse>(new TencentCloudSDKException("The TTS service at " + _endpoint + " can't be reached: this build has no network."));
    }
}
