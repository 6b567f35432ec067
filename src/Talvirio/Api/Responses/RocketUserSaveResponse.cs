/*
 * Save result text and its update time.
 */
using Newtonsoft.Json;
using System;

namespace Talvirio.Api.Responses {
	public struct RocketUserSaveResponse : ITalvirioResponse {
		public DateTime UpdatedAt { get; set; }
		public string Result { get; set; }
	}
}
