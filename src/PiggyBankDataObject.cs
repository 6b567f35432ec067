/// <summary>
/// Module data type for the piggy bank; it carries no fields.
/// </summary>
public class PiggyBankDataObject : IModuleDataObject {
	public const string Type = "PiggyBank";

	public PiggyBankDataObject() {
	}
}
