/*
 * Package module that grants a fixed amount of one named currency. The constructor rounds the
 * quantity and base value once, and every other method reuses those stored numbers for grant
 * lookup, the user resource update, stats reporting and a preview list.
 */
using System.Collections.Generic;
using Engine;

public class CurrencyModule : IPackageModule {
	public const string BaseCurrencyPrefix = "Base_";

	protected float m_quantity;
	protected float m_base;
	protected string m_currencyName;

	public CurrencyModule(string currencyName, float quantity, float baseValue) {
		m_currencyName = currencyName;
		m_quantity = PurchaseUtils.RoundCurrencyGrant(currencyName, quantity);
		m_base = PurchaseUtils.RoundCurrencyGrant(currencyName, baseValue);
	}

	/// <summary>
	/// Matches the currency's own name to the quantity and "Base_" plus that name to the base
	/// value; for "Gems", "Base_Gems" yields m_base and any other name yields 0.
	/// </summary>
	public double GetGrantValue(string resourceName) {
		if( resourceName == m_currencyName ) {
			return m_quantity;
		} else if( resourceName == BaseCurrencyPrefix + m_currencyName ) {
			return m_base;
		} else {
			return 0;
		}
	}

	public void Grant() {
		var resource = new Resource() { Name = m_currencyName, Count = m_quantity };
		UserManager.Instance.User.UpdateResource(resource);
	}

	public Dictionary<string, object> SendStats() {
		// Credits go to heartbeat stats; any other currency goes to the user's generic inflow
		// tracking.
		if( m_currencyName == "Credits" ) {
			StatsManager.Instance.AppendHeartbeatStatsData("Inflow", "purchase", m_quantity);
		} else {
			UserManager.Instance.User.Stats.TrackGenericInflow("purchase", m_currencyName, m_quantity);
		}

		return new Dictionary<string, object>() { { m_currencyName.ToLower(), m_quantity } };
	}

	public List<Resource> CalculateResourceGrants() {
		return new List<Resource>() { new Resource() { Name = m_currencyName, Count = m_quantity } };
	}
}
