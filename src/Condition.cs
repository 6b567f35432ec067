using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A store condition: the user holds at least Minimum of the named resource.
/// </summary>
public class Condition {
	public string Resource { get; set; }
	public double Minimum { get; set; }

	public static bool AreConditionsValid(IEnumerable<Condition> conditions) {
		return conditions.All(c => UserManager.Instance.User.GetResource(c.Resource).Count >= c.Minimum);
	}
}
