using System.Collections.Generic;
using Talvirio;
using UnityEngine;

/// <summary>
/// The game's start, on the scene's UI object: it loads the user, starts the purchase manager and the
/// server client, and drives the admin overlay from OnGUI. It holds the dialogs and the slot UI of the
/// machine being played.
/// </summary>
public class UILogic : MonoBehaviour
{
	/// <summary>
	/// The server client's settings: this app's id and the game server's address.
	/// </summary>
	public string AppId;
	public string ServerUrl;

	public DialogManager DialogManager = new DialogManager();
	public SlotMachineUI CurrentSlotMachineUI;

	void Start()
	{
		UserManager.Instance.Load();
		PlatformConstants.PurchaseManager.Init();
		TalvirioCore.Init(new TalvirioConfig { AppId = AppId, ServerUrl = ServerUrl });
		AdminController.Instance.Init(this);
	}

	void OnGUI()
	{
		AdminController.Instance.Update();
	}

	/// <summary>
	/// Shows the VIP member dialog at once, over the dialog that asked for it.
	/// </summary>
	public VIPMemberDialog ShowVIPMemberDialog(bool upgrade, Vector3 position, string source)
	{
		VIPMemberDialog dialog = DialogManager.CreateDialog<VIPMemberDialog>("VIPMemberDialog", "DialogPrefabs/");
		dialog.transform.position = position;
		dialog.Init(upgrade);
		dialog.gameObject.SetActive(true);
		StatsManager.Instance.LogEvent("vipMemberDialogView", new Dictionary<string, object> { { "source", source } });
		return dialog;
	}
}
