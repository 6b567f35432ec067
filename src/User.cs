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
}

public class UserStats
{
	public int SpinCount;
}
