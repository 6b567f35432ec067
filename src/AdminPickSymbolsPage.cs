using Engine;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only acts when a single-line slot machine is showing; otherwise draws an empty row.
/// </summary>
public class AdminPickSymbolsPage : AdminPage
{
    private const string PICK_SYMBOLS_TITLE = "Pick Symbols";

    public AdminPickSymbolsPage(AdminController controller) : base(controller)
    {
    }

    protected override string GetTitle()
    {
        return PICK_SYMBOLS_TITLE;
    }

    protected override void Draw()
    {
        if (Controller.UI.CurrentSlotMachineUI == null)
        {
            return;
        }

        GUILayout.BeginHorizontal();
        if (Controller.UI.CurrentSlotMachineUI.SlotConfig is SingleLineSlotConfig)
        {
            // Build up display config options
            var buckets = new List<string>();

            // get an instance of the machine for calculating stuff
            ISlotMachine machine = null;
            // Looks under both logic roots, so it works with either kind of machine scene.
            GameLogic oldLogicRoot = (GameLogic)UnityEngine.Object.FindObjectOfType(typeof(GameLogic));
            if (oldLogicRoot != null)
            {
                machine = oldLogicRoot.CurrentSlotMachine as SingleLineSlotMachine;
            }
            else
            {
                var newLogicRoot = UnityEngine.Object.FindObjectOfType<SimpleMachineRoot>();
                if (newLogicRoot != null)
                {
                    machine = newLogicRoot.Logic.CurrentMachine as SingleLineSlotMachine;
                }
            }

            if (machine != null)
            {
                foreach (var bucket in (machine as SingleLineSlotMachine).Buckets)
                {
                    // A bucket without a payout counts as a losing outcome.
                    if (bucket.Payout != null)
                    {
                        buckets.Add(bucket.Payout.Payout.ToString());
                    }
                    else
                    {
                        buckets.Add("Loss");
                    }
                }
            }
        }
        GUILayout.EndHorizontal();
    }
}
