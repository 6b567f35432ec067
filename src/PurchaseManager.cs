using System.Collections.Generic;
using System.Linq;
using Assets.Payments;

/// <summary>
/// The store: its packages, its pages and the payment platform that sells them.
/// </summary>
public class PurchaseManager {
	public readonly PaymentPlatform PaymentPlatform = new FacebookPaymentPlatform();

	/// <summary>
	/// Called once at the game's start: hands the store's package ids to the platform.
	/// </summary>
	public void Init() {
		PaymentPlatform.InitPackages(PlatformConstants.GetConfig<StoreConfig>().Packages.Select(p => p.Id).ToArray());
		PaymentPlatform.DoGameStartActions();
	}

	public void ToggleBadReceipt() {
		PaymentPlatform.forceBadReceiptDebugFlag = !PaymentPlatform.forceBadReceiptDebugFlag;
	}

	/// <summary>
	/// The packages of page number (from 1) of the store page whose conditions hold, highest
	/// priority first.
	/// </summary>
	public List<PurchasePackage> GetPackagesForPage(string page, int number) {
		var store = PlatformConstants.GetConfig<StoreConfig>();
		return store.Pages[page][number - 1].Where(d => d.IsValid()).OrderByDescending(d => d.Priority)
			.Select(d => store.Packages.First(p => p.Id == d.PackageName)).ToList();
	}
}

/// <summary>
/// Configs/StoreConfig.json: the packages, and each store page's numbered pages of packages.
/// </summary>
public class StoreConfig {
	public List<PurchasePackage> Packages { get; set; }
	public Dictionary<string, List<List<DisplayPackage>>> Pages { get; set; }
}
