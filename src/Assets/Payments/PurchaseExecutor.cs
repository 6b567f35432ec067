namespace Assets.Payments {
	/// <summary>
	/// The dialog that carries out a purchase: once shown, it starts the purchase through the payment
	/// platform. OnSuccess is for a platform that completes it; OnClose runs when the dialog closes.
	/// </summary>
	public class PurchaseExecutor : DialogView {
		public System.Action OnClose;
		public System.Action OnSuccess;

		private PurchaseAttempt m_attempt;

		public void Init(PurchasePackage package, string source, string extra, bool showResult) {
			m_attempt = new PurchaseAttempt { Package = package, Source = source };
			OnDialogClosed += () => { if( OnClose != null ) { OnClose(); } };
		}

		void Start() {
			PlatformConstants.PurchaseManager.PaymentPlatform.Purchase(m_attempt);
		}
	}
}
