/*
 * Lays lights along a three-point path and checks where the pairs go and how they change. Each
 * pair is one clone of ActivePrefab and one of InactivePrefab, placed under a "Pairs" object. A
 * pattern with one lit light of five steps along the pairs at the rate given by Speed, and its
 * sign sets the direction. If either prefab is missing, nothing is placed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LightLineTests
{
	public LightLineTests() { EngineHost.Reset(); }

	static LightLine MakeLine(bool withPrefabs, int speed, bool[] pattern)
	{
		var line = new GameObject("Line").AddComponent<LightLine>();
		// The path runs 2.5 units along x and then 2 units up y, 4.5 in all. With Spacing 1,
		// lights fall at distances 0, 1, 2, 3 and 4. That gives the five positions expected below,
		// where distance 3 is 0.5 up the second segment.
		line.Points = new[] { new Vector3(0, 0, 0), new Vector3(2.5f, 0, 0), new Vector3(2.5f, 2, 0) }.Select(p =>
		{
			var point = new GameObject("Point").transform;
			point.position = p;
			return point;
		}).ToArray();
		line.Spacing = 1;
		line.Speed = speed;
		line.Pattern = pattern;
		if (withPrefabs)
		{
			line.ActivePrefab = Prefab("LightOn");
			line.InactivePrefab = Prefab("LightOff");
		}
		return line;
	}

	static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		prefab.AddComponent<MeshRenderer>();
		EngineHost.RegisterResource(name, prefab);
		return prefab;
	}

	static List<MeshRenderer> Lights(string name)
	{
		// Clones are found by their prefab's name plus "(Clone)" among all renderers under Pairs.
		return GameObject.Find("Pairs").GetComponentsInChildren<MeshRenderer>().Where(r => r.name == name + "(Clone)").ToList();
	}

	[Fact]
	public void PlacesAPairAtEachSpacedPointAlongThePath()
	{
		MakeLine(true, 0, new bool[0]);
		EngineHost.Frames(2);

		var expected = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(2.5f, 0.5f, 0), new Vector3(2.5f, 1.5f, 0) };
		Assert.Equal(expected, Lights("LightOn").Select(r => r.transform.position));
		Assert.Equal(expected, Lights("LightOff").Select(r => r.transform.position));
	}

	[Theory]
	[InlineData(5, 1)]
	[InlineData(-5, -1)]
	public void ThePatternMovesOneLightEachStepTheWayTheSpeedSays(int speed, int direction)
	{
		// A speed magnitude of 5 gives steps about 0.2 s apart, so the 60 frames of 1/30 s (2 s in
		// all) should hold 8 to 10 steps.
		MakeLine(true, speed, new[] { true, false, false, false, false });
		EngineHost.Frames(2);
		var on = Lights("LightOn");
		var off = Lights("LightOff");

		var steps = new List<(float Time, int Lit)>();
		for (int frame = 0; frame < 60; frame++)
		{
			EngineHost.Frame();
			if (on.Count(r => r.enabled) != 1)
			{
				Assert.Empty(steps); // before the first step every light is as placed
				continue;
			}
			int lit = on.FindIndex(r => r.enabled);
			Assert.Equal(4, off.Count(r => r.enabled));
			// The lit light's inactive twin is hidden while the other four are shown.
			Assert.False(off[lit].enabled);
			if (steps.Count == 0 || steps.Last().Lit != lit)
			{
				steps.Add((Time.time, lit));
			}
		}

		Assert.InRange(steps.Count, 8, 10);
		for (int i = 1; i < steps.Count; i++)
		{
			// Steps wrap around modulo 5. For example, with direction -1 the light moves from
			// index 0 to (0 - 1 + 5) % 5 = 4.
			Assert.Equal((steps[i - 1].Lit + direction + 5) % 5, steps[i].Lit);
			Assert.InRange(steps[i].Time - steps[i - 1].Time, 0.19f, 0.24f);
		}
	}

	[Fact]
	public void WithAPrefabMissingNothingIsPlacedOrAnimated()
	{
		var line = MakeLine(false, 5, new[] { true, false });
		// Only ActivePrefab is set, so InactivePrefab is still missing and no Pairs object may
		// appear even after 20 frames.
		line.ActivePrefab = Prefab("LightOn");
		EngineHost.Frames(20);

		Assert.Null(GameObject.Find("Pairs"));
	}
}
