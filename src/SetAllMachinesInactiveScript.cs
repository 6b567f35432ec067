/*
 * After WaitSeconds, hides the root's main machine view and each secondary machine view by
 * deactivating their GameObjects.
 */
using UnityEngine;
using System.Collections;

public class SetAllMachinesInactiveScript : MonoBehaviour {
	public SimpleMachineRoot Root;
	public float WaitSeconds = 0;

	private SimpleTransition TransitionToUse;

	IEnumerator Start() {
		yield return new WaitForSeconds(WaitSeconds);

		Root.MainMachineView.gameObject.SetActive(false);


		foreach (SimpleMachineRoot.SecondaryMachine machine in Root.SecondaryMachines) {
			machine.View.gameObject.SetActive(false);
		}
	}
}
