using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A package of the store, read from the store data; its modules are built as it is read, so a
/// piggy bank module holds the jar of that moment.
/// </summary>
public class PurchasePackage {
	public string Id { get; set; }
	/// <summary>In cents.</summary>
	public int Price { get; set; }
	public List<JObject> ModuleData { get; set; }

	[JsonIgnore]
	public List<IPackageModule> Modules { get; private set; }

	[OnDeserialized]
	private void BuildModules(StreamingContext context) {
		Modules = ModuleData.Select(BuildModule).ToList();
	}

	/// <summary>
	/// The module for the data object's Type; a FixedCurrency module with IncludeVIP adds the
	/// user's VIP credit bonus to its quantity and keeps the plain amount as its base.
	/// </summary>
	private static IPackageModule BuildModule(JObject data) {
		switch( (string)data["Type"] ) {
			case FixedCurrencyDataObject.Type:
				var currency = data.ToObject<FixedCurrencyDataObject>();
				var user = UserManager.Instance.User;
				float bonus = currency.IncludeVIP ? PlatformConstants.GetConfig<VIPConfig>().Tiers[VIPUserEx.CalculateVIPTier(user)].CreditBonusPercent : 0;
				return new CurrencyModule(currency.Currency, currency.Amount * (1 + bonus), currency.Amount);
			case PiggyBankDataObject.Type:
				return new PiggyBankModule();
			default:
				throw new JsonException("Unknown package module type: " + data["Type"]);
		}
	}

	public double GetGrantValue(string resourceName) {
		return Modules.Sum(m => m.GetGrantValue(resourceName));
	}
}
