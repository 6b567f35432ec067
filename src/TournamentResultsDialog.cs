/*
 * Shows the player's zero-based tournament place as an ordinal and counts the prize up from zero
 * with a tween that drives the PrizeRewardValue setter. Closing refreshes the open slot machine's
 * credits, fires an ad hook, then closes.
 */
using UnityEngine;
using Engine;
using Holoville.HOTween;

public class TournamentResultsDialog : DialogView
{
	public tk2dTextMesh RankValue;
	public tk2dTextMesh PrizeValue;
	public tk2dUIItem CloseButton;


	private float prizeRewardValue = 0;

	void Start()
	{
		CloseButton.OnClick += OnClose;

		SlotsAudioManager.Instance.PlaySound("tournament_win");
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Init(int place, double reward)
	{
		RankValue.text = (place + 1).Ordinal();
		PrizeValue.text = "+0";
		
		// SpeedBased treats reward as units per second, so counting to it takes about one second.
		HOTween.To(this, (float)reward, new TweenParms().Prop("PrizeRewardValue", (float)reward).SpeedBased());
	}

	public float PrizeRewardValue
	{
		get{return prizeRewardValue;}
		// Each tween step rewrites and commits the prize text.
		set
		{
			prizeRewardValue = value;
			PrizeValue.text = "+" + prizeRewardValue.CreditFormat();
			PrizeValue.Commit();
		}
	}
	public void OnClose()
	{
		var uiLogic = FindObjectOfType(typeof(UILogic)) as UILogic;
		if(uiLogic != null && uiLogic.CurrentSlotMachineUI != null)
		{
			uiLogic.CurrentSlotMachineUI.UpdateCredits(UserManager.Instance.User.Credits, false, false);
		}
		AdManager.Instance.TriggerAdHook("PostTournament", false);

		Close();
	}
}
