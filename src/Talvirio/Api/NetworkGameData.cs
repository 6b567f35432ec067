using UnityEngine;

namespace Talvirio.Api
{
	/// <summary>
	/// Player spending, VIP tier and level, compared by value rather than by reference.
	/// </summary>
	public class NetworkGameData : INetworkGameData {
		public NetworkGameData() {}

		public float TotalSpend { get; set; }
		public int VipTier { get; set; }
		public int Level { get; set; }

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The type check keeps a subclass instance from counting as equal to a base instance.
			return obj.GetType() == GetType() && Equals((NetworkGameData) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// The fields are mixed with the prime 397 inside unchecked, so overflow wraps
				// instead of throwing.
				var hashCode = TotalSpend.GetHashCode();
				hashCode = (hashCode*397) ^ VipTier;
				hashCode = (hashCode*397) ^ Level;
				return hashCode;
			}
		}

		protected bool Equals(NetworkGameData obj)
		{
			return TotalSpend.Equals(obj.TotalSpend) && VipTier == obj.VipTier && Level == obj.Level;
		}

		/// <summary>
		/// Copies any INetworkGameData, including the RocketSaveRequest struct, into a new class
		/// instance.
		/// </summary>
		public static NetworkGameData Copy(INetworkGameData other)
		{
			return new NetworkGameData
			{
				TotalSpend = other.TotalSpend,
				VipTier = other.VipTier,
				Level = other.Level
			};
		}

		/// <summary>
		/// Equality Operator Override:
		/// Compares Total Spend, Level, and VIP Tier
		/// </summary>
		/// <param name="data1">the first player data object to compare</param>
		/// <param name="data2">the second player data object to compare</param>
		/// <returns>true if all the parameters are equal</returns>
		public static bool operator ==(NetworkGameData data1, NetworkGameData data2)
		{
			// object.Equals handles the same reference and two nulls before any field is read.
			if (Equals(data1, data2))
			{
				return true;
			}
			
			// Either side being null here means the other is not, so the comparison is false
			// without a field access.
			if (Equals(data1, null) || Equals(data2, null))
			{
				return false;
			}

			return data1.TotalSpend == data2.TotalSpend && data1.Level == data2.Level &&
			       data1.VipTier == data2.VipTier;
		}
		
		/// <summary>
		/// Inequality Operator Override
		/// </summary>
		/// <param name="data1">the first player data object to compare</param>
		/// <param name="data2">the second player data object to compare</param>
		/// <returns>true if the total spend, level or VIP tier differ</returns>
		public static bool operator !=(NetworkGameData data1, NetworkGameData data2)
		{
			return !(data1 == data2);
		}
	}
}
