using Engine;
using UnityEngine;

/// <summary>
/// The older root of a machine scene, holding the machine being played.
/// </summary>
public class GameLogic : MonoBehaviour
{
	public ISlotMachine CurrentSlotMachine;
}
