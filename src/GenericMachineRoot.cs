using System.Linq;
using DigitalRuby.FastLineRenderer;
using Engine;
using UnityEngine;

/// <summary>
/// A machine built on start from Resources/Machines/&lt;MachineName&gt;.json: a GenericMachine view with one
/// SimpleReelView per reel and one GenericSymbol per visible row (blank placeholder art), its payline text,
/// free spin count, paylines and payline renderer, and the "SpinButton" child whose tap spins. Each secondary
/// GenericMachine gets the same view. Each GenericFeatureSetupScript on this object is run for the root and
/// for each machine. The host registers the placeholder prefab "SymbolWinAnimation" (a GenericSymbolVFX).
/// The machine registers its config with the admin overlay and, in a scene with a UILogic, its slot UI.
/// </summary>
public class GenericMachineRoot : SimpleMachineRoot
{
    public static GameObject AddChild(GameObject parent, string name)
    {
        var child = new GameObject(name);
        Radical.SetParent(child, parent);
        return child;
    }

    public SimpleTransition FindTransition(string transitionName, bool includeInactive)
    {
        return GetComponentsInChildren<SimpleTransition>(includeInactive).FirstOrDefault(t => t.name == transitionName);
    }

    private void Start()
    {
        SlotConfig config = SlotConfig.Load(MachineName);
        Logic = new SlotLogic(config);
        LastSpinResult.PreviousMachine = Logic.CurrentMachine;
        MainMachineView = AddChild(gameObject, "MainMachine").AddComponent<GenericMachine>();
        AddChild(gameObject, "SpinButton").AddComponent<tk2dUIItem>().OnClick += Spin;
        UILogic ui = FindObjectOfType<UILogic>();
        if (ui != null)
        {
            ui.CurrentSlotMachineUI = AddChild(gameObject, "SlotUI").AddComponent<SlotMachineUI>();
            ui.CurrentSlotMachineUI.SlotConfig = config;
            ShowCredits();
        }
        AdminController.Instance.MachineConfig = config;

        GenericFeatureSetupScript[] setupScripts = GetComponents<GenericFeatureSetupScript>();
        foreach (GenericFeatureSetupScript script in setupScripts)
        {
            script.SetupFeatureOnMachineRoot(this);
        }
        foreach (SimpleMachineFeature feature in SecondaryMachines.Select(m => m.View).Prepend(MainMachineView))
        {
            feature.Root = this;
            var machine = feature as GenericMachine;
            if (machine != null)
            {
                Build(machine, config);
                foreach (GenericFeatureSetupScript script in setupScripts)
                {
                    script.SetupFeatureOnMachine(this, machine);
                }
            }
        }
    }

    private static void Build(GenericMachine machine, SlotConfig config)
    {
        machine.SymbolWinAnimation = Resources.Load<GameObject>("SymbolWinAnimation");
        machine.PaylineText = AddChild(machine.gameObject, "PaylineText").AddComponent<tk2dTextMesh>();
        machine.FreespinCountText = AddChild(machine.gameObject, "FreespinCount").AddComponent<tk2dTextMesh>();
        machine.PaylineRendererInstance = machine.gameObject.AddComponent<FastLineRenderer>();
        machine.Paylines = AddChild(machine.gameObject, "Paylines").AddComponent<SimplePaylines>();
        foreach (Payline payline in config.Paylines)
        {
            machine.Paylines.Lines.Add(AddChild(machine.Paylines.gameObject, "Payline" + (payline.Index + 1)));
        }
        machine.Paylines.HideAllLines();
        for (int i = 0; i < config.ReelCount; i++)
        {
            var reel = AddChild(machine.gameObject, "Reel" + (i + 1)).AddComponent<SimpleReelView>();
            reel.transform.localPosition = new Vector3(i * reel.GetSymbolWidth(), 0);
            reel.Init(config.Layout[i], config.VisibleSymbolsPerReel, i, config, machine.SymbolSortOrderOverride);
            machine.Reels.Add(reel);
        }
    }
}
