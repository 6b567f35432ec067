using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's audio. There is no audio engine here: it keeps the names of the clips playing and logs them.
/// </summary>
public class SlotsAudioManager
{
	private static SlotsAudioManager s_instance;

	public static SlotsAudioManager Instance { get { return s_instance ?? (s_instance = new SlotsAudioManager()); } }

	public readonly List<string> Playing = new List<string>();

	public void PlaySound(string name)
	{
		Play(name, 1f, 0f, 1f);
	}

	public void Play(string clip, float volume, float delay, float pitch)
	{
		Playing.Add(clip);
		Debug.Log("Audio: " + clip);
	}

	public void Stop()
	{
		Playing.Clear();
	}
}
