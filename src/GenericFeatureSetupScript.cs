/*
 * Base setup hook that stores the root, and for the per-machine call also the machine, in private
 * fields.
 */
using UnityEngine;

public class GenericFeatureSetupScript : MonoBehaviour
{
    private GenericMachineRoot m_root;
    private GenericMachine m_machine;

    public virtual void SetupFeatureOnMachineRoot(GenericMachineRoot root)
    {
        m_root = root;
    }

    public virtual void SetupFeatureOnMachine(GenericMachineRoot root, GenericMachine machine)
    {
        m_root = root;
        m_machine = machine;
    }
}
