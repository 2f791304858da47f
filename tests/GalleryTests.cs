/*
 * Plays the gallery scene end to end through a Player that takes text commands such as tap, drag,
 * click, wait, show, quit and prefs, and returns the lines shown. The tests check game objects,
 * GameManager statics and PlayerPrefs. Every test starts through Gallery, which clears the statics
 * that survive scene loads, so no earlier visit, click, session or purchase flag carries over.
 * Helpers find objects by name or path ending, turn world points and marker icons into viewport
 * taps, and poll in small wait steps. The teaser tests run a local HttpListener and route the
 * game's request to it through HTTP_PROXY.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The gallery, played through loadScene and Level28 with the host's commands.
public class GalleryTests
{
	/// <summary>
	/// Taps are formatted with the invariant culture, so 0.5 always prints as "0.5" and never as
	/// "0,5".
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	// Level28 with the elevator intro off unless asked, and the game's statics as a fresh start has them.
	static Player Gallery(Action setup = null, bool elevator = false, string scene = "Level28")
	{
		// The caller's setup runs after the resets inside the same start action, so any pref or
		// flag it sets lands on a cleared state.
		return Play.Start(scene, () => {
			GalleryScenes.ShowElevator = elevator;
			GameManager.visitedRooms.Clear();
			GameManager.timeInRoomDic.Clear();
			GameManager.itemClicked.Clear();
			GameManager.socialNetworkClick.Clear();
			StoreKitEventListener.IsPurchasing = false;
			IABAndroid.testAnswerPurchased = false;
			FlurryAndroid.Sessions.Clear();
			if (setup != null) setup();
		});
	}

	// The object of that name or path (ending), active or not.
	static GameObject Find(string name) { return Player.All().FirstOrDefault(g => g.name == name || ("/" + Player.Path(g)).EndsWith("/" + name)); }
	/// <summary>
	/// This is false both when no object has that name and when the object is inactive.
	/// </summary>
	static bool Shown(string name) { GameObject go = Find(name); return go != null && go.active; }
	static InteractiveObject Io(string name) { return Find(name).GetComponent<InteractiveObject>(); }
	/// <summary>
	/// Io calls GetComponent on Find's result, so an unknown name throws NullReferenceException
	/// instead of returning false.
	/// </summary>
	static bool IconShown(string name) { GameObject icon = Io(name).MarkerIcon; return icon != null && icon.active; }
	/// <summary>
	/// The format keeps up to four decimals. For example, 0.123456 prints as "tap 0.1235".
	/// </summary>
	static string Tap(Vector2 v) { return string.Format(inv, "tap {0:0.####} {1:0.####}", v.x, v.y); }
	// A tap where the player's camera sees that world point.
	static string TapAt(float x, float y, float z) { Vector3 v = Find("Main Camera").camera.WorldToViewportPoint(new Vector3(x, y, z)); return Tap(new Vector2(v.x, v.y)); }
	/// <summary>
	/// The tap goes to the icon anchor's relativeOffset. That is correct only while the offset
	/// equals the icon's viewport position.
	/// </summary>
	static string TapIcon(string name) { return Tap(Io(name).MarkerIcon.GetComponent<UIAnchor>().relativeOffset); }
	static Vector3 Pos(string name) { return Find(name).transform.position; }
	/// <summary>
	/// The check uses a strict distance below the tolerance, and the failure message includes the
	/// actual point.
	/// </summary>
	static void Near(float x, float y, float z, Vector3 p, float tol = 0.3f) { Assert.True(Vector3.Distance(new Vector3(x, y, z), p) < tol, "at " + p); }
	static GameStateMachine State { get { return GameManager.stateMachine; } }
	static List<string> Labels(Player p) { return p.Do("show").Where(l => l.StartsWith("label ")).ToList(); }
	// Plays on until the condition holds (at most max seconds).
	static void Until(Player p, Func<bool> done, float max = 10) { for (float t = 0; t < max && !done(); t += 0.1f) p.Do("wait 0.1"); Assert.True(done()); }

	// Walks to the spot 20 m ahead where the Hammond door, its quiz and the art-gallery door are near.
	static void ToFrontDoors(Player p) { p.Run(TapAt(0, 0, 20), "wait 8", "wait 1.5"); Near(0, 0, 20, Pos("Player"), 0.5f); }

	[Fact]
	public void EnterThroughLoadSceneStartsTheGallery()
	{
		// The loader shows its panel and asks for Level28 in its first frame, which is there at that frame's end.
		Player p = Gallery(scene: "loadScene");
		Assert.Equal("Loading...", ((GameObject)Resources.Load("LoadingPaneliPhonePre")).GetComponentInChildren<UILabel>().text);
		Assert.Equal("Level28", p.Scene());
		List<string> shown = p.Run("wait 6", "show");
		Assert.Contains("sound: GalleryMusic", shown);
		// Exactly one analytics session is open after the load.
		Assert.Single(FlurryAndroid.Sessions);
		// The first returned line is skipped, and exactly one Plugins_Dir line must remain.
		Assert.Single(p.Do("where Plugins_Dir").Skip(1));
		Assert.Equal(new[] { "model", "season1", "sketch" }, GameManager.itemsDataBase.Items.Keys.OrderBy(k => k));
		AudioSource music = Find("LoopAudio_GalleryMusic").audio;
		Assert.True(music.loop && music.isPlaying && Math.Abs(music.volume - 0.2f) < 0.01f);
		// The plug-ins' object outlives the load: a second visit neither makes another nor starts another session.
		Engine.Load("Level28");
		p.Run("wait 0.1");
		Assert.Single(p.Do("where Plugins_Dir").Skip(1));
		Assert.Single(FlurryAndroid.Sessions);
	}

	[Fact]
	public void ElevatorIntroEndsAtItsExitInWalk()
	{
		Player p = Gallery(elevator: true);
		p.Run("wait 0.2");
		Assert.Equal(GameStateMachine.Elevator, State);
		// At 0.2 seconds the camera fade is partway, strictly between 0.1 and 0.9.
		Assert.InRange(iTween.CameraFadeAlpha, 0.1f, 0.9f);
		Near(0, 0, -50, Pos("PlayerRig"));
		Assert.Contains("sound: ElevatorRide", p.Do("show"));
		Assert.False(Find("NavArrow").active);
		// A floor tap during the ride does nothing: one second later the player is still at z -50.
		p.Run("tap 0.5 0.2", "wait 1");
		Near(0, 0, -50, Pos("Player"));
		p.Run("wait 4.2");
		Assert.Equal(1f, Find("Elevator").renderer.material.mainTextureOffset.y, 3);
		Assert.True(Find("ElevatorDoorL").animation.IsPlaying("Elevator_Door_open_L") && Find("ElevatorDoorR").animation.isPlaying);
		Assert.InRange(iTween.CameraFadeAlpha, 0.1f, 0.9f);
		p.Run("wait 3");
		Assert.Equal(GameStateMachine.Walk, State);
		Near(0, 0, 24, Pos("Player"));
		Assert.Equal(180f, Find("Main Camera").transform.eulerAngles.y, 0);
		Assert.True(Find("NavArrow").active);
		// After the intro the elevator is moved far above the floor (y over 99000) rather than
		// removed.
		Assert.True(Pos("Elevator").y > 99000);
		// With the camera at yaw 180, forward is -z. The same tap that walks 6.08 ahead from the
		// start ends at 24 - 6.08 ≈ 17.9.
		p.Run("tap 0.5 0.2", "wait 4");
		Near(0, 0, 17.9f, Pos("Player"));
		// A fresh start without the intro also begins in Walk with the elevator already moved
		// away.
		Gallery();
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.True(Pos("Elevator").y > 99000);
	}

	[Fact]
	public void TapOnTheFloorWalksWithArrowAndFootsteps()
	{
		Player p = Gallery();
		p.Run("tap 0.5 0.2", "wait 0.5");
		// Half a second after the tap, the arrow already marks the destination 6.08 ahead, where
		// the player arrives.
		Near(0, 0, 6.08f, Pos("NavArrow"));
		Assert.True(Find("ArrowMesh").renderer.enabled);
		Assert.Contains("sound: Footstep", p.Do("show"));
		p.Run("wait 3");
		Near(0, 0, 6.08f, Pos("Player"));
		Assert.False(Find("ArrowMesh").renderer.enabled);
		Assert.False(Find("Footsteps").audio.isPlaying);
		// A tap while walking cuts the walk short about a metre on, on the floor.
		p.Run("tap 0.5 0.2", "wait 0.5");
		float z = Pos("Player").z;
		p.Run("tap 0.8 0.8", "wait 2");
		// The second tap lands about 1.1 beyond the z where it was given, and both the player and
		// the arrow end there.
		Near(0, 0, z + 1.1f, Pos("Player"));
		Near(0, 0, z + 1.1f, Pos("NavArrow"));
	}

	[Fact]
	public void WallTapStopsOneMetreShort()
	{
		Player p = Gallery();
		p.Run("tap 0.5 0.5", "wait 10");
		// A tap at the screen center walks until z 25 and no further.
		Near(0, 0, 25, Pos("Player"));
	}

	[Fact]
	public void DragTurnsTheViewWithinPitchLimits()
	{
		Player p = Gallery();
		p.Run("drag 0.8 0.5 0.3 0.5 0.5", "tap 0.5 0.2", "wait 4");
		Vector3 at = Pos("Player");
		// Dragging from x 0.8 to 0.3 turns the view right, so the next forward tap ends with both
		// x and z above 2.
		Assert.True(at.x > 2 && at.z > 2, "turned right: " + at);
		// Pitch stops at 30 degrees down: the centre then meets the floor 1.7 / tan 30 = 2.94 ahead, not 2.2.
		p = Gallery();
		p.Run("drag 0.5 0.1 0.5 0.9 0.5", "tap 0.5 0.5", "wait 3");
		Near(0, 0, 2.94f, Pos("Player"), 0.15f);
		p = Gallery();
		p.Run("drag 0.5 0.9 0.5 0.1 0.5");
		// Dragging upward stops at 330 degrees, which is 30 degrees above level and mirrors the
		// downward limit.
		Assert.Equal(330f, Find("Main Camera").transform.eulerAngles.x, 1);
	}

	[Fact]
	public void StairsLeadUpAndDown()
	{
		Player p = Gallery();
		p.Run(TapAt(-6.8f, 1, 15.7f), "wait 7");
		Near(-5.5f, 3, 11.8f, Pos("Player"));
		p.Run(TapAt(-7.5f, 3.5f, 16), "wait 5");
		Near(-8.5f, 0, 21, Pos("Player"));
	}

	[Fact]
	public void DanielWelcomesWithSubtitlesThenWalkResumes()
	{
		Player p = Gallery();
		p.Run("tap 0.82 0.38", "wait 6");
		Assert.Equal(GameStateMachine.Clip, State);
		Assert.Contains("label HUD/Subtitles: Glad you could make it.", Labels(p));
		p.Run("wait 5");
		Assert.Contains(Labels(p), l => l.StartsWith("label HUD/Subtitles: I'm Dr. Daniel Jackson."));
		Assert.False(Io("DanielTalk").enabled);
		p.Run("wait 18");
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.Contains("label HUD/Subtitles: ", Labels(p));
		Assert.True(Io("DanielTalk").enabled);
		Assert.True(Find("Daniel").animation.IsPlaying("waiting_answer_cinematic"));
	}

	[Fact]
	public void VisitsAreSentOnQuit()
	{
		Player p = Gallery();
		p.Run("wait 1", "tap 0.5 0.5", "wait 10");
		// One second in the lobby, then the walk into the hall, so the rooms are recorded in entry
		// order.
		Assert.Equal(new[] { "Lobby", "Hall" }, GameManager.visitedRooms);
		float lobby = float.Parse(GameManager.timeInRoomDic["Lobby"]);
		Assert.InRange(lobby, 4f, 6f);
		string eventS = p.Do("quit").Single(l => l.StartsWith("event: EventS"));
		// Room entries are numbered from 1, and the count is listed first as numberRooms. The
		// hall's time is still 0 because the player has not left it.
		Assert.StartsWith("event: EventS VisitedRooms=[numberRooms, 2],[room_1, Lobby],[room_2, Hall] TimeInRoomDic=[Lobby, ", eventS);
		Assert.EndsWith(",[Hall, 0] ClickedItems= SocialNetworkClick=", eventS);
	}

	[Fact]
	public void RoomTriggerCountsOnlyThePlayerAndSumsStays()
	{
		Player p = Gallery();
		// The Visitor collider sits inside the hall. Since visitedRooms and the times below
		// include nothing for it, only the player is counted.
		GameObject other = new GameObject("Visitor");
		other.AddComponent<BoxCollider>();
		other.AddComponent<Rigidbody>().isKinematic = true;
		other.transform.position = new Vector3(0, 1, 20);
		Transform rig = Find("PlayerRig").transform;
		p.Run("wait 2");
		rig.position = new Vector3(0, 0, 20);
		p.Run("wait 3");
		rig.position = Vector3.zero;
		p.Run("wait 1");
		rig.position = new Vector3(0, 0, 20);
		p.Run("wait 1", "show");
		Assert.Equal(new[] { "Lobby", "Hall" }, GameManager.visitedRooms);
		// The lobby sums two stays: 2 seconds at the start plus 1 second after returning, giving
		// 3.
		Assert.InRange(float.Parse(GameManager.timeInRoomDic["Lobby"]), 2.9f, 3.1f);
		rig.position = Vector3.zero;
		p.Run("wait 0.1");
		// The hall's time appears only once the player leaves it. The two stays give 3 + 1 = 4.
		Assert.InRange(float.Parse(GameManager.timeInRoomDic["Hall"]), 3.9f, 4.1f);
	}

	[Fact]
	public void AmbientSoundsPlayOnEnterStayAndExit()
	{
		Player p = Gallery();
		List<string> shown = p.Run("tap 0.5 0.5", "wait 1", "show");
		Assert.Contains("sound: Ambient_Enter", shown);
		shown = p.Run("wait 1.5", "show");
		Assert.Contains(shown, l => l.StartsWith("sound: Ambient_Stay"));
		Assert.DoesNotContain("sound: Ambient_Exit", shown);
		Assert.Contains("sound: Ambient_Exit", p.Run("wait 3", "show"));
	}

	[Fact]
	public void ExitButtonLeavesForTheSpecialMenu()
	{
		Player p = Gallery();
		p.Run("click Button_Exit");
		Assert.Equal(GameStateMachine.Exit, State);
		Assert.Equal("SpecialMenu", p.Scene());
	}

	// ---- interactive objects and what they open ----

	[Fact]
	public void IconsShowByDistanceViewAndCover()
	{
		Player p = Gallery();
		p.Run("wait 1.5");
		Assert.True(IconShown("Item_season1") && IconShown("Showcase") && IconShown("Statue"));
		// At the start the near items show their icons, while the far or closed ones do not.
		Assert.False(IconShown("Item_model") || IconShown("HammondQuiz") || IconShown("TeaserPoster"));
		p.Run(TapIcon("Statue"), "wait 4");
		Near(0.6f, 0, 7.55f, Pos("Player"), 0.4f);
		Assert.Equal(GameStateMachine.Walk, State);
		// Once the player has walked to the statue, its icon hides.
		Assert.False(IconShown("Statue"));
		ToFrontDoors(p);
		Assert.True(IconShown("HammondQuiz"));
		Assert.True(Vector3.Distance(Pos("Player"), Pos("Painting")) < 10);
		// The painting is within 10 units yet shows no icon, so distance alone does not decide.
		Assert.False(IconShown("Painting"));
		p = Gallery();
		p.Run("drag 0.9 0.5 0.1 0.5 0.5", "wait 0.5");
		// Turning the view away hides the season icon that was shown from the start.
		Assert.False(IconShown("Item_season1"));
	}

	[Fact]
	public void ItemCardsShowTitleCoverRowsAndLink()
	{
		Player p = Gallery();
		p.Run(TapIcon("Item_season1"), "wait 4");
		Assert.Equal(GameStateMachine.Menu, State);
		List<string> labels = Labels(p);
		Assert.Contains("label RootMenuIphone(Clone)/Title: Season One", labels);
		Assert.Equal(3, labels.Count(l => l.Contains("/Title: Episode")));
		Assert.DoesNotContain(labels, l => l.Contains("/Description:"));
		Assert.Equal("season1", Find("RootMenuIphone(Clone)/Image").GetComponent<UITexture>().material.mainTexture.name);
		p.Run("click SubItemIphone(Clone) 1", "click SubItemIphone(Clone) 2");
		labels = Labels(p);
		Assert.Contains("label RootMenuIphone(Clone)/Table/SubItemIphone(Clone) 2/Description: The third episode of the season.", labels);
		// After opening sub-items 1 and 2, only one description is open: opening the second one
		// closed the first.
		Assert.Single(labels, l => l.Contains("/Description:"));
		Assert.Contains("url: http://shop.example/ca/season1", p.Run("click Button_iTunes", "show"));
		// The click is logged under the item key, and the link is logged under the URL.
		Assert.Equal("item clicked", GameManager.itemClicked["season1"]);
		Assert.Equal("itunesClick", GameManager.socialNetworkClick["http://shop.example/ca/season1"]);
		p.Run("click Button_Back", "wait 0.5");
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.Null(Find("RootMenuIphone(Clone)"));
	}

	[Fact]
	public void GroupOpensToItsChildrenAndAnItemWithoutLinkHidesTheButton()
	{
		Player p = Gallery();
		p.Run(TapIcon("Showcase"), "wait 4");
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.False(IconShown("Showcase"));
		Assert.True(IconShown("Item_model") && IconShown("Item_sketch"));
		// Set under a plain shelf inside the group, an item still walks to the group's point.
		Transform shelf = new GameObject("Shelf").transform;
		shelf.parent = Find("Showcase").transform;
		Find("Item_sketch").transform.parent = shelf;
		p.Run(TapIcon("Item_sketch"), "wait 3");
		// The camera turns to a yaw of 8 to 12 degrees, facing the group's point rather than the
		// shelf.
		Assert.InRange(Find("Main Camera").transform.eulerAngles.y, 8, 12);
		List<string> shown = p.Do("show");
		Assert.DoesNotContain(shown, l => l.Contains("Exception"));
		Assert.Contains("label RootMenuIphone(Clone)/Title: Sketchbook", shown);
		Assert.DoesNotContain("active RootMenuIphone(Clone)/Button_iTunes", shown);
		p.Run("click Button_Back", "wait 0.5");
		p.Run(TapIcon("Item_model"), "wait 3");
		// A single sub-item is shown open and cannot be toggled.
		Assert.Contains("label RootMenuIphone(Clone)/Table/SubItemIphone(Clone) 0/Description: A scale model on a wooden stand.", Labels(p));
		// The second line of the click's output reports an error, because the only sub-item cannot
		// be toggled.
		Assert.StartsWith("error:", p.Do("click SubItemIphone(Clone) 0")[1]);
	}

	// Answers each question shown: right ones unless wrongAt is the question's number.
	static void Answer(Player p, int wrongAt = -1)
	{
		XDocument doc = XDocument.Load("Resources/Questions.xml");
		for (int n = 0; n < 7; n++) {
			List<string> labels = Labels(p);
			string title = labels.Single(l => l.Contains("/QuestionTitle: ")).Split(": ", 2)[1];
			XElement q = doc.Descendants("question").Single(e => (string)e.Attribute("title") == title);
			for (int i = 0; i < 3; i++) {
				bool right = (string)q.Elements("answer").ElementAt(i).Attribute("statement") == "True";
				// On every question except wrongAt this skips wrong answers, and on wrongAt it
				// skips right ones, then clicks the first answer left. For example, wrongAt 2
				// answers questions 0 and 1 correctly, answers 2 wrongly, and stops.
				if (right == (n == wrongAt)) continue;
				p.Run("click Answer_" + i, "wait 1.2");
				break;
			}
			if (n == wrongAt) return;
		}
	}

	[Fact]
	public void QuizAllRightOpensTheHammondDoorForGood()
	{
		Player p = Gallery();
		ToFrontDoors(p);
		p.Run(TapIcon("HammondQuiz"), "wait 3", "click Button_StartQuiz");
		Assert.Equal(GameStateMachine.Menu, State);
		Answer(p);
		// All seven questions were answered correctly.
		Assert.Contains("label QuizMenuIphone(Clone)/AccessAccepted: Access granted", Labels(p));
		List<string> shown = p.Run("wait 2.5", "show");
		Assert.Contains("sound: HammondDoor", shown);
		Assert.False(Find("HammondDoor").GetComponent<BoxCollider>().enabled);
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.False(Shown("HammondQuiz"));
		// Kept on quitting (it was set without Save): the next run of the gallery finds the door open.
		p.Do("quit");
		// A plain Player skips Gallery's resets. The open door can only come from state kept
		// across the quit.
		p = new Player("Level28");
		Assert.False(Shown("HammondQuiz"));
		Assert.True(Find("HammondDoor").animation.IsPlaying("Hammond_Door_open"));
		Assert.False(Find("HammondDoor").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void QuizWrongAnswerDeniesAndBackCloses()
	{
		Player p = Gallery();
		ToFrontDoors(p);
		// The door itself leads to the quiz too.
		p.Run(TapAt(-2, 1.25f, 26), "wait 4", "click Button_StartQuiz");
		Answer(p, 2);
		List<UISprite> counters = Find("QuizMenuIphone(Clone)/QuizPanels/Counter").GetComponentsInChildren<UISprite>(true).ToList();
		p.Run("wait 1");
		Assert.Equal(new[] { "counter_ko", "counter_ko", "counter_ko", null, null, null, null }, counters.Select(c => c.spriteName));
		Assert.Contains("label QuizMenuIphone(Clone)/AccessDenied: Access denied", Labels(p));
		p.Run("wait 2.5");
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.True(Find("HammondQuiz").active);
		// The denied quiz stores no unlock pref.
		Assert.DoesNotContain("HammondDoorUnlocked=1", p.Do("prefs"));
		p.Run(TapIcon("HammondQuiz"), "wait 3", "click Button_QuizBack", "wait 0.5");
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.Null(Find("QuizMenuIphone(Clone)"));
	}

	[Fact]
	public void PurchaseAnsweredNotPurchasedKeepsTheDoorShut()
	{
		Player p = Gallery();
		ToFrontDoors(p);
		p.Run(TapIcon("ArtGalleryPurchase"), "wait 3");
		Assert.True(Find("PurchasePanelIphone").active);
		// With testAnswerPurchased false, as Gallery leaves it, the purchase is reported
		// cancelled.
		Assert.Contains("purchase: com.raldania.sgapp.gallery cancelled", p.Run("click Button_Buy", "wait 0.2", "show"));
		Assert.False(StoreKitEventListener.IsPurchasing);
		Assert.False(Find("PurchasePanelIphone").active);
		Assert.False(Find("ArtGalleryDoor").active);
		p.Run(TapAt(2, 1, 25.6f), "wait 3");
		Assert.True(Find("PurchasePanelIphone").active);
		Assert.Contains("purchase: restore cancelled", p.Run("click Button_Restore", "wait 0.2", "show"));
		Assert.False(StoreKitEventListener.IsPurchasing);
		p.Run(TapIcon("ArtGalleryPurchase"), "wait 3", "click Button_Cancel", "wait 0.5");
		Assert.False(Find("PurchasePanelIphone").active);
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.DoesNotContain("ArtGalleryDoorUnlocked=1", p.Do("prefs"));
	}

	[Fact]
	public void PurchasedOpensTheDoorAndTheNextLoadKeepsItOpen()
	{
		Player p = Gallery();
		ToFrontDoors(p);
		// The purchase answer is switched to bought before the buy click.
		IABAndroid.testAnswerPurchased = true;
		p.Run(TapIcon("ArtGalleryPurchase"), "wait 3", "click Button_Buy", "wait 0.5");
		Assert.False(StoreKitEventListener.IsPurchasing);
		Assert.True(Find("ArtGalleryDoor").active);
		Assert.Contains("ArtGalleryDoorUnlocked=1", p.Do("prefs"));
		p.Run(TapAt(2, 0, 25), "wait 4");
		Near(4, 1.5f, 26, Pos("DoorPanel"));
		Assert.False(Shown("ArtGalleryPurchase"));
		// Reloading the scene keeps the unlock: the purchase panel and the door panel stay hidden.
		Engine.Load("Level28");
		p.Run("wait 0.5");
		Assert.False(Shown("DoorPanel"));
		Assert.False(Shown("ArtGalleryPurchase"));
		Assert.True(Io("DanielTalk").enabled);
	}

	[Fact]
	public void BookOpensTurnsPagesWithinBoundsAndCloses()
	{
		Player p = Gallery();
		p.Run(TapIcon("Book"), "wait 5");
		Assert.Equal(GameStateMachine.Clip, State);
		BrataLix.MegaBook book = Find("BookModel").GetComponent<BrataLix.MegaBook>();
		// The open book starts at 20. Three page-downs add 20 each to reach 80, which hides
		// PageDown. One page-up brings it back to 60, and closing resets it to 0.
		Assert.Equal(20f, book.bookalpha, 1);
		List<string> shown = p.Do("show");
		Assert.Contains("active HUD/BookBackPanel/Button_BookBack", shown);
		Assert.Contains("active HUD/Button_PageDown", shown);
		Assert.DoesNotContain("active HUD/Button_PageUp", shown);
		p.Run("click Button_PageDown", "wait 1", "click Button_PageDown", "wait 1", "click Button_PageDown", "wait 1");
		Assert.Equal(80f, book.bookalpha, 1);
		shown = p.Do("show");
		Assert.Contains("active HUD/Button_PageUp", shown);
		Assert.DoesNotContain("active HUD/Button_PageDown", shown);
		p.Run("click Button_PageUp", "wait 1");
		Assert.Equal(60f, book.bookalpha, 1);
		p.Run("click Button_BookBack", "wait 2");
		Assert.Equal(GameStateMachine.Walk, State);
		Assert.Equal(0f, book.bookalpha);
	}

	[Fact]
	public void DanielTalksInTurnAfterHisWelcome()
	{
		// The unlock pref is set before the scene starts, and DanielTalk is already enabled.
		Player p = Gallery(() => PlayerPrefs.SetInt("ArtGalleryDoorUnlocked", 1));
		Assert.True(Io("DanielTalk").enabled);
		p.Run("tap 0.82 0.38");
		Until(p, () => State == GameStateMachine.Clip);
		// The welcome runs before the repeated talks, so the test waits up to 25 seconds for Walk
		// to return.
		Until(p, () => State == GameStateMachine.Walk, 25);
		string[] said = new string[2];
		UILabel subs = Find("Subtitles").GetComponent<UILabel>();
		for (int i = 0; i < 2; i++) {
			p.Run("wait 1");
			p.Run(TapIcon("DanielTalk"));
			Until(p, () => subs.text != "");
			said[i] = subs.text;
			Assert.False(Io("DanielTalk").enabled);
			Until(p, () => subs.text == "");
			Assert.True(Io("DanielTalk").enabled);
		}
		// Two talks in a row show different lines.
		Assert.NotEqual(said[0], said[1]);
	}

	/// <summary>
	/// Incremented by the server threads through Interlocked, and shared by all tests. Callers take
	/// a snapshot and compare against it.
	/// </summary>
	static int served;

	// Serves one answer to every request (the teaser's host is pointed here through HTTP_PROXY).
	static HttpListener Serve(string body, out string address)
	{
		for (int port = new System.Random().Next(20000, 40000); ; port++) {
			HttpListener l = new HttpListener();
			l.Prefixes.Add("http://*:" + port + "/");
			try { l.Start(); } catch (Exception) { continue; }
			address = "http://127.0.0.1:" + port;
			// Every request gets the same body and is then closed. The thread ends when GetContext
			// throws, which happens once the caller disposes the listener. IsBackground keeps it
			// from holding the process open.
			new Thread(() => {
				while (l.IsListening) {
					try {
						HttpListenerContext c = l.GetContext();
						byte[] b = System.Text.Encoding.UTF8.GetBytes(body);
						c.Response.OutputStream.Write(b, 0, b.Length);
						c.Response.Close();
						Interlocked.Increment(ref served);
					} catch (Exception) { return; }
				}
			}) { IsBackground = true }.Start();
			return l;
		}
	}

	// Plays on (in real time too) until the server has answered, then a little more; returns what was shown.
	static List<string> AfterAnswer(Player p, int before)
	{
		List<string> shown = new List<string>();
		// Each round sleeps 25 milliseconds and plays 0.05 seconds. The loop stops 10 rounds after
		// the counter changes, or after 200 rounds in all, which is about 5 seconds of real time.
		for (int i = 0, after = 0; i < 200 && after < 10; i++) {
			Thread.Sleep(25);
			shown.AddRange(p.Run("wait 0.05", "show"));
			if (served != before) after++;
		}
		return shown;
	}

	[Fact]
	public void TeaserCountsDownAndOpensItsLinkOnlyBehindTheGate()
	{
		Player p = Gallery();
		string label = Labels(p).Single(l => l.StartsWith("label Gallery/TeaserPoster/TeaserCountdown/Countdown: "));
		// Days take at least two digits, followed by hours, minutes and seconds.
		Assert.Matches(@": \d{2,} : \d\d : \d\d : \d\d$", label);
		p.Run("wait 2");
		// The poster starts disabled, so the test enables it to reach the link.
		Assert.False(Io("TeaserPoster").enabled);
		Assert.False(IconShown("TeaserPoster"));
		string server;
		// The body has a leading space and a trailing newline, yet the shown URL is exact, so the
		// answer is trimmed before it is opened.
		using (HttpListener l = Serve(" https://video.example/teaser \n", out server)) {
			// HTTP_PROXY sends the request to the local server. The finally block clears it even
			// if an assertion fails.
			Environment.SetEnvironmentVariable("HTTP_PROXY", server);
			try {
				Io("TeaserPoster").enabled = true;
				p.Run("wait 1.5");
				int before = served;
				p.Run(TapIcon("TeaserPoster"));
				Assert.Contains("url: https://video.example/teaser", AfterAnswer(p, before));
				p.Run("wait 0.5");
				Assert.Equal(GameStateMachine.Walk, State);
			} finally { Environment.SetEnvironmentVariable("HTTP_PROXY", null); }
		}
	}

	[Fact]
	public void TeaserOpensOnlyAnAbsoluteHttpLink()
	{
		// Only bodies starting with http are opened. The ftp link, plain text and relative path
		// are not.
		foreach (string body in new[] { "http://video.example/teaser", "ftp://video.example/teaser", "see you soon", "/teaser.html" }) {
			Player p = Gallery();
			string server;
			using (HttpListener l = Serve(body, out server)) {
				OpenTeaserUrl teaser = new OpenTeaserUrl();
				teaser.url = server + "/teaser_url.txt";
				int before = served;
				// The coroutine runs on the scene's GameManager, because the OpenTeaserUrl created
				// here is not attached to an object.
				Find("GameManager").GetComponent<GameManager>().StartCoroutine(teaser.LaunchVideo());
				Assert.Equal(body.StartsWith("http"), AfterAnswer(p, before).Contains("url: " + body));
			}
		}
	}

	[Fact]
	public void ArcadeMachineStartsTheMinigolfLoaderOrCancels()
	{
		Player p = Gallery();
		p.Run(TapIcon("ArcadeMachine"), "wait 3");
		Assert.Equal(GameStateMachine.Menu, State);
		p.Run("click Button_MinigameCancel", "wait 0.5");
		Assert.Equal(GameStateMachine.Walk, State);
		p.Run(TapIcon("ArcadeMachine"), "wait 3", "click Button_FB");
		// The share button reports the callback with the player signed out, and it hides the
		// minigame panel.
		Assert.Contains("event: facebook callback=FBFinish flag=True signedin=False", p.Do("show"));
		Assert.False(Find("MinigamePanelIphone").active);
		p.Run("click Button_RewardOK", "wait 0.5");
		Assert.Equal(GameStateMachine.Walk, State);
		p.Run(TapIcon("ArcadeMachine"), "wait 3", "click Button_Start");
		Assert.Equal("loadSceneMinigolf", p.Scene());
	}

	[Fact]
	public void FacebookStandOpensItsPanel()
	{
		Player p = Gallery();
		p.Run(TapIcon("FacebookStand"), "wait 3");
		Assert.Contains("active HUD/FacebookPanel/Button_Facebook", p.Do("show"));
		// With FacebookDone set, the stand is inactive from the start.
		Gallery(() => PlayerPrefs.SetInt("FacebookDone", 1));
		Assert.False(Shown("FacebookStand"));
	}

	[Fact]
	public void ItemsFailOnAnUnknownRegionAndARepeatedLoad()
	{
		// Loading the unknown region "FR" throws NullReferenceException.
		Assert.Throws<NullReferenceException>(() => new ItemsDataBase().LoadFromFile("FR"));
		ItemsDataBase items = new ItemsDataBase();
		items.LoadFromFile("US");
		// A second load on the same instance throws ArgumentException.
		Assert.Throws<ArgumentException>(() => items.LoadFromFile("CA"));
	}
}
