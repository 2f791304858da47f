// The minigolf: `loadSceneMinigolf` (the loading panel, then GolfMinigame) and `GolfMinigame`, with the ball, the
// markers and the loading panel as prefabs.
//
// The course runs along +x over a floor whose top is y = 0. FireArrow at the origin is pitched up 40 degrees, so its
// `right` is the launch direction; the ball (0.1 radius, 45 g) rests on the floor under it. The target BullsEyeBase,
// a 2.4 x 2.4 trigger, stands at x = 14 with its centre 2.3 above the floor (scoring radius 0.8); the wall, 1 behind
// it, catches what misses. With the direction meter at 0.5 (stopped after 0.3 s), a force of 0.43..0.67 (the force
// meter stopped 1.05..1.65 s after it starts) hits the centre, 0.35..0.41 or 0.69..0.77 lands off the centre, less
// falls short and more flies over; the direction meter turns the shot by up to 5 degrees (up to 1.2 sideways at the
// target), the arrow buttons by up to 13 (past the target).
using UnityEngine;
using UnityEngine.StandIn;
using static SceneKit;

public static class GolfScenes
{
	public static void RegisterPrefabs()
	{
		Engine.RegisterPrefab("LoadingPanelPre", go => Label("Label", go.transform, "Loading..."));
		Engine.RegisterPrefab("GolfBall", go => {
			go.AddComponent<GolfBall>();
			go.AddComponent<Rigidbody>().mass = 0.045f;
			go.AddComponent<SphereCollider>().radius = 0.1f;
		});
		Engine.RegisterPrefab("BallMarker", go => { });
		Engine.RegisterPrefab("BallMarkerError", go => { });
	}

	public static void LoadSceneMinigolf()
	{
		Add<loadSceneMinigolf>("loadSceneMinigolf", null);
	}

