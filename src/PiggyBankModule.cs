/*
 * Package module that pays out the user's piggy bank as Credits. The credit value is read once, at
 * construction, so grant values, stats and previews all report that snapshot. Grant collects from
 * the current piggy bank and does nothing when there is none.
 */
using System.Collections.Generic;
using Engine;

public class PiggyBankModule : IPackageModule {

	protected float m_creditValue;

	public PiggyBankModule() {
		m_creditValue = (float)UserManager.Instance.User.MoneyInThePiggyBank;
	}

	public double GetGrantValue(string resourceName) {
		return (resourceName == "Credits") ? m_creditValue : 0;
	}

	public void Grant() {
		var piggyBank = PiggyBankManager.Instance.GetCurrentPiggyBank();
		if(piggyBank != null) {
			UserManager.Instance.User.CollectMoneyInThePiggyBank(piggyBank.Name);
		}
	}

	public Dictionary<string, object> SendStats() {
		StatsManager.Instance.AppendHeartbeatStatsData("Inflow", "piggybank", m_creditValue);
		return new Dictionary<string, object>() { { "credits", m_creditValue } };
	}

	public List<Resource> CalculateResourceGrants() {
		return new List<Resource>() { new Resource() { Name = "Credits", Count = m_creditValue } };
	}
}
