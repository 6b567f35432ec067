using Engine;
using UnityEngine;

/// <summary>
/// Opens a machine event's bonus game in a copy of the host prefab at the Resources path BonusHostPath (a
/// MainMachineEventBonusMachine with its GameContainer and texts), and pays and shows what it won.
/// </summary>
public class MachineEventManager
{
    public const string BonusHostPath = "MachineEvents/MainMachineEventBonusMachine";

    private static MachineEventManager s_instance;

    public static MachineEventManager Instance { get { return s_instance ?? (s_instance = new MachineEventManager()); } }

    public void ShowBonus(MachineEvent machineEvent)
    {
        GameObject host = Object.Instantiate(Resources.Load<GameObject>(BonusHostPath));
        host.GetComponent<MainMachineEventBonusMachine>().Init(machineEvent, () => Object.Destroy(host));
    }

    /// <summary>
    /// Grants the winnings (none when null) and shows them on the machine, ending what it still showed.
    /// </summary>
    public void ShowWinDialog(MachineEvent machineEvent, Resource winnings)
    {
        if (winnings == null)
        {
            return;
        }
        UserManager.Instance.User.UpdateResource(winnings);
        UserManager.Instance.Save(true);
        string text = "You won " + Util.CreditFormat(winnings.Count, false, false, Util.DecimalFormat.NoDecimals) + " " + winnings.Name;
        Debug.Log(machineEvent.Name + ": " + text);
        SimpleMachineRoot root = Object.FindObjectOfType<SimpleMachineRoot>();
        if (root != null)
        {
            root.MainMachineView.Skip();
            root.MainMachineView.UpdatePaylineText(text);
            root.ShowCredits();
        }
    }
}
