// The walk-around gallery: the loader scene `loadScene`, the gallery `Level28`, and the prefabs their scripts name.
//
// Layout of Level28 (metres; y up; the player starts at the origin looking along +z, or after the elevator intro
// at (0,0,24) looking along -z; eye 1.7 above the feet; camera field of view 50, screen 1024x768; icons 1 m above
// their objects, shown within 10 m, a group's children within 4 m of the group):
//   floor (layer Floor) top at y 0, x -20..20, z -60..40 (the elevator stands on it at z -50); walls (layer Walls)
//   4 high: back z -2, left x -10, right x 10, front z 26 with two doorways: x -3..-1 the Hammond door (layer Trigger, opens the quiz) and
//   x 1..3 the art-gallery door (a Walls panel that slides +2 in x once bought); the art gallery lies behind it.
//   Rooms: Lobby z -2..12, Hall z 12..26, ArtGallery x 0..10, z 26..36; ambient sounds in x -3..3, z 2..14.
//   Exhibits: Item_season1 (-2,1,5), Showcase group (2,1,6) holding Item_model (1.65,1,6)
//   and Item_sketch (2.35,1,6), Book (-1,1,7), ArcadeMachine (1,1,7.5), FacebookStand (-4,1,8), TeaserPoster
//   (4,1,8.5; enabled only past its date), Statue (0.6,1,9; interest point), HammondQuiz (-2,1,25), purchase at the
//   art door (2,1.25,25.6), Painting (0,1.5,28; interest point behind the front wall), Daniel (8,0,18) whose
//   welcome plays on entering x 5..10, z 14..22. Stairs (layer Trigger) x -9.5..-6.5, z 15.7..18.7, 3.5 high:
//   up to (-5.5,3,11.8) on a platform, down to (-8.5,0,21).
//   From the start: tap 0.5 0.2 walks to (0,0,6.1); tap 0.5 0.5 hits the front wall and stops 1 m short at z 25;
//   tap 0.44 0.48 is the Hammond door; tap 0.15 0.45 the stairs; tap 0.82 0.38 walks into Daniel's welcome.
//   Icons from the start (viewport): Item_season1 0.18 0.56, Showcase 0.77 0.55, Book 0.39 0.55, ArcadeMachine
//   0.61 0.54, FacebookStand 0.10 0.54, Statue 0.55 0.54, TeaserPoster 0.88 0.54 (each about 0.05 across).
//   After the elevator intro (the host's default): tap 0.5 0.3 walks to (0,0,14.9), facing the lobby's exhibits.
//   The UI: icons under the 2D camera at (0,1000,0), orthographic, size 1 (`where iconPrefab(Clone)` at (x,1000+y)
//   is viewport 0.5+x/2.67, 0.5+y/2); panels and HUD under a root at (0,-1000,0), away from every ray.
using UnityEngine;
using UnityEngine.StandIn;

public static class GalleryScenes
{
	// Scene data: GameParams.showElevator (tests switch the intro off before loading).
	public static bool ShowElevator = true;

	public static void LoadScene()
	{
		SceneKit.Add<loadScene>("loadScene", null);
	}

	static int Layer(string name) { return LayerMask.NameToLayer(name); }

