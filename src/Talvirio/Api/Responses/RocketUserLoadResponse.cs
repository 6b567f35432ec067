/*
 * Loaded user object id and game data string, plus the session identifier.
 */
using Newtonsoft.Json;

namespace Talvirio.Api.Responses {
	public struct RocketUserLoadResponse : ITalvirioResponse {
		public UserData User { get; set; }
		public string SessionIdentifier { get; set; }

		public struct UserData
		{
			public string ObjectId { get; set; }
			public string GameData { get; set; }
		}
	}
}
