// Stand-in for BestHTTP (BestHTTP.HTTPRequest, HTTPResponse): no network here, so every request ends in Error with no response.
using System;
using System.Collections;
using System.Collections.Generic;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch, Merge, Options, Connect }

    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public int StatusCode { get; }
        public byte[] Data { get; }
        public string DataAsText => Data == null ? null : System.Text.Encoding.UTF8.GetString(Data);
    }

    /// <summary>A request that is yieldable (and so awaitable) and finishes at once: no connection can be made.</summary>
    public class HTTPRequest : IEnumerator, IDisposable
    {
        readonly Dictionary<string, List<string>> _headers = new Dictionary<string, List<string>>();
        readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, null) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, null) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri; MethodType = methodType; Callback = callback;
        }

        public Uri Uri { get; }
        public HTTPMethods MethodType { get; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public byte[] RawData { get; set; }
        public HTTPRequestStates State { get; private set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }

        public void SetHeader(string name, string value) => _headers[name] = new List<string> { value };
        public void AddHeader(string name, string value)
        {
            if (!_headers.TryGetValue(name, out var values)) _headers[name] = values = new List<string>();
            values.Add(value);
        }
        public void AddField(string fieldName, string value) => _fields.Add(new KeyValuePair<string, string>(fieldName, value));

        /// <summary>
        /// Nothing is sent. State becomes Error with an exception, and the callback runs at once
        /// with a null Response before Send returns. BestHTTP instead queues the request and calls
        /// back later on the main thread. Headers, fields and RawData are only stored here.
        /// </summary>
        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Error;
            Exception = new System.Net.Http.HttpRequestException("No connection can be made to " + Uri + ": this build has no network.");
            Callback?.Invoke(this, Response);
            return this;
        }

        public object Current => null;
        public bool MoveNext() => State < HTTPRequestStates.Finished;
        public void Reset() => throw new NotSupportedException();
        public void Dispose() { }
    }
}
