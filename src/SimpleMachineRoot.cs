using System.Collections;
using System.Collections.Generic;
using Engine;
using UnityEngine;

/// <summary>
/// A machine's root: its logic, its main view and secondary machines, and the spin. A spin the user can pay skips
/// what the main view still shows, makes the spin (which pays its bet and adds its wins), shows it on the main view,
/// and then, while the user holds a "Bonus", takes one and opens the Event's bonus game.
/// </summary>
public class SimpleMachineRoot : MonoBehaviour
{
	public string MachineName;
	public SimpleMachineView MainMachineView;
	public List<SecondaryMachine> SecondaryMachines = new List<SecondaryMachine>();
	public SoundReferences AudioReferences;
	public MachineEvent Event = new MachineEvent();
	public string ButtonStateOverride;
	public SlotLogic Logic;
	public SpinRecord LastSpinResult = new SpinRecord();

	public SlotConfig GetSlotConfig()
	{
		return Logic.CurrentMachine.Config;
	}

	// Ignored while the user can't pay the bet, the reels spin or the view shows something that can't be skipped
	public void Spin()
	{
		if (Logic.CanPayBet(UserManager.Instance.User) && MainMachineView.Skip() && !MainMachineView.Reels.Exists(r => r.IsSpinning))
		{
			StartCoroutine(SpinAndShow());
		}
	}

	private IEnumerator SpinAndShow()
	{
		User user = UserManager.Instance.User;
		MainMachineView.UpdatePaylineText(string.Empty);
		LastSpinResult.PreviousMachine = Logic.CurrentMachine;
		LastSpinResult.Spin = Logic.Spin(user);
		yield return MainMachineView.ShowSpin(LastSpinResult.Spin);
		ShowCredits();
		if (user.GetResource("Bonus").Count > 0)
		{
			user.UpdateResource(new Resource { Name = "Bonus", Count = -1 });
			MachineEventManager.Instance.ShowBonus(Event);
		}
		UserManager.Instance.Save(true);
	}

	// Shows the user's credits on the slot UI, when there is one
	public void ShowCredits()
	{
		UILogic ui = FindObjectOfType<UILogic>();
		if (ui != null && ui.CurrentSlotMachineUI != null)
		{
			ui.CurrentSlotMachineUI.UpdateCredits(UserManager.Instance.User.Credits, false, false);
		}
	}

	[System.Serializable]
	public class SecondaryMachine
	{
		public SimpleMachineFeature View;
	}

	public class SpinRecord
	{
		public Spin Spin;

		// The machine that made the spin
		public ISlotMachine PreviousMachine;
	}
}
