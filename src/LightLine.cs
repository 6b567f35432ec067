/*
 * After waiting Delay seconds, places a lit and an unlit prefab copy at evenly spaced points along
 * the path through Points, then steps the boolean Pattern along those pairs at Speed steps per
 * second. The sign of Speed sets the direction of travel. GetSpacedPoints is shared by Start and
 * the gizmo drawing, so the red editor spheres mark where the pairs will spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightLine : MonoBehaviour
{
	public Transform[] Points;
	public GameObject InactivePrefab;
	public GameObject ActivePrefab;
	public float Delay;
	[Range(0.1f, 20f)] public float Spacing = 1f;
	public int Speed = 5;

	public bool[] Pattern;

	private List<LightPair> Instances = new List<LightPair>();

	private int CurrentIndex;
	private float LastUpdate;

	IEnumerator Start()
	{
		if (InactivePrefab == null || ActivePrefab == null)
		{
			yield break;
		}

		yield return new WaitForSeconds(Delay);

		GameObject pairs = new GameObject("Pairs");
		pairs.transform.parent = transform;
		pairs.transform.localPosition = Vector3.zero;

		foreach (Vector3 point in GetSpacedPoints())
		{
			GameObject active = Instantiate(ActivePrefab);
			active.transform.position = point;
			active.transform.parent = pairs.transform;
			active.SetActive(true);

			GameObject inactive = Instantiate(InactivePrefab);
			inactive.transform.position = point;
			inactive.transform.parent = pairs.transform;
			inactive.SetActive(true);

			// Both copies start active, and nothing is hidden until the first Update tick applies
			// Pattern.
			Instances.Add(new LightPair(inactive, active));
		}
	}

	void Update()
	{
		if (Instances.Count == 0)
		{
			return;
		}

		if (Speed == 0)
		{
			return;
		}

		if (Pattern.Length == 0)
		{
			return;
		}

		// Speed 5 gives one step every 1/5 = 0.2 s. The Speed == 0 check above keeps this from
		// dividing by zero.
		if (Time.time >= LastUpdate + 1f / Mathf.Abs(Speed))
		{
			LastUpdate = Time.time;

			if (Speed < 0)
			{
				CurrentIndex = (CurrentIndex + 1) % Instances.Count;
			}
			else
			{
				// Positive Speed walks the index down, wrapping by Instances.Count, so with 4
				// pairs it goes 0, 3, 2, 1, 0.
				CurrentIndex = CurrentIndex - 1;
				if (CurrentIndex < 0)
				{
					CurrentIndex += Instances.Count;
				}
			}

			for (int i = 0; i < Instances.Count; i++)
			{
				// With 4 pairs, Pattern {true, false} and CurrentIndex 3, pair 0 reads Pattern[1]
				// and pair 1 reads Pattern[0].
				int patternIndex = (i + CurrentIndex) % Pattern.Length;
				Instances[i].SetActive(Pattern[patternIndex]);
			}
		}
	}

	void OnDrawGizmosSelected()
	{
		for (int i = 1; i < Points.Length; i++)
		{
			if (Points[i - 1] == null || Points[i] == null)
			{
				continue;
			}

			Gizmos.color = Color.blue;
			Gizmos.DrawLine(Points[i - 1].position, Points[i].position);
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(Points[i - 1].position, 0.3f);
			Gizmos.DrawSphere(Points[i].position, 0.3f);
		}

		Gizmos.color = Color.red;
		foreach (Vector3 point in GetSpacedPoints())
		{
			Gizmos.DrawWireSphere(point, 0.4f);
		}
	}

	private Vector3[] GetSpacedPoints()
	{
		List<Vector3> result = new List<Vector3>();
		if (Spacing > 0)
		{
			float carry = 0;

			for (int i = 1; i < Points.Length; i++)
			{
				if (Points[i - 1] == null || Points[i] == null)
				{
					continue;
				}

				Vector3 offset = Points[i].position - Points[i - 1].position;
				float length = offset.magnitude;
				Vector3 to = offset.normalized;

				// carry is how far into this segment the first point falls, so the gaps stay even
				// across corners.
				length -= carry;
				int howMany = Mathf.FloorToInt(length / Spacing);

				for (int j = 0; j <= howMany; j++)
				{
					result.Add(Points[i - 1].position + (to * ((j * Spacing) + carry)));
				}

				// Spacing 1 and a 2.5 segment give points at 0, 1 and 2, leaving carry 0.5. A
				// following 3-long segment then gets points at 0.5, 1.5 and 2.5.
				carry = Spacing - (length - (Spacing * howMany));
			}
		}

		return result.ToArray();
	}

	private class LightPair
	{
		public LightPair(GameObject inactive, GameObject active)
		{
			InactiveRenderer = inactive.GetComponent<MeshRenderer>();
			ActiveRenderer = active.GetComponent<MeshRenderer>();

			InactiveGO = inactive;
			ActiveGO = active;
		}

		private GameObject InactiveGO { get; set; }
		private GameObject ActiveGO { get; set; }

		private MeshRenderer InactiveRenderer { get; set; }
		private MeshRenderer ActiveRenderer { get; set; }

		/// <summary>
		/// Toggles the MeshRenderers when the prefabs have them, keeping both objects alive, and
		/// otherwise activates or deactivates the GameObjects themselves.
		/// </summary>
		public void SetActive(bool visible)
		{
			if (InactiveRenderer != null)
			{
				InactiveRenderer.enabled = !visible;
			}
			else
			{
				InactiveGO.SetActive(!visible);
			}

			if (ActiveRenderer != null)
			{
				ActiveRenderer.enabled = visible;
			}
			else
			{
				ActiveGO.SetActive(visible);
			}
		}
	}
}
