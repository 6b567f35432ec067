/// <summary>
/// Data holder for a fixed currency grant: the currency name, the amount and a VIP inclusion flag.
/// </summary>
public class FixedCurrencyDataObject : IModuleDataObject {
	public const string Type = "FixedCurrency";

	public FixedCurrencyDataObject() {
	}

	public string Currency { get; set; }
	public float Amount { get; set; }
	public bool IncludeVIP { get; set; }
}
