using System.Collections.Generic;
using Engine;
using UnityEngine;

public enum MachineEventSound
{
    BONUS_MUSIC
}

/// <summary>
/// A machine's event: its bonus game (the child game prefab at the Resources path ChildPrefabPath, whose
/// BaseMachineEventBonusMachine is started in the host), the prizes that game deals, and its sounds, played as
/// "&lt;Name&gt;_&lt;sound&gt;".
/// </summary>
[System.Serializable]
public class MachineEvent
{
    public string Name = "MysteryBoxes";
    public string ChildPrefabPath = "MachineEvents/MysteryBoxPickGame";
    public List<Resource> Prizes = new List<Resource>
    {
        new Resource { Name = "Credits", Count = 1000 },
        new Resource { Name = "Credits", Count = 2500 },
        new Resource { Name = "Credits", Count = 5000 },
    };

    public void PlaySound(MachineEventSound sound)
    {
        SlotsAudioManager.Instance.PlaySound(Name + "_" + sound);
    }

    public GameObject GetChildPrefab()
    {
        return Resources.Load<GameObject>(ChildPrefabPath);
    }

    public BaseMachineEventBonusMachine GetChildMachine(MainMachineEventBonusMachine parent, GameObject view)
    {
        var child = view.GetComponent<BaseMachineEventBonusMachine>();
        child.Init(parent);
        return child;
    }
}
