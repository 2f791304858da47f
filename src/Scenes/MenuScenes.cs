// The combat game's menus: MainMenu, the level strip SelectLevel, the loading screen, the results screen EndLevel,
// options_menu, and the level card prefab.
//
// Each UI sits under "UI Root" (UIRoot: one local unit a pixel, 768 high, the origin at the screen's centre), seen
// by its orthographic "Camera" whose UICamera turns a tap into a click on the collider under it; buttons are also
// clicked by name. SelectLevel: cards 300x400 in cells 320 apart (UIGrid), the strip shifted so that the last card
// sits at the right edge: with DiffLevelID 0 card 0 is at tap 0.53 0.5 and the locked card 1 at tap 0.84 0.5; with
// DiffLevelID 3 cards 2, 3, 4 are at 0.22, 0.53, 0.84. The panel is a draggable strip: a card dragged sideways
// moves it, between its first card at the left edge and its last at the right.
using UnityEngine;
using UnityEngine.StandIn;
using static SceneKit;

public static class MenuScenes
{
	static readonly string[] stats = { "Health", "Shield", "Attack", "Defense" };

	// The UI root with its camera.
	static Transform Root()
	{
		GameObject root = Obj("UI Root", null);
		root.AddComponent<UIRoot>().manualHeight = 768;
		Camera cam = Add<Camera>("Camera", root.transform, 0, 0, -500);
		cam.orthographic = true;
		cam.orthographicSize = 1;
		cam.gameObject.AddComponent<UICamera>();
		return root.transform;
	}

	// A button of w x h pixels at (x, y).
	static GameObject Btn(string name, Transform parent, GameObject target, string function, float x, float y, float w = 200, float h = 60)
	{
		GameObject go = Button(name, parent, target, function);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.GetComponent<BoxCollider>().size = new Vector3(w, h, 1);
		return go;
	}

	// The four XP upgrades (health, shield, attack, defense): a level label, a cost label and Button_Plus_N each.
	static void Upgrades(Transform parent, GameObject target, UIButton[] plus, UILabel[] level, UILabel[] cost)
	{
		for (int i = 0; i < 4; i++) {
			Transform row = Obj(stats[i], parent, 0, 150 - 100 * i).transform;
			Label("Name", row, stats[i]);
			level[i] = Label("Level", row);
			cost[i] = Label("Cost", row);
			plus[i] = Btn("Button_Plus_" + i, row, target, "Button_Plus_" + i, 300, 0, 80, 80).GetComponent<UIButton>();
		}
	}

	public static void MainMenu()
	{
		Transform ui = Root();
		MainMenuManager menu = Add<MainMenuManager>("MainMenuManager", null);
		GameObject m = menu.gameObject;
		Btn("Button_Start", ui, m, "StartPress", 0, 100);
		Btn("Button_Survival", ui, m, "StartSurvivalMode", 0, 0);
		Btn("Button_Options", ui, m, "GotoOptions", 0, -100);
		Btn("Button_Credits", ui, m, "StartCredits", 0, -200);
		Btn("Button_Back", ui, m, "LoadSpecialMenu", -400, -300);
		GameObject credits = Obj("CreditsPanel", ui, 0, 0, -10);
		Label("Label", credits.transform, "Credits");
		Btn("Button_CloseCredits", credits.transform, m, "EndCredits", 0, -300);
		menu.creditsPanel = credits;
	}

	public static void SelectLevel()
	{
		Transform ui = Root();
		SelectLevelController select = Add<SelectLevelController>("SelectLevelController", null);
		select.rootCamera = ui.GetComponent<UIRoot>();
		select.clipPanel = Add<UIPanel>("Panel", ui);
		select.clipPanel.clipRange = new Vector4(0, 0, 1024, 420);
		select.clipPanel.gameObject.AddComponent<UIDraggablePanel>().scale = new Vector3(1, 0, 0);
		UIGrid grid = Add<UIGrid>("Grid", select.clipPanel.transform);
		grid.cellWidth = 320;
		select.gridArea = grid.gameObject;
		select.gridPrefab = Engine.Prefab("LevelCard");
		Btn("Button_Back", ui, select.gameObject, "ReturnMainMenu", -400, -320);
		Btn("Button_Survival", ui, select.gameObject, "StartSurvivalMode", 400, -320);
	}

	public static void Loading()
	{
		GameObject root = Obj("UI Root", null);
		root.AddComponent<UIRoot>();
		root.AddComponent<LoadLevelManager>().bgTexture = Add<UITexture>("Background", root.transform);
	}

	public static void OptionsMenu()
	{
		Transform ui = Root();
		global::OptionsMenu o = Add<global::OptionsMenu>("OptionsMenu", null);
		UIButton[] plus = new UIButton[4];
		UILabel[] level = new UILabel[4], cost = new UILabel[4];
		Upgrades(ui, o.gameObject, plus, level, cost);
		o.button_Plus_0 = plus[0]; o.button_Plus_1 = plus[1]; o.button_Plus_2 = plus[2]; o.button_Plus_3 = plus[3];
		o.label_lvl_0 = level[0]; o.label_lvl_1 = level[1]; o.label_lvl_2 = level[2]; o.label_lvl_3 = level[3];
		o.label_cost_0 = cost[0]; o.label_cost_1 = cost[1]; o.label_cost_2 = cost[2]; o.label_cost_3 = cost[3];
		o.label_experience = Label("Experience", ui);
		o.volumeSlider = Add<UISlider>("VolumeSlider", ui, 0, -250);
		o.volumeSlider.eventReceiver = o.gameObject;
		o.volumeSlider.gameObject.AddComponent<BoxCollider>().size = new Vector3(400, 40, 1);
		o.volumeLabel = Label("VolumeLabel", o.volumeSlider.transform);
		Btn("Button_Back", ui, o.gameObject, "GotoMainMenu", -400, -320);
	}

