// Stand-in for the Unity engine's application services (not Unity): logs, URLs, levels, files and
// resources. What the game asks of the platform is recorded in EngineHost and printed.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public delegate void LogCallback(string condition, string stackTrace, LogType type);

	public static class Debug
	{
		public static void Log(object message) { Application.Raise(message, LogType.Log, Environment.StackTrace); }

		public static void LogWarning(object message) { Application.Raise(message, LogType.Warning, Environment.StackTrace); }

		public static void LogError(object message) { Application.Raise(message, LogType.Error, Environment.StackTrace); }

		public static void LogException(Exception exception)
		{
			Application.Raise(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace);
		}
	}

	public static class Application
	{
		public static event LogCallback logMessageReceived;

		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");

		internal static void Raise(object message, LogType type, string stackTrace)
		{
			Console.WriteLine(type + ": " + message);
			if (logMessageReceived != null)
			{
				logMessageReceived(message + "", stackTrace, type);
			}
		}

		public static void OpenURL(string url)
		{
			// The URL is only printed and recorded, not opened as Unity does.
			Console.WriteLine("OpenURL: " + url);
			EngineHost.OpenedUrls.Add(url);
		}

		public static void LoadLevel(string name)
		{
			// No scene is loaded here; the name is only recorded, unlike Unity.
			Console.WriteLine("LoadLevel: " + name);
			EngineHost.LoadedLevels.Add(name);
		}

		public static void Quit()
		{
			// Only sets a flag, where Unity quits the player.
			Console.WriteLine("Quit");
			EngineHost.QuitRequested = true;
		}
	}

	public static class Resources
	{
		/// <summary>An asset the host registered under the path, else the game data file there as a TextAsset.</summary>
		public static Object Load(string path)
		{
			Object asset = EngineHost.FindResource(path);
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (asset == null && Directory.Exists(folder))
			{
				string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
				asset = file == null ? null : new TextAsset(File.ReadAllText(file));
			}
			return asset;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Caching
	{
		/// <summary>Empties the asset cache folder under the data folder.</summary>
		public static bool CleanCache()
		{
			string folder = Path.Combine(Application.persistentDataPath, "Cache");
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
			return true;
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) { EngineHost.Gizmos.Add("line " + from + " " + to); }

		public static void DrawSphere(Vector3 center, float radius) { EngineHost.Gizmos.Add("sphere " + center); }

		public static void DrawWireSphere(Vector3 center, float radius) { EngineHost.Gizmos.Add("wire sphere " + center); }
	}
}
