// Stand-in for the FastLineRenderer plug-in (a renderer, not rebuilt): it keeps the lines added,
// Apply commits them to Lines and Reset clears them. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.FastLineRenderer
{
	public enum FastLineRendererLineJoin { None, Round }

	public enum FastLineRendererLineSegmentType { None }

	public class FastLineRendererProperties
	{
		public FastLineRendererLineJoin LineJoin;
		public float Radius;
		public Color Color;
		public FastLineRendererLineSegmentType LineType;
		public float LifeTime, FadeSeconds;

		public void SetLifeTime(float lifeTime, float fadeSeconds)
		{
			LifeTime = lifeTime;
			FadeSeconds = fadeSeconds;
		}
	}

	public class FastLineRenderer : MonoBehaviour
	{
		readonly List<List<Vector3>> m_pending = new List<List<Vector3>>();

		/// <summary>The applied lines, each the points of one AddLines call.</summary>
		public readonly List<List<Vector3>> Lines = new List<List<Vector3>>();

		public void AddLines(FastLineRendererProperties properties, IEnumerable<Vector3> points, Action<FastLineRendererProperties> callback, bool startCap, bool endCap)
		{
			m_pending.Add(new List<Vector3>(points));
		}

		public void Apply(bool updateBounds)
		{
			Lines.AddRange(m_pending);
			m_pending.Clear();
		}

		public void Reset()
		{
			m_pending.Clear();
			Lines.Clear();
		}
	}
}
