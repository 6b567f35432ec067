/// <summary>
/// A step of the player's progress, e.g. unlocking a machine.
/// </summary>
public class Stage
{
	public enum StageType
	{
		MachineUnlock,
		FeatureUnlock
	}

	public enum StageState
	{
		Available,
		Completed
	}

	public int ID;
	public StageType Type;
}
