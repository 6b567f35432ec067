using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// What the game shares across its systems: the purchase manager and the config data.
/// </summary>
public static class PlatformConstants
{
	public static readonly PurchaseManager PurchaseManager = new PurchaseManager();

	/// <summary>
	/// Reads Resources/Configs/&lt;T&gt;.json, afresh on each call.
	/// </summary>
	public static T GetConfig<T>()
	{
		return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>("Configs/" + typeof(T).Name).text);
	}
}
