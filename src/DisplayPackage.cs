/*
 * Pairs a package name and priority with its own copy of the given conditions; the package is
 * valid only when Condition.AreConditionsValid accepts that list.
 */
using System.Collections.Generic;

public class DisplayPackage {

	public DisplayPackage(string name, int priority, IEnumerable<Condition> conditions) {
		PackageName = name;
		Priority = priority;
		Conditions = new List<Condition>(conditions);
	}

	public string PackageName { get; private set; }
	public int Priority { get; private set; }
	public List<Condition> Conditions { get; private set; }

	public bool IsValid() {
		return Condition.AreConditionsValid(Conditions);
	}
}
