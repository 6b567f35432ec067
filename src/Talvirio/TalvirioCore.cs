using System;
using Talvirio.Api;
using UnityEngine;

namespace Talvirio {
	/// <summary>
	/// Starts the server client and holds its settings, API client and local cache.
	/// </summary>
	public static class TalvirioCore {
		public static TalvirioConfig Config { get; private set; }
		public static TalvirioApi Api { get; private set; }
		public static LocalFileCache Cache { get; private set; }

		/// <summary>
		/// Cached variants come first, so experiments have values before the server answers.
		/// </summary>
		public static void Init(TalvirioConfig config) {
			Config = config;
			Api = new TalvirioApi(config.ServerUrl);
			Cache = new LocalFileCache();
			NetworkConfig.InitFromCache();
			RocketNetwork.Authenticate();
			NetworkConfig.LoadConfig();
		}

		public static void Log(string message) {
			Debug.Log("[Talvirio] " + message);
		}

		/// <summary>
		/// Seconds to wait before the given retry: 1, 2, 4 and so on, at most max.
		/// </summary>
		public static float CalculateExponentialBackoff(int retry, int max) {
			return (float)Math.Min(Math.Pow(2, retry - 1), max);
		}
	}
}
