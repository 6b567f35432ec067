/*
 * Sends a Google purchase's product id, receipt, signature and decimal price for MarqueePlayerId;
 * success is an empty 204 NoContentResponse.
 */
using System;
using System.Collections.Generic;
using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct VerifyGooglePurchaseRequest : ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type> {
			{ 204, typeof(NoContentResponse) }
		};
		public string MarqueePlayerId { get; set; }
		public string ProductId { get; set; }
		public string Receipt { get; set; }
		public string Signature { get; set; }
		public decimal Price { get; set; }
	}
}
