using System.Collections.Generic;
using System.Linq;

namespace Engine
{
	public interface ISlotMachine
	{
		SlotConfig Config { get; }

		string GetBetResourceName();
	}

	public class SlotMachine : ISlotMachine
	{
		public SlotMachine(SlotConfig config)
		{
			Config = config;
		}

		public SlotConfig Config { get; private set; }

		/// <summary>
		/// Spins are paid with FreeSpin while the user holds any, else with Credits.
		/// </summary>
		public string GetBetResourceName()
		{
			return UserManager.Instance.User.GetResource("FreeSpin").Count > 0 ? "FreeSpin" : "Credits";
		}
	}

	/// <summary>
	/// A single-line machine: each payout is a bucket of outcomes, and one more bucket loses.
	/// </summary>
	public class SingleLineSlotMachine : SlotMachine
	{
		public SingleLineSlotMachine(SlotConfig config) : base(config)
		{
			Buckets = config.Payouts.Select(p => new Bucket { Payout = new WinningLine { Payout = p, Payline = config.Paylines[0] } }).ToList();
			Buckets.Add(new Bucket());
		}

		public List<Bucket> Buckets { get; private set; }

		public class Bucket
		{
			/// <summary>
			/// What the bucket pays; null for the losing bucket.
			/// </summary>
			public Winning Payout;
		}
	}
}