	public static void EndLevel()
	{
		Add<TouchControl2>("TouchControl2", null);
		Transform ui = Root();
		EndLevelManager end = Add<EndLevelManager>("EndLevelManager", null);
		GameObject e = end.gameObject;
		end.testShake = ui.Find("Camera").gameObject.AddComponent<TestShake>();
		end.impactScreen = ui.Find("Camera").gameObject.AddComponent<AudioSource>();
		end.impactScreen.clip = Sound("impactScreen");
		end.impactScreen.playOnAwake = false;
		end.levelFailed = Label("Banner_Failed", ui, "Level failed").gameObject;
		end.levelCleared = Label("Banner_Cleared", ui, "Level cleared!").gameObject;
		end.levelClearedReplicators = Label("Banner_Replicators", ui, "Bonus mission cleared!").gameObject;
		end.levelClearedSurvival = Label("Banner_Survival", ui, "Survival over").gameObject;

		// The medals fly in from above and shrink onto their places; their arrival calls TauriArrived_N.
		Transform tauri = Obj("TauriPanel", ui).transform;
		end.tauriPanel = tauri.gameObject;
		GameObject[] medals = new GameObject[3], xp = new GameObject[3];
		ParticleSystem[] hits = new ParticleSystem[3];
		for (int i = 0; i < 3; i++) {
			float x = 250 * (i - 1);
			medals[i] = Label("tauri_" + i, tauri, "Medal " + (i + 1)).gameObject;
			medals[i].transform.localPosition = new Vector3(x, 600, 0);
			TweenPosition move = medals[i].AddComponent<TweenPosition>();
			move.from = new Vector3(x, 600, 0);
			move.to = new Vector3(x, 100, 0);
			move.duration = 0.3f;
			move.eventReceiver = e;
			move.callWhenFinished = "TauriArrived_" + i;
			TweenScale scale = medals[i].AddComponent<TweenScale>();
			scale.from = new Vector3(3, 3, 3);
			scale.duration = 0.3f;
			medals[i].SetActiveRecursively(false);
			xp[i] = Label("extraXP_" + i, tauri, "+100 XP").gameObject;
			xp[i].transform.localPosition = new Vector3(x + 60, 0, 0);
			xp[i].AddComponent<xpDisapear>();
			xp[i].SetActiveRecursively(false);
			hits[i] = Add<ParticleSystem>("HitParticles_" + i, tauri);
			hits[i].playOnAwake = false;
			hits[i].loop = false;
			hits[i].duration = 0.5f;
			hits[i].startLifetime = 0.5f;
		}
		end.tauri_0 = medals[0]; end.tauri_1 = medals[1]; end.tauri_2 = medals[2];
		end.center_0 = medals[0].transform; end.center_1 = medals[1].transform; end.center_2 = medals[2].transform;
		end.extraXP_0 = xp[0]; end.extraXP_1 = xp[1]; end.extraXP_2 = xp[2];
		end.hitParticles_0 = hits[0]; end.hitParticles_1 = hits[1]; end.hitParticles_2 = hits[2];

		Transform buttons = Obj("ButtonsPanel", ui).transform;
		end.buttonsPanel = buttons.gameObject;
		Btn("Button_Home", buttons, e, "ButtonHome", -300, -300);
		Btn("Button_Retry", buttons, e, "ButtonRetry", -100, -300);
		end.nextLevelButton = Btn("Button_Next", buttons, e, "NextLevel", 100, -300);
		Btn("Button_Stats", buttons, e, "SetStatsScreen", 300, -300);
		buttons.gameObject.SetActiveRecursively(false);

		Transform panel = Obj("StatsPanel", ui).transform;
		end.statsPanel = panel.gameObject;
		UIButton[] plus = new UIButton[4];
		UILabel[] level = new UILabel[4], cost = new UILabel[4];
		Upgrades(panel, e, plus, level, cost);
		end.button_Plus_0 = plus[0]; end.button_Plus_1 = plus[1]; end.button_Plus_2 = plus[2]; end.button_Plus_3 = plus[3];
		end.label_lvl_0 = level[0]; end.label_lvl_1 = level[1]; end.label_lvl_2 = level[2]; end.label_lvl_3 = level[3];
		end.label_cost_0 = cost[0]; end.label_cost_1 = cost[1]; end.label_cost_2 = cost[2]; end.label_cost_3 = cost[3];
		end.label_experience = Label("Experience", panel);
	}

	public static void RegisterPrefabs()
	{
		// A level card: SelectLevelObject takes its clicks (OnClick); levelType 0 (test3) unless the strip sets it.
		Engine.RegisterPrefab("LevelCard", go => {
			go.AddComponent<BoxCollider>().size = new Vector3(300, 400, 1);
			go.AddComponent<UIButton>();
			go.AddComponent<UIDragPanelContents>();
			// A cell-wide background: the strip's bounds end at the cells' edges, where SelectLevelController puts them.
			Add<UISprite>("Background", go.transform).transform.localScale = new Vector3(320, 400, 1);
			SelectLevelObject card = go.AddComponent<SelectLevelObject>();
			card.title = Label("Title", go.transform);
			card.secondTitle = Label("SecondTitle", go.transform);
			card.description = Label("Description", go.transform);
			card.mark_finished = Label("Mark_Finished", go.transform, "Finished").gameObject;
			card.mark_current = Label("Mark_Current", go.transform, "Current").gameObject;
			card.mark_locked = Label("Mark_Locked", go.transform, "Locked").gameObject;
		});
	}
}
