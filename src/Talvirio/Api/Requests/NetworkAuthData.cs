/*
 * Network id, access token and optional expiry used for authenticating.
 */
using System;

namespace Talvirio.Api.Requests {
	public struct NetworkAuthData {
		public string NetworkId { get; set; }
		public string AccessToken { get; set; }
		public DateTime? ExpirationDate { get; set; }
	}
}
