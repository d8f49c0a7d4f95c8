// Stand-in for the Unity engine (UnityEngine.Networking): requests for local files (file:// or a path) read the file at once; any other address reports that no connection can be made.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
        public string error { get; private set; }
        public bool isDone { get; private set; }
        internal void Finish(byte[] bytes, string err) { data = bytes; error = err; isDone = true; if (err == null) Received(); }
        protected virtual void Received() { }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get; private set; }
        // The bytes are kept as they are (no decoding); a PNG's size is read from its header.
        protected override void Received()
        {
            texture = new Texture2D(2, 2);
            texture.LoadImage(data);
        }
    }

    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        readonly string m_Url;
        public DownloadHandlerAudioClip(string url, AudioType audioType) { m_Url = url; }
        // No decoder: the clip carries the file's name and no samples.
        public AudioClip audioClip { get; private set; }
        protected override void Received() => audioClip = new AudioClip { name = Path.GetFileNameWithoutExtension(m_Url) };
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public Result result { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() };

        // Local path of the address, or null when it is not a local file.
        static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            if (Uri.TryCreate(url, UriKind.Absolute, out var u) && !u.IsFile) return null;
            return u != null && u.IsFile ? u.LocalPath : Path.GetFullPath(url);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            byte[] bytes = null;
            var path = LocalPath(url);
            if (path == null) { result = Result.ConnectionError; error = "Cannot connect to destination host"; }
            else
            {
                try { bytes = File.ReadAllBytes(path); result = Result.Success; }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { result = Result.ConnectionError; error = "Cannot connect to destination host"; }
            }
            downloadHandler?.Finish(bytes, error);
            isDone = true;
            var op = new UnityWebRequestAsyncOperation();
            op.Finish();
            return op;
        }

        public void Dispose() => downloadHandler?.Dispose();
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerTexture() };
    }
}
