/*
 * Fetches ad data and ad images over HTTP with the BestHTTP client. FetchWelletecAdcInfo builds
 * the ad query from the platform, package and channel, sends it through HTTPReqJson, and
 * deserializes the accepted body into a WebAdInfo for onSuccess. HTTPFetchTexture downloads an
 * image into a Texture2D for the object passed in. Both map the finished, error, aborted and
 * timeout states each to one callback, and only a finished request with a success status can reach
 * onSuccess.
 */
using System;
using com.norriria.gameworks.webview;
using BestHTTP;
using UnityEngine;

namespace com.norriria.gameworks
{
    public class WelletecAdAdc
    {
        public static void FetchWelletecAdcInfo(string packageName, string channelName, Action<SimpleWebview.WebAdInfo> onSuccess, Action<string> onFail)
        {
            // Any platform other than iOS, including the editor, is reported as android.
            var platformName = "android";
            if (Application.platform == RuntimePlatform.Android)
            {
                platformName = "android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platformName = "ios";
            }

            // The query carries platform, package and channel, but unlike ShowWebviewInformation
            // it sends no version code.
            var fmtUri = String.Format("https://www.gamead.example/ads/?p={0}&b={1}&f=json&c={2}",
                platformName,
                packageName, channelName);

            // Only bodies that passed the brace check reach the deserializer.
            HTTPReqJson(fmtUri, msg =>
            { 
                var wInfo = FrameworkUtils.JsonDeserialize<SimpleWebview.WebAdInfo>(msg);
                onSuccess(wInfo);
            }, err => {
                onFail(err);
            });

            if(!Application.isEditor) FetchIDFA();
        }

        /// <summary>
        /// onSuccess gets the body only when it starts with '{' and ends with '}' after trimming; a
        /// non-success status goes to onFail.
        /// </summary>
        public static void HTTPReqJson(string uri, Action<string> onSuccess, Action<string> onFail) {
            var request = new HTTPRequest(new Uri(uri), (req, resp) =>
            {
                // The callback runs when the request ends, and states not listed here trigger no
                // callback.
                switch (req.State)
                {
                case HTTPRequestStates.Finished:
                    Debug.LogFormat("HTTPReqXml Request Finished Successfully!, url:{0}",uri);

                    if (resp.IsSuccess) {
                        // Success
                        var json = resp.DataAsText;
                        // Trailing CR, LF, spaces, semicolons and commas are trimmed, so a body
                        // like {"a":1};\r\n passes. Leading whitespace is kept, so it fails the
                        // brace check.
                        json = json.TrimEnd("\r\n ;,".ToCharArray());
                        if (json.StartsWith("{") && json.EndsWith("}")) {
                            onSuccess(json);
                        } else {
                            onFail("not a valid json");
                        }
                    } else {
                        // A finished request with a non-success status, such as 404, reports
                        // "status 404".
                        onFail("status " + resp.StatusCode);
                    }
                    break;
                case HTTPRequestStates.Error:
                    // The message carries the exception text and stack trace when an exception is
                    // set.
                    var errMsg = "Request Finished with Error! " + (req.Exception != null ?  (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception");
                    Debug.LogError(errMsg);
                    onFail(errMsg);
                    break;
                case HTTPRequestStates.Aborted:
                    var abortMsg = ("Request Aborted!");
                    Debug.LogWarning(abortMsg);
                    onFail(abortMsg);
                    break;
                case HTTPRequestStates.ConnectionTimedOut:
                    var connTimeout = ("Connection Timed Out!");
                    Debug.LogError(connTimeout);
                    onFail(connTimeout);
                    break;
                case HTTPRequestStates.TimedOut:
                    var rcvTimeout = ("Processing the request Timed Out!");
                    Debug.LogError(rcvTimeout);
                    onFail(rcvTimeout);
                    break;
                }
            });
            // DisableCache makes each call fetch fresh data rather than a cached response.
            request.DisableCache = true;
            // Two-second limits for connecting and for the whole request make a slow or
            // unreachable ad server fail quickly.
            request.Timeout = new TimeSpan(0, 0, 2);
            request.EnableTimoutForStreaming = true;
            request.ConnectTimeout = new TimeSpan(0, 0, 2);
            request.Send();
        }

        public static void FetchIDFA() {
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                return;
            }
        }
        
        public static void HTTPFetchTexture(GameObject parent, string url, Action<GameObject, Texture2D> onSuccess, Action<string> onFail) {

            var request = new HTTPRequest(new Uri(url), (req, resp) =>
                {
                    // Filled per failure state, then logged and passed to onFail. A success leaves
                    // it empty.
                    var errMsg = String.Empty;
                    switch (req.State)
                    {
                    // The request finished without any problem.
                    case HTTPRequestStates.Finished:
                        if (resp.IsSuccess)
                        {
                            // Create a texture. Texture size does not matter, since
                            //  LoadImage will replace with the incoming image size.
                            Texture2D tex = new Texture2D(0, 0);
                            // The texture goes to onSuccess with the parent passed in, so the
                            // caller can tell which object asked for it.
                            tex.LoadImage(resp.Data);
                            onSuccess(parent, tex);
                            
                        }
                        else
                        {
                            onFail("status " + resp.StatusCode);
                        }
                        break;

                    // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                    case HTTPRequestStates.Error:
                        errMsg = ("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                        Debug.LogError(errMsg);
                        onFail(errMsg);
                        break;

                    // The request aborted, initiated by the user.
                    case HTTPRequestStates.Aborted:
                        errMsg = ("Request Aborted!");
                        Debug.LogWarning(errMsg);
                        onFail(errMsg);
                        break;

                    // Ceonnecting to the server is timed out.
                    case HTTPRequestStates.ConnectionTimedOut:
                        errMsg = ("Connection Timed Out!");
                        Debug.LogError(errMsg);
                        onFail(errMsg);
                        break;
				    // The request didn't finished in the given time.
                    case HTTPRequestStates.TimedOut:
                        errMsg = ("Processing the request Timed Out!");
                        Debug.LogError(errMsg);
                        onFail(errMsg);
                        break;
                    }
                });
            request.DisableCache = true;
            // Images get ten seconds for connecting and for the whole request, longer than the two
            // seconds allowed for ad JSON.
            request.Timeout = new TimeSpan(0, 0, 10);
            request.EnableTimoutForStreaming = true;
            request.ConnectTimeout = new TimeSpan(0, 0, 10);
            request.Send();
        }
    }
}
