using UnityEngine;

/// <summary>
/// A machine view whose winning symbols without their own win animation get SymbolWinAnimation, showing the
/// symbol's art.
/// </summary>
public class GenericMachine : SimpleMachineView
{
	public GameObject SymbolWinAnimation;
}
