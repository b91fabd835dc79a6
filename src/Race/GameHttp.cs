using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Race
{
    /// <summary>
    /// Sends the queued GameHttpRequests to the game's server one at a time, by HTTP to
    /// domain + action with the user's sid in the query, and keeps the answers in order for
    /// pickupResponse. A try with no answer within the request's timeOut seconds is made again,
    /// up to tryCount tries; after the last, the answer is a failed response with status 0.
    /// An HTTP error status is an answer and is not tried again.
    /// </summary>
    public class GameHttp : Singleton<GameHttp>
    {
        private static readonly HttpClient client = new HttpClient();
        // Milliseconds since 1970 at game time 0: the system clock runs on with the frames.
        private static readonly long clockStart = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - gameMillis();

        // Server time less system time in milliseconds, set by every answer. Unsigned: a server
        // clock behind this one wraps round, and getServerTime's sum wraps back.
        public ulong timeDiff;

        private List<GameHttpRequest> requests = new List<GameHttpRequest>();
        private List<GameHttpResponse> responses = new List<GameHttpResponse>();
        private bool sending;
        private string sid = "";

        public static GameHttp GetInstance()
        {
            return GameHttp.Instance;
        }

        public static long getSystemTime()
        {
            return clockStart + gameMillis();
        }

        private static long gameMillis()
        {
            return (long)Math.Round(Time.time * 1000d);
        }

        public ulong getServerTime()
        {
            return (ulong)getSystemTime() + timeDiff;
        }

        public void setUserSid(string sid)
        {
            this.sid = sid;
        }

        public void addRequest(GameHttpRequest request)
        {
            requests.Add(request);
        }

        /// <summary>
        /// Drops the first queued request; if it is on its way, its answer is dropped too.
        /// </summary>
        public void removeFirstRequest()
        {
            if (requests.Count > 0)
            {
                requests.RemoveAt(0);
            }
        }

        public void removeAllRequestResponse()
        {
            requests.Clear();
            responses.Clear();
        }

        /// <summary>
        /// The oldest answer not yet picked up, or null.
        /// </summary>
        public GameHttpResponse pickupResponse()
        {
            if (responses.Count == 0)
            {
                return null;
            }
            GameHttpResponse response = responses[0];
            responses.RemoveAt(0);
            return response;
        }

        public void sendRequest()
        {
            if (!sending && requests.Count > 0)
            {
                sending = true;
                StartCoroutine(send());
            }
        }

        /// <summary>
        /// Whether a request is on its way; with sendFirst, the queue is sent first if none is.
        /// </summary>
        public bool urlRequest(bool sendFirst)
        {
            if (sendFirst)
            {
                sendRequest();
            }
            return sending;
        }

        private IEnumerator send()
        {
            while (requests.Count > 0)
            {
                GameHttpRequest request = requests[0];
                GameHttpResponse response = null;
                for (int tries = 1; response == null; tries++)
                {
                    Task<HttpResponseMessage> task = fetch(request);
                    while (!task.IsCompleted)
                    {
                        yield return null;
                    }
                    if (task.Status == TaskStatus.RanToCompletion)
                    {
                        HttpResponseMessage answer = task.Result;
                        response = GameHttpResponse.create(request.messageId, (long)answer.StatusCode, answer.IsSuccessStatusCode);
                        if (answer.IsSuccessStatusCode)
                        {
                            response.refreshWithData(answer.Content.ReadAsByteArrayAsync().Result);
                            timeDiff = (ulong)(response._serverTime - getSystemTime());
                        }
                        else
                        {
                            response._stateDesc = answer.ReasonPhrase;
                        }
                    }
                    else
                    {
                        string error = task.IsCanceled ? "no answer in " + request.timeOut + "s" : task.Exception.GetBaseException().Message;
                        Debug.LogWarning("[GameHttp] " + request.domain + request.action + " try " + tries + "/" + request.tryCount + ": " + error);
                        if (tries >= request.tryCount)
                        {
                            response = GameHttpResponse.create(request.messageId, 0, false);
                            response._stateDesc = error;
                        }
                    }
                }
                if (requests.Remove(request))
                {
                    responses.Add(response);
                }
            }
            sending = false;
        }

        private Task<HttpResponseMessage> fetch(GameHttpRequest request)
        {
            string url = request.domain + request.action + "?sid=" + Uri.EscapeDataString(sid);
            HttpRequestMessage message = new HttpRequestMessage(request.isPost ? HttpMethod.Post : HttpMethod.Get, url);
            if (request.isPost)
            {
                message.Content = new ByteArrayContent(request.getPostData(request.messageId));
            }
            CancellationTokenSource timeout = new CancellationTokenSource(TimeSpan.FromSeconds(request.timeOut));
            return client.SendAsync(message, timeout.Token);
        }
    }
}
