using UnityEngine;

/// <summary>
/// A machine's wild burst feature: the transition its bursts play, and the seconds between bursts.
/// </summary>
public class WildBurstFeatureView : MonoBehaviour
{
    public SimpleTransition BurstTransition;
    public float SpawnInterval;
}
