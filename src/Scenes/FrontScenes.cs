// The front end: the OBB boot `DownloadObb`, the splash video `SpecialSplash`, the front menu `SpecialMenu`, the
// Tealc purchase screen `SpecialTealPurchase` and the logo splash `Splash`. Each is a UI root with its orthographic
// camera; buttons send their game methods through UIButtonMessage. The Plugins prefab "Plugins_Dir" is registered
// once, by GalleryScenes (GameManager instantiates it too).
using UnityEngine;
using UnityEngine.StandIn;

public static class FrontScenes
{
	static Transform UI()
	{
		Transform root = new GameObject("UI Root").transform;
		root.gameObject.AddComponent<UIRoot>();
		Camera cam = SceneKit.Add<Camera>("Camera", root);
		cam.orthographic = true;
		cam.orthographicSize = 1f;
		return root;
	}

	public static void DownloadObb()
	{
		Transform ui = UI();
		DownloadObbExample2 obb = SceneKit.Add<DownloadObbExample2>("DownloadObb", ui);
		obb.background = new Texture2D(1, 1);
		obb.background.name = "ObbBackground";
		obb.uiCamera = ui.GetComponentInChildren<Camera>();
	}

	public static void SpecialSplash()
	{
		new GameObject("SplashScreenVideo").AddComponent<SplashScreenVideo>();
	}

	// Command, Golf, Credits and Facebook always; the purchase button in TealNotPurchased, Play in TealPurchased.
	public static void SpecialMenu()
	{
		Transform ui = UI();
		GameObject go = SceneKit.Obj("SpecialMenuManager", ui);
		SpecialMenuManager menu = go.AddComponent<SpecialMenuManager>();
		menu.Plugins = Engine.Prefab("Plugins_Dir");
		SceneKit.Button("Command", ui, go, "Press_Command");
		SceneKit.Button("Golf", ui, go, "Press_Golf");
		SceneKit.Button("Credits", ui, go, "StartCredits");
		SceneKit.Button("Facebook", ui, go, "FBApply");
		menu.TealNotPurchased = SceneKit.Obj("TealNotPurchased", ui);
		SceneKit.Button("TealcPurchase", menu.TealNotPurchased.transform, go, "Press_TealcPurchase");
		menu.TealPurchased = SceneKit.Obj("TealPurchased", ui);
		SceneKit.Button("TealcPlay", menu.TealPurchased.transform, go, "Press_TealcPlay");
		// The credits text scrolls up from the screen's bottom (Credits sends OnScroll to its UIDragObject).
		menu.creditsPanel = SceneKit.Obj("CreditsPanel", ui);
		UILabel text = SceneKit.Label("CreditsText", menu.creditsPanel.transform, "Credits");
		text.gameObject.AddComponent<BoxCollider>();
		text.gameObject.AddComponent<UIDragObject>().scrollMomentum = new Vector3(0, 60, 0);
		text.gameObject.AddComponent<Credits>();
		SceneKit.Button("CreditsBack", menu.creditsPanel.transform, go, "EndCredits");
	}

	public static void SpecialTealPurchase()
	{
		Transform ui = UI();
		GameObject go = SceneKit.Obj("SpecialTealPurchaseManager", ui);
		go.AddComponent<SpecialTealPurchaseManager>().purchasePrice = SceneKit.Label("Price", ui);
		SceneKit.Button("Back", ui, go, "Press_ButtonBack");
		SceneKit.Button("Purchase", ui, go, "Press_ButtonPurchase");
		SceneKit.Button("Restore", ui, go, "Press_ButtonRestore");
		SceneKit.Button("Trailer", ui, go, "Press_ButtonTrailer");
	}

	// The logo, then the two menu objects: Menu (Start, Credits) and Social (Facebook).
	public static void Splash()
	{
		Transform ui = UI();
		GameObject go = ui.gameObject;
		SplashInteraction splash = go.AddComponent<SplashInteraction>();
		splash.SplashUIRoot = go.GetComponent<UIRoot>();
		splash.SplashIpad = SceneKit.Add<UITexture>("SplashIpad", ui);
		splash.SplashIphone = SceneKit.Add<UITexture>("SplashIphone", ui);
		splash.logo = SceneKit.Add<UITexture>("Logo", ui).gameObject;
		splash.objToActivate1 = SceneKit.Obj("Menu", ui);
		SceneKit.Button("Start", splash.objToActivate1.transform, go, "StartGame");
		SceneKit.Button("Credits", splash.objToActivate1.transform, go, "ShowCredits");
		splash.objToActivate2 = SceneKit.Obj("Social", ui);
		SceneKit.Button("Facebook", splash.objToActivate2.transform, go, "FBApply");
		GameObject panel = splash.creditsPanel = SceneKit.Obj("CreditsPanel", ui);
		CreditsInteraction credits = panel.AddComponent<CreditsInteraction>();
		credits.creditsPanel = panel;
		credits.textLabel = SceneKit.Label("CreditsText", panel.transform, "Credits").transform;
		SceneKit.Button("CreditsBack", panel.transform, panel, "CreditsBack");
	}
}
