using System;
using System.Linq;

/// <summary>
/// The user's timed incentives (kept in User.Incentives), each due at a time.
/// </summary>
public class IncentiveManager
{
	private static IncentiveManager s_instance;

	public static IncentiveManager Instance { get { return s_instance ?? (s_instance = new IncentiveManager()); } }

	/// <summary>
	/// Makes every incentive due that much sooner.
	/// </summary>
	public void AdminShift(TimeSpan span)
	{
		foreach (Incentive incentive in UserManager.Instance.User.Incentives)
		{
			incentive.Due -= span;
		}
	}

	/// <summary>
	/// Drops every incentive and leaves one due at noon today (UTC).
	/// </summary>
	public void FlushAndCreateNoonIncentive()
	{
		UserManager.Instance.User.Incentives.Clear();
		UserManager.Instance.User.Incentives.Add(new Incentive { Name = "Noon", Due = DateTime.UtcNow.Date.AddHours(12) });
	}

	/// <summary>
	/// One line per incentive: its name and when it is due.
	/// </summary>
	public string BuildStateText()
	{
		return string.Join("\n", UserManager.Instance.User.Incentives.Select(i => i.Name + ": due " + i.Due.ToString("yyyy-MM-dd HH:mm") + " UTC"));
	}
}

public class Incentive
{
	public string Name;
	public DateTime Due;
}
