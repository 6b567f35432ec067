using UnityEngine;

/// <summary>
/// Plays the clip set for each named event.
/// </summary>
public class PlayAudioOnEvent : MonoBehaviour
{
	public string[] EventNames = new string[0];
	public string[] Clips = new string[0];

	public void OnEvent(string eventName)
	{
		int index = Radical.IndexOf(EventNames, eventName);
		if (index >= 0)
		{
			SlotsAudioManager.Instance.PlaySound(Clips[index]);
		}
	}
}
