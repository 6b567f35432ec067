using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The piggy banks of Configs/PiggyBankManager.json; the first is the current one.
/// </summary>
public class PiggyBankManager
{
	private static PiggyBankManager s_instance;

	public static PiggyBankManager Instance { get { return s_instance ?? (s_instance = PlatformConstants.GetConfig<PiggyBankManager>()); } }

	public List<PiggyBank> PiggyBanks;

	/// <summary>
	/// Null when no piggy bank is set up.
	/// </summary>
	public PiggyBank GetCurrentPiggyBank()
	{
		return PiggyBanks.FirstOrDefault();
	}
}

public class PiggyBank
{
	public string Name;
}
