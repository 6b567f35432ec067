using System.Collections.Generic;
using Engine;

/// <summary>
/// The missions of Configs/MissionManager.json, played in order; User.CompletedMissions counts
/// the ones done.
/// </summary>
public class MissionManager
{
	private static MissionManager s_instance;

	public static MissionManager Instance { get { return s_instance ?? (s_instance = PlatformConstants.GetConfig<MissionManager>()); } }

	public List<Mission> Missions;

	/// <summary>
	/// Null once every mission is done.
	/// </summary>
	public Mission ActiveMission
	{
		get { return UserManager.Instance.User.CompletedMissions < Missions.Count ? Missions[UserManager.Instance.User.CompletedMissions] : null; }
	}

	/// <summary>
	/// Grants the active mission's reward and moves on to the next mission.
	/// </summary>
	public void CompleteActiveMission()
	{
		UserManager.Instance.User.UpdateResource(ActiveMission.Reward);
		UserManager.Instance.User.CompletedMissions++;
	}
}

public class Mission
{
	public string Name;
	public Resource Reward;
}
