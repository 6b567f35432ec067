/// <summary>
/// Activates every visible symbol on each reel of the view, and cannot be skipped.
/// </summary>
public class SetAllSymbolsVisibleOperation : MachineViewOperation {
	public SetAllSymbolsVisibleOperation(SimpleMachineView view) : base(view) {
		this.Skippable = false;
	}

	protected override System.Collections.IEnumerator Process() {
		foreach (SimpleReelView reel in View.Reels) {
			reel.SetAllVisibleSymbolsActive(true);
		}

		// Completion comes in the first step, before the iterator ends without yielding a value.
		Complete();
		yield break;
	}
}
