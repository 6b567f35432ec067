/*
 * Keeps stats in memory on one shared instance, created the first time Instance is read. It holds
 * running sums per category and source, and a list of named events in the order they were logged,
 * each also written to the log as JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Collects the game's stats: heartbeat sums by category and source, and named events.
/// </summary>
public class StatsManager
{
	private static StatsManager s_instance;

	public static StatsManager Instance { get { return s_instance ?? (s_instance = new StatsManager()); } }

	/// <summary>Sums keyed "category:source", e.g. "Inflow:purchase".</summary>
	public readonly Dictionary<string, double> HeartbeatStats = new Dictionary<string, double>();

	public readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>>();

	public void AppendHeartbeatStatsData(string category, string source, double amount)
	{
		double sum;
		// A missing key leaves sum at 0, so the first amount starts the total.
		HeartbeatStats.TryGetValue(category + ":" + source, out sum);
		HeartbeatStats[category + ":" + source] = sum + amount;
	}

	public void LogEvent(string name, Dictionary<string, object> data)
	{
		Events.Add(new KeyValuePair<string, Dictionary<string, object>>(name, data));
		Debug.Log("Event " + name + " " + JsonConvert.SerializeObject(data));
	}
}
