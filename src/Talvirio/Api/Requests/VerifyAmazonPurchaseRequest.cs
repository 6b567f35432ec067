/*
 * Sends an Amazon purchase's product, user, receipt id, purchase token and decimal price for
 * MarqueePlayerId; success is an empty 204 NoContentResponse.
 */
using System;
using System.Collections.Generic;
using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct VerifyAmazonPurchaseRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 204, typeof(NoContentResponse) }
		};
		public string MarqueePlayerId { get; set; }
		public string ProductId { get; set; }
		public string UserId { get; set; }
		public string ReceiptId { get; set; }
		public string PurchaseToken { get; set; }
		public decimal Price { get; set; }
	}
}
