namespace Assets.Payments {
	/// <summary>
	/// A store that sells the packages: it is told the package ids at start and takes purchases.
	/// </summary>
	public abstract class PaymentPlatform {
		public bool DidInit { get; protected set; }

		/// <summary>
		/// Set from the admin Misc page, for a platform to treat its receipts as bad.
		/// </summary>
		public bool forceBadReceiptDebugFlag;

		public abstract void InitPackages(string[] packageIds);

		public abstract void DoGameStartActions();

		public abstract void Purchase(PurchaseAttempt attempt);
	}
}
