// Stand-in for the HOTween plug-in (not HOTween): To moves the named properties of its target frame
// by frame over the duration, or at the given speed per second with SpeedBased, on game time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> properties = new List<KeyValuePair<string, object>>();
		internal bool speedBased;

		public TweenParms Prop(string propertyName, object endValue)
		{
			properties.Add(new KeyValuePair<string, object>(propertyName, endValue));
			return this;
		}

		public TweenParms SpeedBased()
		{
			speedBased = true;
			return this;
		}
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal readonly List<Action<float>> steps = new List<Action<float>>();
	}

	public static class HOTween
	{
		static Runner s_runner;

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var tween = new Tweener { target = target, duration = duration };
			foreach (KeyValuePair<string, object> property in parms.properties)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				PropertyInfo info = target.GetType().GetProperty(property.Key, flags);
				// Only values that convert to float are tweened here, and only linearly; HOTween
				// itself also tweens vectors and colours, with easing.
				float start = Convert.ToSingle(info.GetValue(target)), end = Convert.ToSingle(property.Value);
				if (parms.speedBased)
				{
					tween.duration = Math.Abs(end - start) / duration;
				}
				tween.steps.Add(t => info.SetValue(target, start + (end - start) * t));
			}
			if (s_runner == null)
			{
				s_runner = new GameObject("HOTween").AddComponent<Runner>();
			}
			s_runner.tweens.Add(tween);
			return tween;
		}

		class Runner : MonoBehaviour
		{
			internal readonly List<Tweener> tweens = new List<Tweener>();

			void Update()
			{
				foreach (Tweener tween in tweens.ToArray())
				{
					tween.elapsed += Time.deltaTime;
					float t = tween.duration > 0 ? Math.Min(1f, tween.elapsed / tween.duration) : 1f;
					if (!(tween.target is UnityEngine.Object) || (UnityEngine.Object)tween.target)
					{
						tween.steps.ForEach(step => step(t));
					}
					if (t >= 1f)
					{
						tweens.Remove(tween);
					}
				}
			}
		}
	}
}
