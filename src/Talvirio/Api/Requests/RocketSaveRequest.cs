/*
 * Saves spend, VIP tier and level; implementing INetworkGameData lets NetworkGameData.Copy read
 * it. A 200 response yields RocketNetworkResponse.
 */
using System.Collections.Generic;
using Talvirio.Api.Responses;

namespace Talvirio.Api.Requests {
	public struct RocketSaveRequest : INetworkGameData, ITalvirioRequest {
		public static readonly Dictionary<int, System.Type> Responses = new Dictionary<int, System.Type>	{
			{ 200, typeof(RocketNetworkResponse) },
		};

		public float TotalSpend { get; set; }
		public int VipTier { get; set; }
		public int Level { get; set; }
	}
}
