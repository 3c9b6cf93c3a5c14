/*
 * Unity channel that sends each service call as an HTTP POST through WWW and decodes the reply
 * inside a coroutine. Call queues the coroutine; it builds the request with getRequest, waits for
 * the download, then readHeader consumes an optional new player token and a success flag before
 * the rest is decoded as the Output message or passed to GetError. One header dictionary holds the
 * player token, written by the PlayerToken setter, which readHeader also uses. Synchronous calls
 * are refused.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using PlayerIOError = PlayerIOClient.PlayerIOError;
using ErrorCode = PlayerIOClient.ErrorCode;
using PlayerIOClient.Internal;
using UnityEngine;

namespace PlayerIOClient.Internal
{
    partial class ServiceChannel
    {
        public class WebChannel : ServiceChannel
        {
            /// <summary>
            /// Headers sent with each non-WebGL request; the playertoken entry is added or replaced
            /// by PlayerToken.
            /// </summary>
            Dictionary<string, string> headers = new Dictionary<string, string>();

            public WebChannel(string endpointUrl)
            {
                EndpointUrl = endpointUrl;
                
                // The host header is fixed, whatever endpointUrl points at.
                headers["host"] = "api.playerio.com";
            }

            public override string PlayerToken
            {
                set { headers["playertoken"] = value; }
            }

            /// <summary>
            /// On WebGL the method id and player token are put in front of the body as the UTF-8
            /// text "[method|token]" and posted to /unitywebgl with no headers; for method 27 and
            /// token "abc" the prefix is "[27|abc]". On other platforms the body is posted to
            /// /{method} with the header dictionary.
            /// </summary>
            WWW getRequest<A>(int method, Message args)
            {
                try
                {
                    byte[] body = MessageSerializer.Serialize(args);

                    if (Application.platform == RuntimePlatform.WebGLPlayer)
                    {
                        string playertoken = "";
                        // TryGetValue sets playertoken to null when no token is stored, and
                        // concatenating null adds nothing, giving "[27|]" for method 27.
                        headers.TryGetValue("playertoken", out playertoken);
                        byte[] playertokenMethod =
                            Encoding.UTF8.GetBytes("[" + method + "|" + playertoken + "]");
                        
                        byte[] fullReqwest = new byte[playertokenMethod.Length + body.Length];
                        Array.Copy(playertokenMethod, fullReqwest, playertokenMethod.Length);
                        Array.Copy(body, 0, fullReqwest, playertokenMethod.Length, body.Length);
                        
                        return new WWW(EndpointUrl + "/unitywebgl", fullReqwest.Length > 0 ? fullReqwest : new byte[] {0},
                                   new Dictionary<string, string>());
                    }
                    else
                    {
                        // A message with no set fields serializes to an empty body, which is
                        // replaced by one zero byte so the request still carries a body.
                        return new WWW(EndpointUrl + "/" + method, body.Length > 0 ? body : new byte[] { 0 }, headers);
                    }
                }
                catch (Exception ex)
                {
                   // Logged, then rethrown to the coroutine that called getRequest.
                   Debug.LogError(ex.ToString());
                    throw;
                }
                
            }

            public override O Call<A, O, E>(int method, A args)
            {
                // Always throws.
                throw new PlayerIOError(ErrorCode.GeneralError, "Synchronous calls are not support with Unity3D, because they would stall the entire unity runtime");
            }

            public override void Call<A, O, E>(int method, A args, Callback<O> success, Callback<E> error)
            {
                // The coroutine is queued, not run here; CoroutineQueue decides when it starts.
                CoroutineQueue.Enqueue(call(method, args, success, error));
            }

            System.Collections.IEnumerator call<A, O, E>(int method, A args, Callback<O> success, Callback<E> error)
                where A : Message, new()
                where O : Message, new()
                where E : Exception
            {
                WWW serviceCall = getRequest<A>(method, args);

                // Yielding the WWW suspends the coroutine until the download finishes.
                yield return serviceCall;

                // Exceptions from decoding or from either callback are logged and go no further.
                try
                {
                    if (serviceCall.error == null)
                    {
                        using (MemoryStream responseStream = new MemoryStream(serviceCall.bytes))
                        {
                            if (readHeader(responseStream))
                            {
                                if (success != null)
                                    success(MessageSerializer.Deserialize<O>(responseStream));
                            }
                            else
                            {
                                if (error != null)
                                    error(GetError<E>(responseStream));
                            }
                        }
                    }
                    else
                    {
                        if (error != null)
                        {
                            // Transport errors reach the error callback as NetworkIssue with WWW's
                            // error text; with no error callback the text is only logged, under
                            // GeneralError.
                            error(new PlayerIOError(ErrorCode.NetworkIssue, serviceCall.error) as E);
                        }
                        else
                        {
                            Debug.LogError(new PlayerIOError(ErrorCode.GeneralError, serviceCall.error));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
            }

            /// <summary>
            /// Reads the reply prefix: a byte 1 means a token follows as a two-byte big-endian
            /// length and that many UTF-8 bytes, which replace the stored token. Then a byte 1
            /// means success. For bytes 01 00 03 'a' 'b' 'c' 01 the token becomes "abc" and the
            /// method returns true.
            /// </summary>
            bool readHeader(Stream responseStream)
            {
                bool playerTokenPresent = responseStream.ReadByte() == 1;
                if (playerTokenPresent)
                {
                    // Bytes 0x01 0x02 give a length of (1 << 8) | 2 = 258.
                    ushort playerTokenLength = (ushort)((responseStream.ReadByte() << 8) | responseStream.ReadByte());
                    byte[] playerTokenBytes = new byte[playerTokenLength];
                    responseStream.Read(playerTokenBytes, 0, playerTokenBytes.Length);
                    PlayerToken = Encoding.UTF8.GetString(playerTokenBytes, 0, playerTokenBytes.Length);
                }
                // Any byte other than 1, including -1 at the end of the stream, means an error
                // body follows.
                return responseStream.ReadByte() == 1;
            }
        }
    }
}