	static GameObject At(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = SceneKit.Obj(name, parent);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	// A box collider of that world centre and size on a layer ("" keeps the Default layer).
	static GameObject Box(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz, string layer, bool trigger = false)
	{
		GameObject go = At(name, parent, x, y, z);
		if (layer != "")
			go.layer = Layer(layer);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return go;
	}

	// An interactive object with a renderer, its icon point 1 above, the point looked at on arrival halfway (so
	// that both show), and its go-to point on the floor.
	static InteractiveObject Exhibit(string name, InteractiveType type, Transform parent, float x, float y, float z, float gx, float gz, string item = null)
	{
		GameObject go = At(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		InteractiveObject io = go.AddComponent<InteractiveObject>();
		io.iType = type;
		io.ItemId = item;
		io.iconDummy = SceneKit.Obj("IconDummy", go.transform, 0, 1, 0).transform;
		io.lookToDummy = SceneKit.Obj("LookDummy", go.transform, 0, 0.5f, 0).transform;
		io.goToDummy = At("GoToDummy", go.transform, gx, 0.05f, gz).transform;
		return io;
	}

	static GameObject Panel(string prefab, Transform parent, string name)
	{
		GameObject go = (GameObject)Object.Instantiate(Engine.Prefab(prefab));
		go.name = name;
		go.transform.parent = parent;
		go.SetActiveRecursively(false);
		return go;
	}

	static UISprite Sprite(string name, Transform parent)
	{
		return SceneKit.Add<UISprite>(name, parent);
	}

	public static void Level28()
	{
		GameObject paramsGo = new GameObject("GameParams");
		GameParams gp = paramsGo.AddComponent<GameParams>();
		GameObject managerGo = new GameObject("GameManager");
		GameManager manager = managerGo.AddComponent<GameManager>();
		manager.Plugins = Engine.Prefab("Plugins_Dir");
		SceneKit.Add<StoreKitEventListener>("StoreKitEventListener", null);

		// The player: PlayerRig/PlayerHolder/Player (the agent, tagged, with its collider)/Character/CameraDummy.
		Transform rig = new GameObject("PlayerRig").transform;
		GameObject player = SceneKit.Obj("Player", SceneKit.Obj("PlayerHolder", rig).transform);
		player.tag = "Player";
		NavMeshAgent agent = player.AddComponent<NavMeshAgent>();
		agent.speed = 3f;
		player.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1.8f, 0.5f);
		player.GetComponent<BoxCollider>().center = new Vector3(0, 0.9f, 0);
		GameObject eye = SceneKit.Obj("CameraDummy", SceneKit.Obj("Character", player.transform).transform, 0, 1.7f, 0);
		Animation bob = SceneKit.Anim(eye, 0.6f, "CameraBob");
		bob["CameraBob"].wrapMode = WrapMode.Loop;
		bob.clip = bob.GetClip("CameraBob");
		// Turned so that the elevator's quarter turn faces the player along -z, where the intro's camera looks.
		rig.eulerAngles = new Vector3(0, 90, 0);

		GameObject camGo = At("Main Camera", null, 0, 1.7f, 0);
		camGo.tag = "MainCamera";
		Camera cam = camGo.AddComponent<Camera>();
		cam.fieldOfView = 50f;
		cam.nearClipPlane = 0.3f;
		camGo.AddComponent<AudioListener>();
		camGo.AddComponent<TouchControl>();
		Camera_PointAndGo pg = camGo.AddComponent<Camera_PointAndGo>();
		camGo.AddComponent<Camera_Clip>();
		pg.charToFollow = eye;
		pg.startArcadePosition = At("ArcadeReturnPoint", null, 1, 0, 5).transform;
		GameObject arrow = new GameObject("NavArrow");
		arrow.AddComponent<ArrowController>();
		SceneKit.Add<MeshRenderer>("ArrowMesh", arrow.transform);
		pg.navArrow = arrow.transform;

		WalkingSound steps = SceneKit.Add<WalkingSound>("Footsteps", null);
		steps.gameObject.AddComponent<AudioSource>();
		steps.StepClip = SceneKit.Sound("Footstep", 0.5f);
		steps.myCPaG = pg;

		// The elevator intro, far from the gallery: the player rides in it (the camera kept facing -z), then is moved
		// to ElevatorExit at the front of the hall, looking back over it.
		GameObject lift = At("Elevator", null, 0, 0, -50);
		lift.AddComponent<MeshRenderer>();
		Elevator elevator = lift.AddComponent<Elevator>();
		AnimatedOffsetTexture display = lift.AddComponent<AnimatedOffsetTexture>();
		display.offset = new Vector2(0, 0.2f);
		lift.AddComponent<AudioSource>();
		ElevetorSound liftSound = lift.AddComponent<ElevetorSound>();
		liftSound.ElevatorSound = SceneKit.Sound("ElevatorRide", 6f);
		liftSound.ElevatorTime = 7f;
		elevator.doorLeft = SceneKit.Obj("ElevatorDoorL", lift.transform, -0.5f, 0, 1);
		SceneKit.Anim(elevator.doorLeft, 1f, "Elevator_Door_open_L");
		elevator.doorRight = SceneKit.Obj("ElevatorDoorR", lift.transform, 0.5f, 0, 1);
		SceneKit.Anim(elevator.doorRight, 1f, "Elevator_Door_open_R");
		elevator.InGoToDummyPosition = SceneKit.Obj("ElevatorInside", lift.transform).transform;
		elevator.OutGoToDummyPosition = At("ElevatorExit", null, 0, 0, 24).transform;
		elevator.OutGoToDummyPosition.eulerAngles = new Vector3(0, 180, 0);
		pg.elevator = lift;

		// The 2D camera the icons hang under, and the root of the panels and HUD.
		GameObject root2D = At("UI Root (2D)", null, 0, 1000, 0);
		root2D.AddComponent<UIRoot>();
		root2D.layer = Layer("HUD");
		Camera cam2D = SceneKit.Add<Camera>("Camera2D", root2D.transform);
		cam2D.orthographic = true;
		cam2D.orthographicSize = 1f;
		cam2D.nearClipPlane = 0.3f;
		cam2D.cullingMask = 1 << Layer("HUD");
		GameObject hud = At("HUD", null, 0, -1000, 0);
		UILabel subs = SceneKit.Label("Subtitles", hud.transform);
		SceneKit.Button("Button_Exit", hud.transform, managerGo, "LoadSpecialMenu");

		// The world.
		Transform world = new GameObject("Gallery").transform;
		Box("Floor", world, 0, -0.5f, -10, 40, 1, 100, "Floor");
		Box("WallBack", world, 0, 2, -2.5f, 20, 4, 1, "Walls");
		Box("WallLeft", world, -10.5f, 2, 12, 1, 4, 28, "Walls");
		Box("WallRight", world, 10.5f, 2, 12, 1, 4, 28, "Walls");
		Box("WallFrontLeft", world, -6.5f, 2, 26.25f, 7, 4, 0.5f, "Walls");
		Box("WallFrontMid", world, 0, 2, 26.25f, 2, 4, 0.5f, "Walls");
		Box("WallFrontRight", world, 6.5f, 2, 26.25f, 7, 4, 0.5f, "Walls");
		Box("Lobby", world, 0, 2, 5, 19.8f, 3.8f, 13.9f, "", true).AddComponent<RoomTrigger>().roomName = "Lobby";
		Box("Hall", world, 0, 2, 19, 19.8f, 3.8f, 13.9f, "", true).AddComponent<RoomTrigger>().roomName = "Hall";
		GameObject ambientGo = Box("AmbientSound", world, 0, 2, 8, 6, 3.8f, 12, "", true);
		ambientGo.AddComponent<AudioSource>();
		PlaySoundTrigger ambient = ambientGo.AddComponent<PlaySoundTrigger>();
		ambient.initAudioClip = SceneKit.Sound("Ambient_Enter", 1f);
		ambient.stayAudioClip = new AudioClip[] { SceneKit.Sound("Ambient_Stay1", 1f), SceneKit.Sound("Ambient_Stay2", 1f) };
		ambient.exitAudioClip = SceneKit.Sound("Ambient_Exit", 1f);
		Box("ArtGallery", world, 5, 2, 31.1f, 9.8f, 3.8f, 9.8f, "", true).AddComponent<RoomTrigger>().roomName = "ArtGallery";

		// Stairs to the platform.
		NavTransitionArea stairs = Box("Stairs", world, -8, 1.75f, 17.2f, 3, 3.5f, 3, "Trigger").AddComponent<NavTransitionArea>();
		stairs.upPivot = At("StairsTop", world, -5.5f, 3, 11.8f).transform;
		stairs.downPivot = At("StairsBottom", world, -8.5f, 0, 21).transform;
		Box("Platform", world, -5.5f, 2.9f, 12, 3, 0.2f, 4, "Floor");

		// Exhibits in the lobby.
		Exhibit("Item_season1", InteractiveType.Item, world, -2, 1, 5, -2, 3.5f, "season1");
		InteractiveObject showcase = Exhibit("Showcase", InteractiveType.Item, world, 2, 1, 6, 2, 4);
		Exhibit("Item_model", InteractiveType.Item, showcase.transform, 1.65f, 1, 6, 2, 4, "model");
		Exhibit("Item_sketch", InteractiveType.Item, showcase.transform, 2.35f, 1, 6, 2, 4, "sketch");
		Exhibit("Statue", InteractiveType.Interestpoint, world, 0.6f, 1, 9, 0.6f, 7.5f);
		InteractiveObject arcade = Exhibit("ArcadeMachine", InteractiveType.MachineGame, world, 1, 1, 7.5f, 1, 6);
		arcade.TypeArcadeGame = MachineGameType.Minigolf;
		manager.facebookButton = Exhibit("FacebookStand", InteractiveType.Facebook, world, -4, 1, 8, -3.5f, 6.5f).gameObject;

		// The book: the camera glides to BookCam, the book opens, the arrows on the HUD turn its pages.
		InteractiveObject bookStand = Exhibit("Book", InteractiveType.Book, world, -1, 1, 7, -1, 5.5f);
		GameObject bookGo = At("BookModel", world, -1, 1, 7.3f);
		BrataLix.MegaBook mega = bookGo.AddComponent<BrataLix.MegaBook>();
		for (int i = 0; i < 6; i++)
			mega.pages.Add(new BrataLix.MegaBook.Page());
		BookInteraction book = bookGo.AddComponent<BookInteraction>();
		book.enabled = false;
		book.pivot = SceneKit.Obj("BookPivot", bookGo.transform);
		book.pivot.AddComponent<MeshRenderer>();
		book.objectMarkerIcon = SceneKit.Obj("BookMarker", bookGo.transform);
		book.objectMarkerIcon.AddComponent<MeshRenderer>();
		book.backPanel = SceneKit.Obj("BookBackPanel", hud.transform);
		GameObject bookBack = SceneKit.Button("Button_BookBack", book.backPanel.transform, bookGo, "OnBackButtonClicked");
		book.xWidget = bookBack.AddComponent<UISprite>();
		book.upButton = SceneKit.Button("Button_PageUp", hud.transform, bookGo, "OnArrowUpClicked");
		book.upWidget = book.upButton.AddComponent<UISprite>();
		book.downButton = SceneKit.Button("Button_PageDown", hud.transform, bookGo, "OnArrowDownClicked");
		book.downWidget = book.downButton.AddComponent<UISprite>();
		book.backPanel.SetActiveRecursively(false);
		book.upButton.active = book.downButton.active = false;
		bookStand.BookToActivate = bookGo;
		bookStand.BookCameraToActivate = At("BookCam", world, -1, 1.9f, 6.3f);
		bookStand.BookCameraToActivate.transform.eulerAngles = new Vector3(42, 0, 0);

		// The teaser poster: its countdown runs to a date still ahead; only then is its object enabled.
		InteractiveObject teaser = Exhibit("TeaserPoster", InteractiveType.TeaserLaunch, world, 4, 1, 8.5f, 3.5f, 7);
		TeaserCountDown countdown = SceneKit.Add<TeaserCountDown>("TeaserCountdown", teaser.transform);
		countdown.myInteractiveTeaserObject = teaser;
		countdown.myLabel = SceneKit.Label("Countdown", countdown.transform);
		countdown.BGCountDown = Sprite("BGCountDown", countdown.transform);
		countdown.BGLaunch = Sprite("BGLaunch", countdown.transform);
		countdown.endYear = 2030;
		countdown.endMonth = 1;
		countdown.endDay = 1;

		// Daniel and his welcome.
		GameObject daniel = At("Daniel", world, 8, 0, 18);
		Animation danielAnim = SceneKit.Anim(daniel, 2f, "waiting_answer_cinematic", "answer_cinematic", "answer_cinematic_2");
		danielAnim.AddClip(SceneKit.Clip("Art_cinematic_2", 20f), "Art_cinematic_2");
		danielAnim["waiting_answer_cinematic"].wrapMode = WrapMode.Loop;
		danielAnim.clip = danielAnim.GetClip("waiting_answer_cinematic");
		DanielController danielCtl = daniel.AddComponent<DanielController>();
		danielCtl.daniel = daniel;
		danielCtl.subsLabel = subs;
		InteractiveObject talk = Exhibit("DanielTalk", InteractiveType.RandomTalk, world, 8, 1, 18, 7, 16.5f);
		talk.enabled = false;
		RandomPhrases phrases = talk.gameObject.AddComponent<RandomPhrases>();
		phrases.subsLabel = subs;
		phrases.model = danielAnim;
		phrases.showTimeFactor = 2;
		phrases.phrases = new string[] { "Take your time, there is plenty to see.", "Every picture here has a story.", "Some doors here open only for the curious." };
		danielCtl.dummyInteractive = talk.gameObject;
		gp.danielController = danielCtl;
		TriggerDanielEnter welcome = Box("TriggerDanielEnter", world, 7.5f, 1.5f, 18, 4.8f, 2.8f, 8, "", true).AddComponent<TriggerDanielEnter>();
		welcome.daniel = daniel;
		welcome.animName = "Art_cinematic_2";
		welcome.camToFollow = At("DanielCam", world, 6, 1.7f, 15.5f).transform;
		welcome.camToFollow.eulerAngles = new Vector3(0, 38.7f, 0);

		// The Hammond door and its quiz.
		InteractiveObject quiz = Exhibit("HammondQuiz", InteractiveType.Quiz, world, -2, 1, 25, -2, 23.5f);
		GameObject hammond = Box("HammondDoor", world, -2, 1.25f, 26.25f, 2, 2.5f, 0.5f, "Trigger");
		quiz.ObjectAnimation = SceneKit.Anim(hammond, 1f, "Hammond_Door_open").GetClip("Hammond_Door_open");
		quiz.ObjectToActivate = hammond;
		HammonDoor hammondDoor = hammond.AddComponent<HammonDoor>();
		hammondDoor.hammonDoor = quiz;
		hammondDoor.goToPoint = quiz.goToDummy;
		GameObject doorSound = At("Audio - HammondDoor", world, -2, 1, 26);
		doorSound.AddComponent<AudioSource>();
		doorSound.AddComponent<PlaySoundOneShoot>().audioSound = SceneKit.Sound("HammondDoor", 2f);

		// The art-gallery door: bought through the purchase panel; OpenDoor (off until bought) slides the panel.
		InteractiveObject purchase = Exhibit("ArtGalleryPurchase", InteractiveType.Purchase, world, 2, 1.25f, 25.6f, 2, 24);
		purchase.gameObject.layer = Layer("Trigger");
		purchase.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2.5f, 0.2f);
		purchase.iconDummy.localPosition = new Vector3(0, 1.55f, -0.2f);
		GameObject artDoor = Box("ArtGalleryDoor", world, 2, 1.5f, 26, 2, 2.8f, 4, "", true);
		OpenDoor opener = artDoor.AddComponent<OpenDoor>();
		opener.door = Box("DoorPanel", artDoor.transform, 2, 1.5f, 26, 2, 3, 0.2f, "Walls");
		artDoor.active = false;
		purchase.PurchaseDoorToActivate = artDoor;
		Exhibit("Painting", InteractiveType.Interestpoint, world, 0, 1.5f, 28, 0, 27).iconDummy.localPosition = new Vector3(0, 0.7f, 0);

		// GameParams last, once all it names exists.
		gp.iconPrefab = Engine.Prefab("iconPrefab");
		gp.camera2D = cam2D;
		gp.pointAndGoPlayer = player;
		gp.pointAndGoCamera = cam;
		gp.RootMenuIphone = Engine.Prefab("RootMenuIphone");
		gp.SubItemIphone = Engine.Prefab("SubItemIphone");
		gp.QuizMenuIphone = Engine.Prefab("QuizMenuIphone");
		gp.PurchasePanelIphone = Panel("PurchasePanelIphone", hud.transform, "PurchasePanelIphone");
		gp.PurchasePanel = Panel("PurchasePanelIphone", hud.transform, "PurchasePanel");
		gp.MinigamePanelIphone = Panel("MinigamePanelIphone", hud.transform, "MinigamePanelIphone");
		gp.FacebookPanel = Panel("FacebookPanel", hud.transform, "FacebookPanel");
		GameObject reward = SceneKit.Obj("FacebookRewardPanel", hud.transform);
		reward.AddComponent<FacebookReward>();
		SceneKit.Button("Button_RewardOK", reward.transform, reward, "OnFinishFB");
		reward.SetActiveRecursively(false);
		gp.MinigamePanelIphone.GetComponent<MinigamePanel>().facebookReward = reward;
		gp.FacebookPanel.GetComponent<MinigamePanel>().facebookReward = reward;
		gp.showElevator = ShowElevator;
		gp.WallDistance = 1f;
		gp.AudioClipSound = SceneKit.Sound("GalleryMusic", 120f);
		gp.activationDistance = 10f;
		gp.groupActivationDistance = 4f;
		GameObject atlases = new GameObject("Atlases");
		gp.gizmosAtlas = atlases.AddComponent<UIAtlas>();
		gp.gizmosSDAtlas = atlases.AddComponent<UIAtlas>();
		gp.gizmosHDAtlas = atlases.AddComponent<UIAtlas>();
	}

