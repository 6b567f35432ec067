using UnityEngine;

namespace Talvirio {
	/// <summary>
	/// Runs coroutines for plain classes, from a component on its own object made on first use.
	/// </summary>
	public class UnityRunner : MonoBehaviour {
		private static UnityRunner s_instance;

		public static UnityRunner Instance {
			get {
				if (s_instance == null) {
					s_instance = new GameObject("UnityRunner").AddComponent<UnityRunner>();
				}
				return s_instance;
			}
		}
	}
}
