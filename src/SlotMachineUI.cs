using Engine;
using UnityEngine;

/// <summary>
/// The slot UI of the machine being played: its config and the player's credits.
/// </summary>
public class SlotMachineUI : MonoBehaviour
{
	public SlotConfig SlotConfig;
	public tk2dTextMesh Credits;

	void Awake()
	{
		Credits = GenericMachineRoot.AddChild(gameObject, "Credits").AddComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// Shows the credits, e.g. "10,000"; abbreviated, "10K"; with the plus sign, "+10,000".
	/// </summary>
	public void UpdateCredits(double credits, bool abbreviate, bool plusSign)
	{
		Credits.text = Util.CreditFormat(credits, abbreviate, plusSign, Util.DecimalFormat.NoDecimals);
	}
}
