// Stand-in for the engine's WWW: a real HTTP request through HttpClient; a coroutine that yields it resumes once it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static readonly object inFlightLock = new object();
        static int inFlight;

        volatile bool done;
        byte[] body;
        string failure;

        // POST when postData is given, GET otherwise; header names are sent as given (a "host" header replaces the Host).
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (request.Content != null && h.Key.StartsWith("content-", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else if (h.Key.Equals("host", StringComparison.OrdinalIgnoreCase)) request.Headers.Host = h.Value;
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            lock (inFlightLock) inFlight++;
            Send(request);
        }

        // A frame of a real player lasts real time: while a request is in flight the frame waits up to
        // deltaTime seconds, less when a response comes in first.
        internal static void AwaitAny(float deltaTime)
        {
            lock (inFlightLock)
                if (inFlight > 0) Monitor.Wait(inFlightLock, TimeSpan.FromSeconds(deltaTime));
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if ((int)response.StatusCode >= 400) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException != null ? e.InnerException.Message : e.Message;
                body = new byte[0];
            }
            finally
            {
                request.Dispose();
                done = true;
                lock (inFlightLock)
                {
                    inFlight--;
                    Monitor.PulseAll(inFlightLock);
                }
            }
        }

        public override bool keepWaiting { get { return !done; } }

        // Null on success; the transport failure or the HTTP status line otherwise.
        public string error { get { return done ? failure : null; } }

        public byte[] bytes { get { return done ? body : new byte[0]; } }

        public void Dispose() { }
    }
}
