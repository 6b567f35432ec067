using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Plays a machine's sounds by name through SlotsAudioManager: a name in the lookup plays its clip, any other
/// plays as it is named; made with the machine's name, it plays "&lt;machine&gt;_&lt;name&gt;".
/// </summary>
public class SimpleSound
{
	private readonly Dictionary<string, string> m_lookup = new Dictionary<string, string>();
	private readonly string m_prefix = string.Empty;

	public SimpleSound(string machineName)
	{
		m_prefix = machineName + "_";
	}

	public SimpleSound(Dictionary<string, string> lookup)
	{
		m_lookup = lookup;
	}

	public void Play(string name)
	{
		string clip;
		SlotsAudioManager.Instance.PlaySound(m_lookup.TryGetValue(name, out clip) ? clip : m_prefix + name);
	}
}

/// <summary>
/// A machine's sound names and the clips they play.
/// </summary>
[System.Serializable]
public class SoundReferences
{
	public List<string> Names = new List<string>();
	public List<string> Clips = new List<string>();

	public Dictionary<string, string> ToLookupMap()
	{
		return Enumerable.Range(0, Names.Count).ToDictionary(i => Names[i], i => Clips[i]);
	}
}
