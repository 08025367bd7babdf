// Stand-in for the Unity engine (UnityEngine.Networking.UnityWebRequest and its handlers): file:// and
// http(s):// on 127.0.0.1 or localhost are really read on a background task (progress, timeout in
// seconds, raw upload body, HTTP status); any other host fails as a network error ("Cannot resolve
// destination host") without connecting. The setting GAME_HOSTS (host=address pairs, comma-separated,
// e.g. res.example=127.0.0.1:18080) sends a request for a listed host to that address on this
// machine over plain http, same path and query. Completion is raised during EngineLoop.RunFrame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        private static readonly HttpClient _client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private volatile bool _finished;
        private long _expected = -1;
        private long _received;
        private Result _result = Result.InProgress;
        private string _error;

        private readonly string _url;
        private readonly string _method;
        public int timeout;
        public DownloadHandler downloadHandler;
        public UploadHandler uploadHandler;

        public UnityWebRequest(string url, string method)
        {
            _url = url;
            _method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public Result result
        {
            get { return _result; }
        }

        public string error
        {
            get { return _error; }
        }

        public ulong downloadedBytes
        {
            get { return (ulong)Interlocked.Read(ref _received); }
        }

        internal float downloadProgress
        {
            get
            {
                if (_finished)
                {
                    return 1f;
                }
                long expected = Interlocked.Read(ref _expected);
                return expected > 0 ? Mathf.Clamp01((float)Interlocked.Read(ref _received) / expected) : 0f;
            }
        }

        public void SetRequestHeader(string name, string value)
        {
            _headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            Task.Run(Execute);
            return op;
        }

        internal bool finished
        {
            get { return _finished; }
        }

        public void Abort()
        {
            _cancel.Cancel();
        }

        public void Dispose()
        {
            _cancel.Cancel();
        }

        private async Task Execute()
        {
            try
            {
                var uri = MapHost(new Uri(_url));
                if (uri.IsFile)
                {
                    // A file read is given no cancellation token, so Abort and timeout do not stop
                    // it, unlike Unity, where Abort ends any request.
                    await ReadStream(File.OpenRead(uri.LocalPath), new FileInfo(uri.LocalPath).Length);
                    _result = Result.Success;
                }
                else if ((uri.Scheme == "http" || uri.Scheme == "https") && (uri.Host == "127.0.0.1" || uri.Host == "localhost"))
                {
                    await Send(uri);
                }
                else
                {
                    Fail("Cannot resolve destination host");
                }
            }
            catch (OperationCanceledException)
            {
                Fail(_cancel.IsCancellationRequested ? "Request aborted" : "Request timeout");
            }
            catch (UriFormatException)
            {
                Fail("Cannot resolve destination host");
            }
            catch (Exception)
            {
                Fail("Cannot connect to destination host");
            }
            _finished = true;
        }

        private async Task Send(Uri uri)
        {
            using (var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(_cancel.Token))
            {
                if (timeout > 0)
                {
                    timeoutSource.CancelAfter(TimeSpan.FromSeconds(timeout));
                }
                var message = new HttpRequestMessage(new HttpMethod(_method), uri);
                if (uploadHandler != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                    // Content-Type is the only header sent, and only when there is an upload body;
                    // other SetRequestHeader values are dropped, unlike Unity, which sends every
                    // header set.
                    if (_headers.TryGetValue("Content-Type", out string type))
                    {
                        message.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                    }
                }
                using (HttpResponseMessage response = await _client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, timeoutSource.Token))
                {
                    long responseCode = (long)response.StatusCode;
                    Stream stream = await response.Content.ReadAsStreamAsync(timeoutSource.Token);
                    await ReadStream(stream, response.Content.Headers.ContentLength ?? -1, timeoutSource.Token);
                    if (responseCode >= 400)
                    {
                        _error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                        _result = Result.ProtocolError;
                    }
                    else
                    {
                        _result = Result.Success;
                    }
                }
            }
        }

        private async Task ReadStream(Stream stream, long length, CancellationToken token = default(CancellationToken))
        {
            Interlocked.Exchange(ref _expected, length);
            using (stream)
            {
                var buffer = new byte[64 * 1024];
                int n;
                while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                {
                    downloadHandler?.Receive(buffer, n);
                    Interlocked.Add(ref _received, n);
                }
            }
        }

        private static Uri MapHost(Uri uri)
        {
            foreach (string pair in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(','))
            {
                string[] parts = pair.Split('=');
                if (parts.Length == 2 && parts[0].Trim() == uri.Host)
                {
                    return new Uri("http://" + parts[1].Trim() + uri.PathAndQuery);
                }
            }
            return uri;
        }

        private void Fail(string message)
        {
            _error = message;
            _result = Result.ConnectionError;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest _request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) : base(() => request.finished)
        {
            _request = request;
        }

        public override float progress
        {
            get { return _request.downloadProgress; }
        }
    }

    public abstract class DownloadHandler
    {
        public virtual byte[] data
        {
            get { return null; }
        }

        /// <summary>
        /// Always decoded as UTF-8 here, unlike Unity, which takes the charset from the response's
        /// Content-Type and falls back to UTF-8.
        /// </summary>
        public string text
        {
            get
            {
                byte[] d = data;
                return d == null ? null : Encoding.UTF8.GetString(d);
            }
        }

        internal abstract void Receive(byte[] buffer, int count);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        private readonly MemoryStream _stream = new MemoryStream();

        public override byte[] data
        {
            get
            {
                lock (_stream)
                {
                    return _stream.ToArray();
                }
            }
        }

        internal override void Receive(byte[] buffer, int count)
        {
            lock (_stream)
            {
                _stream.Write(buffer, 0, count);
            }
        }
    }

    public abstract class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }
}
