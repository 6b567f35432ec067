namespace Assets.Payments {
	/// <summary>
	/// Payment platform that only marks itself initialised; each purchase is answered unpaid.
	/// </summary>
	public class FacebookPaymentPlatform : PaymentPlatform {
		public FacebookPaymentPlatform() {
		}

		public override void InitPackages(string[] packageIds) {
			DidInit = true;
		}

		public override void DoGameStartActions() {
		}

		public override void Purchase(PurchaseAttempt attempt) {
			attempt.Executor.Answer(false);
		}
	}
}
