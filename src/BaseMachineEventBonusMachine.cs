/*
 * Base for bonus games hosted by a MainMachineEventBonusMachine: Init links the host and starts
 * bonus music; OnComplete stops audio and hands back to the host, which then reads Winnings.
 */
using UnityEngine;

public abstract class BaseMachineEventBonusMachine : BonusView
{
    public MainMachineEventBonusMachine Parent;
    public Engine.Resource Winnings;
    
    public virtual void Init(MainMachineEventBonusMachine parent)
    {
        Parent = parent;
        Parent.Event.PlaySound(MachineEventSound.BONUS_MUSIC);
    }

    /// <summary>
    /// Keeps one resource only: 5 gold plus 3 gold makes 8 gold, then 2 gems replaces it.
    /// </summary>
    protected void AddWinning(Engine.Resource winning)
    {
        // Add to existing winning
        if (Winnings != null && Winnings.Name == winning.Name)
        {
            Winnings.Count += winning.Count;
        }
        // Add new winning
        else
        {
            Winnings = winning;
        }
    }

    protected virtual void OnComplete()
    {
        SlotsAudioManager.Instance.Stop();
        Parent.OnComplete();
    }
}
