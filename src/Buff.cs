using System.Collections.Generic;

/// <summary>
/// A temporary effect on the player's spins.
/// </summary>
public abstract class Buff
{
}

public class BuffManager
{
	public List<Buff> ActiveBuffs = new List<Buff>();
}
