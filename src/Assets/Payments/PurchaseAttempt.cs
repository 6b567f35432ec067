namespace Assets.Payments {
	/// <summary>
	/// One purchase of a package, handed to the payment platform.
	/// </summary>
	public class PurchaseAttempt {
		public PurchasePackage Package;
		public string Source;
		public PurchaseExecutor Executor;
	}
}
