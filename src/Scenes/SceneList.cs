// The start: the scenes that a build holds, each built in code by the method of its name.
using UnityEngine.StandIn;

public static class SceneList
{
	/// <summary>
	/// Set by the first Register call, so later calls return at once and no scene or prefab name is
	/// registered twice.
	/// </summary>
	static bool registered;

	public static void Register()
	{
		if (registered)
			return;
		registered = true;
		Engine.RegisterScene("DownloadObb", FrontScenes.DownloadObb);
		Engine.RegisterScene("SpecialSplash", FrontScenes.SpecialSplash);
		Engine.RegisterScene("SpecialMenu", FrontScenes.SpecialMenu);
		Engine.RegisterScene("SpecialTealPurchase", FrontScenes.SpecialTealPurchase);
		Engine.RegisterScene("Splash", FrontScenes.Splash);
		Engine.RegisterScene("loadScene", GalleryScenes.LoadScene);
		Engine.RegisterScene("Level28", GalleryScenes.Level28);
		GalleryScenes.RegisterPrefabs();
		Engine.RegisterScene("loadSceneMinigolf", GolfScenes.LoadSceneMinigolf);
		Engine.RegisterScene("GolfMinigame", GolfScenes.GolfMinigame);
		// Registers GolfBall, BallMarker and BallMarkerError, which GolfMinigame looks up by name
		// through Engine.Prefab.
		GolfScenes.RegisterPrefabs();
		Engine.RegisterScene("MainMenu", MenuScenes.MainMenu);
		Engine.RegisterScene("SelectLevel", MenuScenes.SelectLevel);
		// A scene name need not match its builder: the name "loading" builds MenuScenes.Loading.
		Engine.RegisterScene("loading", MenuScenes.Loading);
		Engine.RegisterScene("EndLevel", MenuScenes.EndLevel);
		Engine.RegisterScene("options_menu", MenuScenes.OptionsMenu);
		// Registers the LevelCard prefab, which SelectLevel hands to its controller as gridPrefab.
		MenuScenes.RegisterPrefabs();
		Engine.RegisterScene("test3", CombatScenes.Test3);
		Engine.RegisterScene("test4", CombatScenes.Test4);
		Engine.RegisterScene("replicators", ReplicatorScenes.Replicators);
		// Registers Replicator, damageReplicator, ReplicatorExplosion and Impact, which
		// Replicators looks up by name.
		ReplicatorScenes.RegisterPrefabs();
	}
}
