using System;
using Talvirio.Api.Requests;
using Talvirio.Api.Responses;
using UnityEngine;

namespace Talvirio {
	/// <summary>
	/// Identifies this installation with the server, which answers with the player's Rocket id and
	/// the session token for authenticated requests.
	/// </summary>
	public static class RocketNetwork {
		/// <summary>
		/// The network number of an installation id; 0 is email.
		/// </summary>
		private const int INSTALLATION = 1;

		public static State AuthenticationState { get; private set; }
		public static string Id { get; private set; }
		public static string SessionToken { get; private set; }

		/// <summary>
		/// The installation id is made once and kept in the cache, so the server keeps giving this
		/// device the same Rocket id.
		/// </summary>
		public static void Authenticate() {
			AuthenticationState = State.Authenticating;
			if (TalvirioCore.Cache.Data.InstallationId == null) {
				TalvirioCore.Cache.UpdateInstallationId(Guid.NewGuid().ToString());
			}
			RocketIdentifyRequest request = new RocketIdentifyRequest {
				Ids = new[] { new RocketIdentifyRequest.NetworkData {
					AuthNetwork = INSTALLATION,
					AuthData = new NetworkAuthData { NetworkId = TalvirioCore.Cache.Data.InstallationId }
				} }
			};
			TalvirioCore.Api.RocketIdentify(request, new TalvirioHandler(OnSuccess, OnError, OnTimeout));
		}

		private static void OnSuccess(ITalvirioResponse obj) {
			RocketNetworkResponse response = (RocketNetworkResponse) obj;
			Id = response.Id;
			SessionToken = response.SessionToken;
			TalvirioCore.Cache.UpdateRocketId(Id);
			AuthenticationState = State.Authenticated;
			TalvirioCore.Log("Authenticated as " + Id);
		}

		private static void OnError(ErrorResponse obj) {
			AuthenticationState = State.Unauthenticated;
			Debug.LogError(obj.Code + " " + obj.Error);
		}

		private static void OnTimeout(ErrorResponse obj) {
			TalvirioCore.Log("Authentication timed out, retrying...");
			Authenticate();
		}

		public enum State {
			Unauthenticated,
			Authenticating,
			Authenticated
		}
	}
}
