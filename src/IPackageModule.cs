using System.Collections.Generic;
using Engine;

/// <summary>
/// One part of what a purchase package grants.
/// </summary>
public interface IPackageModule {
	double GetGrantValue(string resourceName);
	void Grant();
	Dictionary<string, object> SendStats();
	List<Resource> CalculateResourceGrants();
}
