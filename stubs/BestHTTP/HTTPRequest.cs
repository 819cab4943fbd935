// Stand-in for the BestHTTP library's HTTPRequest and HTTPResponse: a GET handed on to
// System.Net.Http, its finished callback delivered on the engine's main loop (a hidden lasting
// object whose Update empties a queue; made again if it was destroyed).
// No outside address is ever reached: the setting GAME_HTTP_SERVER (e.g. http://127.0.0.1:8080)
// takes the place of the scheme, host and port (path and query kept); without it a request fails
// at once with State Error, as on a device with no network.
// Compiled with src/ (src/Game.csproj), since it uses HTTPRequestStates and
// OnRequestFinishedDelegate from src/BestHTTP.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPRequest
    {
        readonly Uri uri;
        readonly OnRequestFinishedDelegate callback;

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.callback = callback;
        }

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        /// <summary>Nothing is cached here, so there is nothing to turn off.</summary>
        public bool DisableCache { get; set; }
        /// <summary>Timeout always covers the whole request, body included.</summary>
        public bool EnableTimoutForStreaming { get; set; }
        public HTTPRequestStates State { get; private set; } = HTTPRequestStates.Initial;
        public Exception Exception { get; private set; }

        public void Send()
        {
            State = HTTPRequestStates.Queued;
            HTTPUpdateDelegator loop = HTTPUpdateDelegator.Current();
            string server = Environment.GetEnvironmentVariable("GAME_HTTP_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                Exception = new HttpRequestException("No network (GAME_HTTP_SERVER is not set)");
                State = HTTPRequestStates.Error;
                loop.Enqueue(() => { if (callback != null) callback(this, null); });
                return;
            }
            Uri target = new Uri(new Uri(server), uri.PathAndQuery);
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                using (var timeout = new CancellationTokenSource(Timeout))
                using (var client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = ConnectTimeout }))
                {
                    client.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
                    try
                    {
                        State = HTTPRequestStates.Processing;
                        using (HttpResponseMessage msg = await client.GetAsync(target, timeout.Token))
                        {
                            byte[] data = await msg.Content.ReadAsByteArrayAsync(timeout.Token);
                            response = new HTTPResponse((int)msg.StatusCode, data);
                        }
                        State = HTTPRequestStates.Finished;
                    }
                    catch (Exception e) when (timeout.IsCancellationRequested)
                    {
                        Exception = e;
                        State = HTTPRequestStates.TimedOut;
                    }
                    catch (Exception e) when (e is OperationCanceledException || e.InnerException is TimeoutException)
                    {
                        Exception = e;
                        State = HTTPRequestStates.ConnectionTimedOut;
                    }
                    catch (Exception e)
                    {
                        Exception = e;
                        State = HTTPRequestStates.Error;
                    }
                }
                loop.Enqueue(() => { if (callback != null) callback(this, response); });
            });
        }
    }

    public class HTTPResponse
    {
        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data;
        }

        public int StatusCode { get; private set; }
        public byte[] Data { get; private set; }
        public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }
        public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
    }

    internal sealed class HTTPUpdateDelegator : MonoBehaviour
    {
        static HTTPUpdateDelegator current;
        readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();

        internal static HTTPUpdateDelegator Current()
        {
            if (current == null)
            {
                var go = new GameObject("HTTP Update Delegator");
                DontDestroyOnLoad(go);
                current = go.AddComponent<HTTPUpdateDelegator>();
            }
            return current;
        }

        internal void Enqueue(Action action) { finished.Enqueue(action); }

        void Update()
        {
            Action action;
            while (finished.TryDequeue(out action)) action();
        }
    }
}
