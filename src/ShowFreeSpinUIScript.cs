/*
 * After an optional delay, finds the scene's SimpleMachineRoot and reads the bet resource of the
 * last spin's previous machine. If that resource is not Credits, each secondary SimpleMachineView
 * is switched to the free-spin button state and shown how many of that resource remain.
 */
using System.Collections;
using UnityEngine;

public class ShowFreeSpinUIScript : MonoBehaviour {
	public bool Visible;
	public float DelaySeconds = 0;

	IEnumerator Start() {
		if (DelaySeconds > 0) {
			yield return new WaitForSeconds(DelaySeconds);
		}

		SimpleMachineRoot root = FindObjectOfType<SimpleMachineRoot>();
		if (root == null) {
			yield break;
		}

		// Just in case the first machine to spin is not really the original machine played
		string freeSpinResourceName = root.LastSpinResult.PreviousMachine.GetBetResourceName();

		foreach (SimpleMachineRoot.SecondaryMachine machineEntry in root.SecondaryMachines) {
			SimpleMachineFeature machine = machineEntry.View;

			if (machine is SimpleMachineView && UserManager.Instance.User.GetResource(freeSpinResourceName).Name != "Credits") {
				machine.Root.ButtonStateOverride = "freespin";

				// The cast to int drops any fractional part of the resource count.
				int freespinsRemaining = (int)UserManager.Instance.User.GetResource(freeSpinResourceName).Count;
				(machine as SimpleMachineView).UpdateFreespinCount(freespinsRemaining);
			}
		}
	}
}
