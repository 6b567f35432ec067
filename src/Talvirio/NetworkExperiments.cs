/*
 * Holds one integer variant per experiment name for this player. The network constructor merges
 * the shared and platform experiment lists by name, computes each variant from the rocket id and
 * saves the result to the local cache; the dictionary constructor restores those saved values.
 * GetVariant returns 0 for unknown names and for a default struct whose dictionary is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Talvirio.Api;
using Talvirio.Api.Requests;
using Talvirio.Api.Responses;
using Newtonsoft.Json;
using UnityEngine;

namespace Talvirio {
	public struct NetworkExperiments {
		private readonly Dictionary<string, int> m_values;
		public NetworkExperiments(string rocketId, NetworkConfigResponse response) {
			Dictionary<string, NetworkConfigResponse.NetworkExperiment> platformOverride =
				new Dictionary<string, NetworkConfigResponse.NetworkExperiment>();
			if (response.Experiments != null) {
				foreach (NetworkConfigResponse.NetworkExperiment networkExperiment in response.Experiments) {
					platformOverride[networkExperiment.Name] = networkExperiment;
				}
			}
			// Runs after the shared list, so a platform entry with the same Name replaces the
			// shared one.
			if (response.PlatformExperiments != null) {
				foreach (NetworkConfigResponse.NetworkExperiment networkExperiment in response.PlatformExperiments) {
					platformOverride[networkExperiment.Name] = networkExperiment;
				}
			}

			this.m_values = new Dictionary<string, int>();
			foreach (KeyValuePair<string, NetworkConfigResponse.NetworkExperiment> pair in platformOverride) {
				m_values[pair.Key] = CalculateVariant(rocketId, pair.Value);
				TalvirioCore.Log("Experiment: " + pair.Key + " value: " + m_values[pair.Key]);
			}

			TalvirioCore.Cache.UpdateExperiments(this.m_values);
		}

		public NetworkExperiments(Dictionary<string, int> networkExperiments) {
			this.m_values = new Dictionary<string, int>(networkExperiments);
		}
		
		public int GetVariant(string experiment) {
			if (m_values != null && m_values.ContainsKey(experiment)) {
				return m_values[experiment];
			}
			return 0;
		}

		public List<string> ExperimentNames { get { return m_values != null ? m_values.Keys.ToList() : new List<string>(); } }

		private static int CalculateVariant(string rocketId, NetworkConfigResponse.NetworkExperiment experiment) {
			// A non-empty whitelist admits only the listed AppId values, and the blacklist is then
			// ignored; otherwise an AppId on the blacklist gets 0.
			if (experiment.WhiteList != null && experiment.WhiteList.Length > 0) {
				if (Radical.IndexOf(experiment.WhiteList, TalvirioCore.Config.AppId) < 0) {
					return 0;
				}
			} else {
				if (experiment.BlackList != null && experiment.BlackList.Length > 0) {
					if (Radical.IndexOf(experiment.BlackList, TalvirioCore.Config.AppId) >= 0) {
						return 0;
					}
				}
			}

			if (experiment.Type == NetworkConfigResponse.NetworkExperiment.ExperimentType.Fixed) {
				return experiment.Value;
			}

			// Split variant: for rocketId "r1", Name "exp" and Salt "s" the text built here is
			// "r1exps", which is hashed and reduced by Util.ModBytes against Value.
			StringBuilder hashed = new StringBuilder(rocketId);
			hashed.Append(experiment.Name);
			if (!string.IsNullOrEmpty(experiment.Salt)) {
				hashed.Append(experiment.Salt);
			}

			return (int)Util.ModBytes(Util.HashString(hashed.ToString()), (uint)experiment.Value);
		}
	}
}