	// A static box of that size centred at (x, y, 0).
	static GameObject Box(string name, float x, float y, float w, float h, float d)
	{
		GameObject go = Obj(name, null, x, y);
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, d);
		return go;
	}

	// A button that sends one function when pressed and another when released.
	static void Hold(string name, Transform parent, GameObject target, string press, string release)
	{
		GameObject go = Button(name, parent, target, press);
		go.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
		UIButtonMessage up = go.AddComponent<UIButtonMessage>();
		up.target = target;
		up.functionName = release;
		up.trigger = UIButtonMessage.Trigger.OnRelease;
	}

	public static void GolfMinigame()
	{
		GolfGame golf = Add<GolfGame>("GolfGame", null);
		GameObject g = golf.gameObject;
		Transform ui = Obj("UI Root", null).transform;
		ui.gameObject.AddComponent<UIRoot>();

		// The course.
		Box("Floor", 10, -0.5f, 40, 1, 30);
		Box("Wall", 15.5f, 5, 1, 10, 30);
		golf.bullsEyeBase = Box("BullsEyeBase", 14, 2.3f, 0.4f, 2.4f, 2.4f);
		golf.bullsEyeBase.collider.isTrigger = true;
		golf.bullsEyeBase.AddComponent<MeshRenderer>();
		golf.bullsEyeBorder = Obj("BullsEyeBorder", null, 14, 3.8f, 0);
		golf.fireArrow = Obj("FireArrow", null);
		golf.fireArrow.transform.eulerAngles = new Vector3(0, 0, 40);
		golf.fireArrow.AddComponent<MeshRenderer>();
		golf.fireArrow.AddComponent<GolfArrowOffset>();
		golf.golfPrefab = Engine.Prefab("GolfBall");
		golf.ballMarker = Engine.Prefab("BallMarker");
		golf.ballMarkerError = Engine.Prefab("BallMarkerError");
		golf.cameraPos = Add<Camera>("CameraPos", null, -3, 2, 0).gameObject;
		golf.daniel = Obj("Daniel", null);
		Anim(golf.daniel, 1.5f, "Golf_Swing", "Golf_Idle");
		golf.GolfApplauseBoo = Sound("GolfApplauseBoo", 2);
		golf.GolfApplauseLow = Sound("GolfApplauseLow", 2);
		golf.GolfApplauseHigh = Sound("GolfApplauseHigh", 2);
		golf.GolfBallWall = Sound("GolfBallWall");
		golf.GolfBallStargate = Sound("GolfBallStargate");
		golf.GolfHit = Sound("GolfHit");
		golf.GolfHit2 = Sound("GolfHit2");
		golf.GolfHit3 = Sound("GolfHit3");

		// The menus.
		golf.startPanel = Obj("StartPanel", ui);
		Button("Start", golf.startPanel.transform, g, "StartButtonPressed");
		golf.selectModePanel = Obj("SelectModePanel", ui);
		Button("Normal", golf.selectModePanel.transform, g, "SelectModeNormal");
		Button("NormalHard", golf.selectModePanel.transform, g, "SelectModeNormalHard");
		Button("Endless", golf.selectModePanel.transform, g, "SelectModeEndless");
		Button("EndlessHard", golf.selectModePanel.transform, g, "SelectModeEndlessHard");
		golf.returnToAppButton = Button("Return", ui, g, "ReturnToApp");
		golf.pauseButton = Button("Pause", ui, g, "PausePressed");
		golf.pauseMenu = Obj("PauseMenu", ui);
		Button("PauseContinue", golf.pauseMenu.transform, g, "Pause_Continue");

		// Playing: the ball button, the aim buttons, the two meters, the score and the balls left.
		golf.BallButton = Button("Ball", ui, g, "BallButtonPressed");
		golf.BallButton.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
		golf.arrowButtons = Obj("ArrowButtons", ui);
		Hold("MoveLeft", golf.arrowButtons.transform, g, "MoveLeftPress", "MoveLeftReleased");
		Hold("MoveRight", golf.arrowButtons.transform, g, "MoveRightPress", "MoveRightReleased");
		golf.forceMeter = Obj("ForceMeter", ui);
		golf.forceMeterFill = Add<UIFilledSprite>("ForceFill", golf.forceMeter.transform);
		golf.fillDirection = Obj("FillDirection", ui, 0, -200);
		golf.leftArrowFillDirection = Obj("DirectionArrow", golf.fillDirection.transform, -100, 0);
		golf.rightArrowFillDirection = Obj("DirectionRight", golf.fillDirection.transform, 100, 0);
		golf.IngameScore = Obj("IngameScore", ui);
		golf.IngameScoreText = Label("ScoreText", golf.IngameScore.transform, "0");
		golf.lifeCounter = Obj("LifeCounter", ui);
		BallCounter balls = golf.lifeCounter.AddComponent<BallCounter>();
		balls.golfGame = golf;
		balls.activeBalls = new GameObject[5];
		for (int i = 0; i < 5; i++)
			balls.activeBalls[i] = Add<UISprite>("BallIcon" + (i + 1), golf.lifeCounter.transform).gameObject;

		// What a shot shows, and the five best scores at the end of a round.
		golf.textBullsEye = Label("BullsEye", ui, "Bull's eye!").gameObject;
		golf.textNiceShoot = Label("NiceShot", ui, "Nice shot").gameObject;
		golf.textFailed = Label("Failed", ui, "Failed").gameObject;
		golf.scoreGUI = Obj("ScoreGUI", ui);
		GolfScore best = golf.scoreGUI.AddComponent<GolfScore>();
		best.golfGame = golf;
		best.score = new UILabel[5];
		for (int i = 0; i < 5; i++)
			best.score[i] = Label("Score" + (i + 1), golf.scoreGUI.transform);
		Button("Continue", golf.scoreGUI.transform, g, "ScoreContinuePressed");
		foreach (GameObject go in new[] { golf.pauseMenu, golf.IngameScore, golf.lifeCounter, golf.textBullsEye, golf.textNiceShoot, golf.textFailed, golf.scoreGUI })
			go.SetActiveRecursively(false);
	}
}
