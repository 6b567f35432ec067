using System.Collections;
using Engine;

/// <summary>
/// One step of showing a spin on a machine view, run by the view's operation queue as a coroutine.
/// </summary>
public abstract class MachineViewOperation
{
	public MachineViewOperation(SimpleMachineView view)
	{
		View = view;
	}

	public SimpleMachineView View { get; private set; }

	public SlotConfig Config { get { return View.Machine.Config; } }

	// A skip ends the operation
	public bool Skippable { get; set; }

	// A skip stops here and does not reach the operations after this one
	public bool SkipBlock { get; set; }

	// The operation completes when Process ends
	public bool AutoComplete { get; set; }

	// The queue starts the next operation without waiting for this one
	public bool RunInBackground { get; set; }

	public bool IsDone { get; private set; }

	public void Complete()
	{
		if (!IsDone)
		{
			IsDone = true;
			OnSkippedOrCompleted();
		}
	}

	protected abstract IEnumerator Process();

	// Runs once, when the operation is skipped or completes
	protected virtual void OnSkippedOrCompleted()
	{
	}

	// Runs Process until it ends or the operation is done
	public IEnumerator Run()
	{
		IEnumerator process = Process();
		while (!IsDone && process.MoveNext())
		{
			yield return process.Current;
		}
		if (AutoComplete)
		{
			Complete();
		}
	}
}
