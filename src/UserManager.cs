using System.IO;
using Newtonsoft.Json;
using Talvirio;
using UnityEngine;

/// <summary>
/// Loads the player from Game.bytes in the data folder and saves it there.
/// </summary>
public class UserManager
{
	public const double StartingCredits = 10000;

	private static UserManager s_instance;

	public static UserManager Instance { get { return s_instance ?? (s_instance = new UserManager()); } }

	public User User { get; private set; }

	private static string FilePath { get { return Application.persistentDataPath + "/Game.bytes"; } }

	public UserManager()
	{
		Load();
	}

	/// <summary>
	/// Reads the saved player, or makes a new one with the starting credits.
	/// </summary>
	public void Load()
	{
		if (File.Exists(FilePath))
		{
			User = JsonConvert.DeserializeObject<User>(File.ReadAllText(FilePath));
		}
		else
		{
			User = new User();
			User.SetResource("Credits", StartingCredits);
		}
	}

	/// <summary>
	/// This player's variant of the named server experiment; 0 when it is unknown.
	/// </summary>
	public int GetExperiment(string name)
	{
		return NetworkConfig.Experiments.GetVariant(name);
	}

	public void Save(bool immediate)
	{
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(User));
	}
}
