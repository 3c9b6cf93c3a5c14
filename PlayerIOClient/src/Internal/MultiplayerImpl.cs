/*
 * Creates or joins a multiplayer room, then opens a socket Connection to one of the room servers
 * the service returns. CreateJoinRoom gets endpoints and a join key from the ServiceChannel.
 * filterEndpoints replaces or reorders the endpoints, convertToIPEndpoints resolves host names to
 * addresses, and connect tries the addresses one at a time. Name lookups go through dnsLookup,
 * whose results sit in a static cache shared by every instance. Results and errors from connect
 * reach the caller through fireCallback.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace PlayerIOClient.Internal {
	internal class MultiplayerImpl : Multiplayer {
		private ServiceChannel channel;
		private Action<string> debugChannel;

		public MultiplayerImpl(ServiceChannel channel) {
			this.channel = channel;
		}

		/// <summary>
		/// Keyed by the address text passed to dnsLookup. It is guarded by locking the dictionary
		/// itself, because it is static and may be reached from several instances.
		/// </summary>
		private static Dictionary<string, IPAddress[]> dnsCache = new Dictionary<string, IPAddress[]>();

		public override void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData,
								   Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback) {

			// On WebGL the request fails before the service is called.
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WebGLPlayer) {
                errorCallback(new PlayerIOError(ErrorCode.GeneralError, "Sorry but Multiplayer is not currently supported in Unity.WebGL. Please contact support@multiplayer-service.example for more info."));
                return;
			}

			// The flag tells the service whether a development server is in use; filterEndpoints
			// later swaps in that server's address and port.
			channel.CreateJoinRoom(roomId, roomType, visible, roomData, joinData, DevelopmentServer != null,
				result => {
					if (debugChannel != null) {
						debugChannel("got join room response from api server");
					}

					// Without a success callback no connection is attempted, even though the
					// service call has already succeeded.
					if (successCallback != null) {
						// A fresh dnsExpanded map is made for each join, so expansion state never
						// carries over from one join to another.
						connect(convertToIPEndpoints(filterEndpoints(result.Endpoints)), result.JoinKey, new Dictionary<string, bool>(), joinData, successCallback, errorCallback);
					}
				}, errorCallback);
		}

		private List<IPEndPoint> convertToIPEndpoints(List<ServiceChannel.RoomServerEndpoint> endpoints) {
			var convertedEndpoints = new List<IPEndPoint>();
			foreach (var e in endpoints) {
				IPAddress ip;
				// An address that is not an IP literal is resolved, yielding one endpoint per
				// returned address, all on the same port.
				bool isIP = IPAddress.TryParse(e.Address, out ip);
				if (isIP) {
					convertedEndpoints.Add(new IPEndPoint(ip, e.Port));
				} else {
					foreach (var ip2 in dnsLookup(e.Address)) {
						convertedEndpoints.Add(new IPEndPoint(ip2, e.Port));
					}
				}
			}
			if (debugChannel != null) {
				var sb = new StringBuilder();
				sb.AppendLine("convertedEndpoints:");
				convertedEndpoints.ForEach(ep => sb.AppendLine("  " + ep.Address + " " + ep.AddressFamily + " " + ep.Port));
				debugChannel(sb.ToString());
			}
			return convertedEndpoints;
		}

		/// <summary>
		/// An empty list fails through errorCallback. Each failure retries with a shorter or
		/// expanded list, so attempts run one after another, never in parallel.
		/// </summary>
		private void connect(List<IPEndPoint> endpoints, string joinKey, Dictionary<string, bool> dnsExpanded, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback) {
			if (endpoints.Count == 0) {
				if (errorCallback != null) {
					fireCallback(errorCallback, new PlayerIOError(ErrorCode.GeneralError, "Unable to connect, no endpoints"));
				}
				return;
			}
			if (debugChannel != null) {
				debugChannel("Connecting to: " + endpoints[0].Address + ":" + endpoints[0].Port);
			}
			new Connection(endpoints[0], joinKey, joinData,
				// Connected
				con => fireCallback(successCallback, con),

				// Couldn't connect
				error => {
					if (debugChannel != null) {
						debugChannel(string.Format("Error connecting to: {0}:{1} {2}", endpoints[0], endpoints[0].Port, error));
					}
					var ipstr = endpoints[0].Address.ToString();
					// A NetworkUnreachable failure first triggers one DNS expansion of that
					// address. The dnsExpanded entry stops the same address from being expanded
					// again, so a repeat failure falls through to the next endpoint. For example,
					// [A:8184, B:443] with A unreachable becomes the lookup results for A, each on
					// 8184, followed by B:443.
					if (error == SocketError.NetworkUnreachable && !dnsExpanded.ContainsKey(ipstr)) {
						endpoints = performDnsExpansion(endpoints, endpoints[0].Address);
						dnsExpanded[ipstr] = true;
						if (debugChannel != null) {
							debugChannel("Trying to connect to expanded endpoint... ");
						}
						connect(endpoints, joinKey, dnsExpanded, joinData, successCallback, errorCallback);
					} else if (endpoints.Count > 1) {
						// The same list object is passed to every retry, so dropping the failed
						// head makes the next call try the following endpoint.
						endpoints.RemoveAt(0);
						if (debugChannel != null) {
							debugChannel("Trying to connect to next endpoint... ");
						}
						connect(endpoints, joinKey, dnsExpanded, joinData, successCallback, errorCallback);
					} else {
						if (debugChannel != null) {
							debugChannel("No more endpoints to try, failing completely and calling errorCallback.");
						}
						if (errorCallback != null) {
							fireCallback(errorCallback, new PlayerIOError(ErrorCode.GeneralError, "Unable to connect, errorcode=" + error));
						}
					}
				},

				// Got a error object
				error => {
					// A PlayerIOError from the connection ends the attempt at once, and the
					// remaining endpoints are not tried.
					if (debugChannel != null) {
						debugChannel(string.Format("Error: {0}, {1}:", error.ErrorCode, error.Message));
					}
					if (errorCallback != null) {
						fireCallback(errorCallback, error);
					}
				}, UseSecureConnections);
		}


		private List<IPEndPoint> performDnsExpansion(List<IPEndPoint> input, IPAddress addressToExpandAndReplace) {
			if (debugChannel != null) {
				var sb = new StringBuilder();
				sb.AppendLine("performDnsExpansion.input:");
				input.ForEach(ep => sb.AppendLine("  " + ep.Address + " " + ep.AddressFamily + " " + ep.Port));
				debugChannel(sb.ToString());
			}
			var output = dnsLookup(addressToExpandAndReplace.ToString());
			var outList = new List<IPEndPoint>();
			foreach (var ep in input) {
				// Each endpoint with the matching address is replaced in place by the lookup
				// results, each keeping its own port. Other endpoints pass through unchanged and
				// keep their order.
				if (ep.Address.Equals(addressToExpandAndReplace)) {
					foreach (var dnsAddr in output) {
						outList.Add(new IPEndPoint(dnsAddr, ep.Port));
					}
				} else {
					outList.Add(ep);
				}
			}
			if (debugChannel != null) {
				var sb = new StringBuilder();
				sb.AppendLine("performDnsExpansion.output:");
				outList.ForEach(ep => sb.AppendLine("  " + ep.Address + " " + ep.AddressFamily + " " + ep.Port));
				debugChannel(sb.ToString());
			}
			return outList;
		}

		private IPAddress[] dnsLookup(string address) {
			IPAddress[] ips = null;
			bool found;
			// The lock covers only the cache read and write, not Dns.GetHostEntry. Two threads may
			// therefore look up the same name at once, and the later write replaces the earlier
			// one.
			lock (dnsCache) found = dnsCache.TryGetValue(address, out ips);
			if (!found || ips == null) {
				var dnsLookup = Dns.GetHostEntry(address);
				// A missing result is not cached, so the next call for that address looks it up
				// again.
				if (dnsLookup != null && dnsLookup.AddressList != null) {
					lock (dnsCache) {
						dnsCache[address] = ips = dnsLookup.AddressList;
					}
				}
			}
			if (debugChannel != null) {
				var sb = new StringBuilder();
				sb.AppendLine("dnsLookup(" + address + "):");
				if (ips != null) Array.ForEach(ips, ep => sb.AppendLine("  " + ep + " " + ep.AddressFamily));
				else sb.AppendLine("null");
				debugChannel(sb.ToString());
			}
			// Callers always get an array, which is empty when nothing was found.
			return ips ?? new IPAddress[] { };
		}

		/// <summary>
		/// Callbacks are queued, not invoked inline, so they run wherever CallbackQueue drains its
		/// queue.
		/// </summary>
		private void fireCallback<T>(Callback<T> callback, T value) {
			CallbackQueue.Enqueue(new CallbackQueue.CallbackEvent<T>() {
				Callback = callback,
				Value = value
			}, true);
		}

		private List<ServiceChannel.RoomServerEndpoint> filterEndpoints(List<ServiceChannel.RoomServerEndpoint> endpoints) {
			// A null list becomes empty. Otherwise the first two branches change the passed list
			// in place.
			if (endpoints == null) endpoints = new List<ServiceChannel.RoomServerEndpoint>();

			if (DevelopmentServer != null) {
				// A development server replaces all returned endpoints with its single address and
				// port.
				endpoints.Clear();
				endpoints.Add(new ServiceChannel.RoomServerEndpoint() {
					Address = DevelopmentServer.Address,
					Port = DevelopmentServer.Port,
				});
				return endpoints;
			}

			if (GameServerEndpointFilter != null) {
				var converted = new List<ServerEndpoint>(endpoints.Count);
				foreach (var ep in endpoints) {
					converted.Add(new ServerEndpoint(ep.Address, ep.Port));
				}
				// The filter's result fully replaces the list. An empty result leaves nothing to
				// try, and connect then reports no endpoints.
				var newEnds = GameServerEndpointFilter(converted);
				endpoints.Clear();
				foreach (var ep in newEnds) {
					endpoints.Add(new ServiceChannel.RoomServerEndpoint() {
						Address = ep.Address,
						Port = ep.Port,
					});
				}
				return endpoints;
			}

			// On a carrier data network, ports of 1024 and above move ahead of lower ports. Each
			// high port is inserted at the front, so they end up in reverse order: [80, 8184, 443,
			// 9000] becomes [9000, 8184, 80, 443].
			if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork) {
				var endpointsNew = new List<ServiceChannel.RoomServerEndpoint>();
				foreach (var ep in endpoints) {
					if (ep.Port < 1024/*http*/) {
						endpointsNew.Add(ep);
					} else {
						endpointsNew.Insert(0, ep);
					}
				}
				return endpointsNew;
			}

			return endpoints;
		}
	}
}
