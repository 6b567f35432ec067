/*
 * Loads the cross-game network config once and turns it into the shared Experiments values.
 * LoadConfig runs only from Uninitialized, and ReloadConfig from any state but Initialized; both
 * request the config with the same handlers. A timeout resets the state and loads again at once,
 * an error resets it without retrying, and a success waits for RocketNetwork authentication before
 * building Experiments from RocketNetwork.Id and recording the file version in the cache.
 * InitFromCache can supply Experiments from cached values before this finishes.
 */
using System.Collections;
using Talvirio.Api;
using Talvirio.Api.Requests;
using Talvirio.Api.Responses;
using UnityEngine;

namespace Talvirio {
	public static class NetworkConfig {
		public static State ConfigState { get; private set; }
		public static NetworkExperiments Experiments { get; private set; }

		public static void InitFromCache() {
			if (TalvirioCore.Cache.Data.NetworkExperiments != null) {
				Experiments = new NetworkExperiments(TalvirioCore.Cache.Data.NetworkExperiments);
			}
		}

		public static void LoadConfig() {
			if (ConfigState != State.Uninitialized) { return; }
			ConfigState = State.Initializing;
			TalvirioCore.Log("Loading Config");

			TalvirioCore.Api.GetNetworkConfig(new TalvirioHandler(OnSuccess, OnError, OnTimeout));
		}

		public static void ReloadConfig() {
			// Unlike LoadConfig, this also proceeds from Initializing or Invalid, so a call made
			// while a load is pending sends a second request.
			if (ConfigState == State.Initialized) { return; }
			ConfigState = State.Initializing;
			TalvirioCore.Log("Reloading Config");

			TalvirioCore.Api.GetNetworkConfig( new TalvirioHandler( OnSuccess, OnError, OnTimeout ) );
		}

		private static void OnTimeout(ErrorResponse obj) {
			ConfigState = State.Uninitialized;
			TalvirioCore.Log("Load timed out, retrying...");
			NetworkConfig.LoadConfig();
		}

		private static void OnError(ErrorResponse obj) {
			ConfigState = State.Uninitialized;
			Debug.LogError(obj.Code + " " + obj.Error);
		}

		private static void OnSuccess(ITalvirioResponse obj) {
			if (!(obj is NetworkConfigResponse)) {
				Debug.LogError("Unrecognized response to GetCrossGameConfig: " + obj.GetType());
				ConfigState = State.Invalid;
				return;
			}
			UnityRunner.Instance.StartCoroutine(InitializeConfig((NetworkConfigResponse) obj));
		}

		private static IEnumerator InitializeConfig(NetworkConfigResponse networkConfigResponse) {
			TalvirioCore.Log("Intiializing network experiments");
			int retries = 0;
			while (RocketNetwork.AuthenticationState != RocketNetwork.State.Authenticated) {
				TalvirioCore.Log("Waiting for RocketNetwork authentication");
				yield return new WaitForSeconds(TalvirioCore.CalculateExponentialBackoff(++retries, int.MaxValue));

			}
			TalvirioCore.Log("Parsing network experiments");
			Experiments = new NetworkExperiments(RocketNetwork.Id, networkConfigResponse);
			ConfigState = State.Initialized;
			TalvirioCore.Cache.UpdateConfigVersion(networkConfigResponse.FileVersion);
		}

		public enum State {
			Uninitialized,
			Initializing,
			Initialized,
			Invalid
		}
	}
}