	public static void RegisterPrefabs()
	{
		// The plug-in managers (shared with FrontScenes.SpecialMenu): the billing manager keeps the object across loads.
		Engine.RegisterPrefab("Plugins_Dir", go => SceneKit.Add<IABAndroidManager>("IABAndroidManager", go.transform));
		Engine.RegisterPrefab("LoadingPaneliPhonePre", go => SceneKit.Label("Label", go.transform, "Loading..."));
		// A marker icon: 48 pixels under the 2D camera, placed by its anchor, hit by the 2D ray.
		Engine.RegisterPrefab("iconPrefab", go => {
			go.transform.localScale = new Vector3(48, 48, 1);
			go.AddComponent<UISprite>().spriteName = "icon";
			go.AddComponent<UIAnchor>();
			go.AddComponent<SpriteExtraData>();
			go.AddComponent<BoxCollider>();
		});
		// The item card: title, cover, one checkbox row per sub-item in the table, the store button, Back.
		Engine.RegisterPrefab("RootMenuIphone", go => {
			MenuItemLocator menu = go.AddComponent<MenuItemLocator>();
			go.AddComponent<MenuRootController>();
			menu.Title = SceneKit.Label("Title", go.transform);
			menu.Image = SceneKit.Add<UITexture>("Image", go.transform);
			menu.Image.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			menu.Table = SceneKit.Add<UITable>("Table", go.transform);
			menu.iTunes = SceneKit.Button("Button_iTunes", go.transform, null, "OpenLink").AddComponent<OpenURL>();
			SceneKit.Button("Button_Back", go.transform, go, "Back");
		});
		Engine.RegisterPrefab("SubItemIphone", go => {
			go.AddComponent<BoxCollider>();
			go.AddComponent<UICheckbox>();
			MenuSubItemLocator row = go.AddComponent<MenuSubItemLocator>();
			CheckSubItemMenu check = go.AddComponent<CheckSubItemMenu>();
			Sprite("Background", go.transform);
			row.Title = SceneKit.Label("Title", go.transform);
			row.Description = SceneKit.Label("Description", go.transform);
			row.Tween = check.targetLabel = row.Description.gameObject;
			check.targetMenuDown = SceneKit.Obj("Below", go.transform);
		});
		// The quiz: a start panel, then a question, three answers (Answer_0..2), seven counters, then a verdict.
		Engine.RegisterPrefab("QuizMenuIphone", go => {
			QuestionsPanel quiz = go.AddComponent<QuestionsPanel>();
			quiz.initialPanel = SceneKit.Obj("InitialPanel", go.transform);
			SceneKit.Button("Button_StartQuiz", quiz.initialPanel.transform, go, "OnStartButtonClicked");
			SceneKit.Button("Button_QuizBack", go.transform, go, "OnBackButtonClicked");
			quiz.quizPanels = SceneKit.Obj("QuizPanels", go.transform);
			quiz.QuestionTitle = SceneKit.Label("QuestionTitle", quiz.quizPanels.transform).gameObject;
			GameObject[] answers = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				answers[i] = SceneKit.Clickable("Answer_" + i, quiz.quizPanels.transform);
				answers[i].transform.localPosition = new Vector3(0, -100 * i, 0);
				SceneKit.Label("Label", answers[i].transform);
			}
			quiz.buttonAnwser0 = answers[0];
			quiz.buttonAnwser1 = answers[1];
			quiz.buttonAnwser2 = answers[2];
			quiz.counter = SceneKit.Obj("Counter", quiz.quizPanels.transform);
			for (int i = 0; i < 7; i++)
				Sprite("CounterButton" + i, quiz.counter.transform);
			quiz.currentButton = Sprite("CurrentButton", quiz.quizPanels.transform).gameObject;
			quiz.accessAccepted = SceneKit.Label("AccessAccepted", go.transform, "Access granted").gameObject;
			quiz.accessDenied = SceneKit.Label("AccessDenied", go.transform, "Access denied").gameObject;
			quiz.QuizBG = Sprite("QuizBG", go.transform).gameObject;
			quiz.RestrictedAreaBG = Sprite("RestrictedAreaBG", go.transform).gameObject;
			quiz.feedbackOKClip = SceneKit.Sound("Quiz_OK");
			quiz.feedbackKOClip = SceneKit.Sound("Quiz_KO");
			quiz.counterOKSprite = "counter_ok";
			quiz.counterKOSprite = "counter_ko";
		});
		Engine.RegisterPrefab("PurchasePanelIphone", go => {
			go.AddComponent<PurchasePanel>();
			SceneKit.Button("Button_Buy", go.transform, go, "OnBuyButtonClicked");
			SceneKit.Button("Button_Restore", go.transform, go, "OnRestoreButtonClicked");
			SceneKit.Button("Button_Cancel", go.transform, go, "OnCancelButtonClicked");
		});
		Engine.RegisterPrefab("MinigamePanelIphone", go => {
			go.AddComponent<MinigamePanel>();
			SceneKit.Button("Button_Start", go.transform, go, "OnStartButtonClicked");
			SceneKit.Button("Button_MinigameCancel", go.transform, go, "OnCancelButtonClicked");
			SceneKit.Button("Button_FB", go.transform, go, "OnFBButtonClicked");
		});
		// The Facebook panel takes the same handlers as the arcade panel: the Facebook action, or cancel.
		Engine.RegisterPrefab("FacebookPanel", go => {
			go.AddComponent<MinigamePanel>();
			SceneKit.Button("Button_Facebook", go.transform, go, "OnFBButtonClicked");
			SceneKit.Button("Button_FacebookCancel", go.transform, go, "OnCancelButtonClicked");
		});
	}
}
