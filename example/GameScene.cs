using System.IO;
using System.Reflection;
using Assets.Payments;
using UnityEngine;

/// <summary>
/// The scene as the engine would load it: the screen, the data folder, blank placeholders for the
/// prefabs the game loads from Resources, the UI object, the download tracker and a machine.
/// </summary>
public static class GameScene
{
	public const string AppId = "slots";

	public static UILogic Build(string dataPath, string serverUrl, string machineName)
	{
		Screen.width = 1280;
		Screen.height = 720;
		Application.persistentDataPath = dataPath;
		Directory.CreateDirectory(dataPath);

		Placeholder<PurchaseExecutor>("DialogPrefabs/PurchaseExecutor");
		Placeholder<VIPMemberDialog>("DialogPrefabs/VIPMemberDialog");
		Placeholder<VIPBecomeMemberDialog>("DialogPrefabs/VIPBecomeMemberDialog");
		Placeholder<VIPEducationDialog>("DialogPrefabs/VIPEducationDialog");
		Placeholder<TournamentResultsDialog>("DialogPrefabs/TournamentResultsDialog");
		Placeholder<MainMachineEventBonusMachine>(MachineEventManager.BonusHostPath);
		Placeholder<MysteryBoxPickGame>("MachineEvents/MysteryBoxPickGame");
		Placeholder<SimpleReelView>("MysteryLine_MysteryReel");
		Placeholder<GenericSymbolVFX>("SymbolWinAnimation").AddComponent<tk2dSprite>();

		var ui = new GameObject("UI").AddComponent<UILogic>();
		ui.AppId = AppId;
		ui.ServerUrl = serverUrl;
		new GameObject("BundleTracker").AddComponent<BundleTracker>().gameObject.AddComponent<GUIText>().enabled = false;
		new GameObject(machineName).AddComponent<GenericMachineRoot>().MachineName = machineName;
		return ui;
	}

	/// <summary>
	/// A blank placeholder prefab: the component, and a child, named after the field, for each of its
	/// public GameObject and plug-in (2D Toolkit) fields.
	/// </summary>
	private static GameObject Placeholder<T>(string path) where T : Component
	{
		var prefab = new GameObject(typeof(T).Name);
		prefab.SetActive(false);
		T component = prefab.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(GameObject) || field.FieldType.Assembly == typeof(tk2dUIItem).Assembly && field.FieldType.IsSubclassOf(typeof(MonoBehaviour)))
			{
				var child = new GameObject(field.Name);
				child.transform.parent = prefab.transform;
				field.SetValue(component, field.FieldType == typeof(GameObject) ? (object)child : child.AddComponent(field.FieldType));
			}
		}
		EngineHost.RegisterResource(path, prefab);
		prefab.SetActive(true);
		return prefab;
	}
}
