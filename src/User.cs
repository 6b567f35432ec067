using System;
using System.Collections.Generic;
using Engine;
using Newtonsoft.Json;

/// <summary>
/// The player's saved state: resources by name, the bet and the stats.
/// </summary>
public class User
{
	public Dictionary<string, double> Resources = new Dictionary<string, double>();
	public double BetAmount = 100;
	public UserStats Stats = new UserStats();
	/// <summary>Named times, such as the ad throttles' last ads (UTC).</summary>
	public Dictionary<string, DateTime> Dates = new Dictionary<string, DateTime>();
	public double MoneyInThePiggyBank;
	public int LastSeenVIPTier;
	public int CompletedMissions;
	public List<int> CompletedStages = new List<int>();
	public List<Incentive> Incentives = new List<Incentive>();

	[JsonIgnore]
	public BundleConfig LastBundleConfig = PlatformConstants.GetConfig<BundleConfig>();

	[JsonIgnore]
	public BuffManager BuffManager = new BuffManager();

	[JsonIgnore]
	public double Credits { get { return GetResource("Credits").Count; } }

	/// <summary>
	/// A resource the player doesn't hold comes back with a count of 0.
	/// </summary>
	public Resource GetResource(string name)
	{
		double count;
		Resources.TryGetValue(name, out count);
		return new Resource { Name = name, Count = count };
	}

	public void SetResource(string name, double count)
	{
		Resources[name] = count;
	}

	/// <summary>
	/// Adds the resource's count to what the player holds of it.
	/// </summary>
	public void UpdateResource(Resource resource)
	{
		SetResource(resource.Name, GetResource(resource.Name).Count + resource.Count);
	}

	/// <summary>
	/// Adds the money in the piggy bank (the one named) to the credits and empties it.
	/// </summary>
	public void CollectMoneyInThePiggyBank(string name)
	{
		UpdateResource(new Resource { Name = "Credits", Count = MoneyInThePiggyBank });
		MoneyInThePiggyBank = 0;
	}
}

public class UserStats
{
	public int SpinCount;
	public DateTime? LastPlayed = DateTime.UtcNow;
	public DateTime? LastPlayedDay = DateTime.UtcNow.Date;
	public DateTime? LastPossibleSessionEnd;
	/// <summary>Sums keyed "source:currency", e.g. "purchase:VIPPoints".</summary>
	public Dictionary<string, double> GenericInflow = new Dictionary<string, double>();

	public void TrackGenericInflow(string source, string currencyName, double amount)
	{
		double sum;
		GenericInflow.TryGetValue(source + ":" + currencyName, out sum);
		GenericInflow[source + ":" + currencyName] = sum + amount;
	}
}
