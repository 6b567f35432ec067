using System.Collections.Generic;

/// <summary>
/// The stages of Configs/StageManager.json; the IDs of the completed ones are kept in
/// User.CompletedStages.
/// </summary>
public class StageManager
{
	private static StageManager s_instance;

	public static StageManager Instance { get { return s_instance ?? (s_instance = PlatformConstants.GetConfig<StageManager>()); } }

	public List<Stage> Stages;

	/// <summary>
	/// A stage that is not completed is available.
	/// </summary>
	public Stage.StageState GetCurrentState(Stage stage)
	{
		return UserManager.Instance.User.CompletedStages.Contains(stage.ID) ? Stage.StageState.Completed : Stage.StageState.Available;
	}

	public void CompleteStage(Stage stage, bool save)
	{
		UserManager.Instance.User.CompletedStages.Add(stage.ID);
		if (save)
		{
			UserManager.Instance.Save(true);
		}
	}
}
