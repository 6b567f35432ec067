/*
 * Keeps identity, network game data, config version, experiment values and email addresses in a
 * JSON file. The constructor loads the file, then starts a coroutine that writes it every 30
 * seconds whenever an Update method has marked it dirty. Each failed write counts toward
 * MaxFaults, and reaching it ends the background saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

namespace Talvirio.Api {
	public sealed class LocalFileCache {
		/// <summary>
		/// Number of failed writes allowed before the save loop exits; with 4, the loop stops at
		/// its first check after the fourth failure.
		/// </summary>
		private const int MaxFaults = 4;
		private bool m_dirty = false;
		private int m_faults = 0;

		public LocalFileCache() {
			ReadCache();
			UnityRunner.Instance.StartCoroutine(PersistCache());
		}

		/// <summary>
		/// Stays default, with all fields null or zero, when no file exists or the file fails to
		/// parse.
		/// </summary>
		private CacheLayout m_data;

		/// <summary>
		/// Returns a copy of the struct, so assignments made through Data would be lost; the Update
		/// methods write through m_data instead.
		/// </summary>
		public CacheLayout Data { get { return m_data; } }

		private IEnumerator PersistCache() {
			while (m_faults < MaxFaults) {
				if (m_dirty) {
					WriteCache();
				}
				yield return new UnityEngine.WaitForSeconds(30f);
			}
			TalvirioCore.Log("Fault limit exceeded. Disabling saves.");
		}

		public void UpdateRocketId(string rocketId) {
			if (Data.RocketId == rocketId) { return; }
			m_data.RocketId = rocketId;
			m_dirty = true;
		}

		public void UpdateInstallationId( string installationId ) {
			if( Data.InstallationId == installationId ) { return; }
			m_data.InstallationId = installationId;
			m_dirty = true;
		}

		public void UpdateNetworkData(NetworkGameData networkGameData) {
			// Uses the overloaded NetworkGameData ==, which compares TotalSpend, Level and VipTier
			// by value, so an equal but distinct object does not mark the cache dirty.
			if (Data.NetworkData == networkGameData) { return; }
			m_data.NetworkData = NetworkGameData.Copy(networkGameData);
			m_dirty = true;
		}

		public void UpdateConfigVersion(int configVersion) {
			if (Data.ConfigVersion == configVersion) { return; }
			m_data.ConfigVersion = configVersion;
			m_dirty = true;
		}

		public void UpdateExperiments(Dictionary<string, int> networkExperiments) {
			if (Data.NetworkExperiments != null) {
				// SequenceEqual compares pairs in enumeration order, so the same pairs in a
				// different order count as a change.
				if (networkExperiments.SequenceEqual(Data.NetworkExperiments)) {
					return;
				}
			}
			m_data.NetworkExperiments = new Dictionary<string, int>(networkExperiments);
			m_dirty = true;
		}

		public void UpdateEmailAddresses(List<string> emailAddresses) {
			if (Data.EmailAddresses != null) {
				if (emailAddresses.SequenceEqual(Data.EmailAddresses)) { return; }
			}
			m_data.EmailAddresses = new List<string>(emailAddresses);
			m_dirty = true;
		}

		private void ReadCache() {
			if (!System.IO.File.Exists(TalvirioConfig.LocalFileCachePath)) {
				return;
			}

			try {
				string json = System.IO.File.ReadAllText(TalvirioConfig.LocalFileCachePath);
				TalvirioCore.Log("Loading local cache from disk: " + json);
				m_data = JsonConvert.DeserializeObject<CacheLayout>(json, TalvirioConfig.JsonSettings);
			} catch (Exception ex) {
				TalvirioCore.Log("Error loading local cache. Exception " + ex.Message);
			}
		}

		public void WriteCache() {
			try {
				string json = JsonConvert.SerializeObject(Data, Formatting.None, TalvirioConfig.JsonSettings);
				TalvirioCore.Log("Serializing local cache: " + json);
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);
				TalvirioCore.Log("Writing " + bytes.Length + " bytes to disk.");
				System.IO.File.WriteAllBytes(TalvirioConfig.LocalFileCachePath, bytes);
				m_dirty = false;
			} catch (Exception ex) {
				// m_dirty stays set after a failure, so the next tick tries the write again.
				++m_faults;
				TalvirioCore.Log("Save to local cache failed. Exception: " + ex.Message);
			}
		}

		public struct CacheLayout
		{
			public string RocketId { get; set; }
			public string InstallationId { get; set; }
			public NetworkGameData NetworkData { get; set; }
			public int ConfigVersion { get; set; }
			public Dictionary<string, int> NetworkExperiments { get; set; }
			public List<string> EmailAddresses { get; set; }
		}
	}
}
