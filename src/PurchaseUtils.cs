using UnityEngine;

public static class PurchaseUtils {
	/// <summary>
	/// Every currency is granted in whole units.
	/// </summary>
	public static float RoundCurrencyGrant(string currencyName, float quantity) {
		return Mathf.Round(quantity);
	}
}
