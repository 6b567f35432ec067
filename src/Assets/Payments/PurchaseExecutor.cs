namespace Assets.Payments {
	/// <summary>
	/// The dialog that carries out a purchase: once shown, it starts the purchase through the payment
	/// platform, which answers to Answer. A paid answer grants the package and raises OnSuccess, unless
	/// receipts are forced bad; either answer closes the dialog, and OnClose runs when it closes.
	/// </summary>
	public class PurchaseExecutor : DialogView {
		public System.Action OnClose;
		public System.Action OnSuccess;

		private PurchaseAttempt m_attempt;

		public void Init(PurchasePackage package, string source, string extra, bool showResult) {
			m_attempt = new PurchaseAttempt { Package = package, Source = source, Executor = this };
			OnDialogClosed += () => { if( OnClose != null ) { OnClose(); } };
		}

		void Start() {
			PlatformConstants.PurchaseManager.PaymentPlatform.Purchase(m_attempt);
		}

		public void Answer(bool paid) {
			if( paid && !PlatformConstants.PurchaseManager.PaymentPlatform.forceBadReceiptDebugFlag ) {
				foreach( IPackageModule module in m_attempt.Package.Modules ) {
					module.Grant();
					module.SendStats();
				}
				if( OnSuccess != null ) { OnSuccess(); }
			}
			Close();
		}
	}
}
