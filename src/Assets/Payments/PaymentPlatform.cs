namespace Assets.Payments {
	/// <summary>
	/// A store that sells the packages: it is told the package ids at start and takes purchases,
	/// answering each, paid or not, to the attempt's executor.
	/// </summary>
	public abstract class PaymentPlatform {
		public bool DidInit { get; protected set; }

		/// <summary>
		/// Set from the admin Misc page, to treat receipts as bad: a paid answer then
		/// grants nothing.
		/// </summary>
		public bool forceBadReceiptDebugFlag;

		public abstract void InitPackages(string[] packageIds);

		public abstract void DoGameStartActions();

		public abstract void Purchase(PurchaseAttempt attempt);
	}
}
