/*
 * Logs a player in or registers a new one through the ServiceChannel. On success it builds a
 * Client with the createClient delegate given at construction, passing the same gameId together
 * with the redirect map, token, user id, branding flag, partner id and PlayerInsight state
 * returned by the service. Both methods share this flow and differ only in the request fields and
 * in the error type their callback receives.
 */
using System.Collections.Generic;
namespace PlayerIOClient.Internal {
	internal class QuickConnectImpl : PlayerIOClient.QuickConnect {
		private ServiceChannel channel;
		private CreateClientDelegate createClient;
		public QuickConnectImpl(ServiceChannel channel, CreateClientDelegate createClient) {
			this.channel = channel;
			this.createClient = createClient;
		}
		public override void SimpleConnect(string gameId, string usernameOrEmail, string password, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback) {
			// Segments are converted by PlayerInsight and sent together with the client API and
			// info, so the service sees the same client details on every call.
			channel.SimpleConnect(gameId, usernameOrEmail, password, PlayerInsight.GetSegments(playerInsightSegments), PlayerIO.GetClientAPI(), PlayerIO.GetClientInfo(),
				result =>  {
					// With no success callback no Client is created, though the service call still
					// runs.
					if (successCallback != null) {
						successCallback(createClient(gameId, result.GameFSRedirectMap, result.Token, result.UserId, result.ShowBranding, result.PartnerId, result.PlayerInsightState));
					}
				}, errorCallback);
		}
		public override void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIORegistrationError> errorCallback) {
			// The error callback goes to the channel unchanged, so failures reach the caller
			// without passing through this class.
			channel.SimpleRegister(gameId, username, password, email, captchaKey, captchaValue, extraData, partnerId, PlayerInsight.GetSegments(playerInsightSegments), PlayerIO.GetClientAPI(), PlayerIO.GetClientInfo(),
				result =>  {
					if (successCallback != null) {
						successCallback(createClient(gameId, result.GameFSRedirectMap, result.Token, result.UserId, result.ShowBranding, result.PartnerId, result.PlayerInsightState));
					}
				}, errorCallback);
		}
	}
}
