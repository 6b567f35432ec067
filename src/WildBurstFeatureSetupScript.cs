/*
 * Attaches a wild burst view to a machine and wires it to the root's WildBurst transition.
 */
using UnityEngine;

public class WildBurstFeatureSetupScript : GenericFeatureSetupScript
{
    public override void SetupFeatureOnMachineRoot(GenericMachineRoot root)
    {
        base.SetupFeatureOnMachineRoot(root);
    }

    public override void SetupFeatureOnMachine(GenericMachineRoot root, GenericMachine machine)
    {
        base.SetupFeatureOnMachine(root, machine);

        SimpleTransition burst = root.FindTransition("WildBurst", true);
        // AddComponent adds a new component on every call, so running this setup twice leaves the
        // machine with two views.
        WildBurstFeatureView wildBurstFeature = machine.gameObject.AddComponent<WildBurstFeatureView>();
        wildBurstFeature.BurstTransition = burst;
        wildBurstFeature.SpawnInterval = 0;
    }
}
