/*
 * Drives the menu scenes (main menu, level strip, options, loading and the results screen) through
 * host commands and checks which scene loads and what level context LoadLevelInfo holds. End
 * builds the results screen as a finished level would reach it, setting the level state, medals,
 * level id and unlock and XP prefs before EndLevel starts; Cards returns the strip's cards in
 * level order. Scene changes pass through the loading scene, so the tests wait 0.6 s after a
 * button before reading the new scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MenuTests
{
	// EndLevel as a level's end leaves it: the level context set (and kept across loads by a frame), prefs set.
	static Player End(LoadLevelInfo.LevelState state, int id, int unlocked, bool t0 = false, bool t1 = false, bool t2 = false, int xp = 0)
	{
		return Play.Start("EndLevel", () => {
			PlayerPrefs.SetInt("DiffLevelID", unlocked);
			PlayerPrefs.SetInt("PlayerExperience", xp);
			LoadLevelInfo.SetLvlState(state);
			LoadLevelInfo.SetTauri(t0, t1, t2, 0);
			LoadLevelInfo.SetPlayableLevel("test4", id);
			LoadLevelInfo.LoadPlayableLevel();
			Engine.Frame();
		});
	}

	static SelectLevelObject[] Cards()
	{
		// FindObjectsOfType has no set order, so sorting by levelID makes index i the i-th card.
		return Object.FindObjectsOfType<SelectLevelObject>().OrderBy(c => c.levelID).ToArray();
	}

	[Fact]
	public void MainMenuOpensCreditsOptionsTheStripSurvivalAndTheFrontMenu()
	{
		Player p = Play.Start("MainMenu");
		Assert.DoesNotContain("label UI Root/CreditsPanel/Label: Credits", p.Run("show"));
		// The credits label exists only between Button_Credits and Button_CloseCredits.
		Assert.Contains("label UI Root/CreditsPanel/Label: Credits", p.Run("click Button_Credits", "show"));
		Assert.DoesNotContain("label UI Root/CreditsPanel/Label: Credits", p.Run("click Button_CloseCredits", "show"));
		p.Run("click Button_Options");
		Assert.Equal("options_menu", p.Scene());
		p.Run("click Button_Back", "click Button_Start", "wait 0.1");
		Assert.Equal("SelectLevel", p.Scene());
		// Survival passes through loading with state Survival and ends in test3 with level id 0.
		p.Run("click Button_Back", "click Button_Survival");
		Assert.Equal("loading", p.Scene());
		Assert.Equal(LoadLevelInfo.LevelState.Survival, LoadLevelInfo.GetLvlState());
		p.Run("wait 0.6");
		Assert.Equal("test3", p.Scene());
		Assert.Equal(0, LoadLevelInfo.GetLvlID());
		p = Play.Start("MainMenu");
		// A fresh main menu's Back button leads to SpecialMenu.
		p.Run("click Button_Back", "wait 0.1");
		Assert.Equal("SpecialMenu", p.Scene());
	}

	[Fact]
	public void TheStripShowsCardsDragsBetweenItsEndsAndATapOnAnUnlockedOneLoadsItsLevel()
	{
		// DiffLevelID 3 gives five cards: levels 0 to 2 finished, 3 current and 4 locked.
		Player p = Play.Start("SelectLevel", () => PlayerPrefs.SetInt("DiffLevelID", 3));
		var show = p.Run("wait 0.1", "show");
		Assert.Equal(5, Cards().Length);
		Assert.Contains("label UI Root/Panel/Grid/LevelCard(Clone)/Title: Bonus Mission!", show);
		Assert.Equal(3, show.Count(l => l.EndsWith("/Mark_Finished: Finished")));
		Assert.Single(show, l => l.EndsWith("/Mark_Locked: Locked"));

		p.Run("tap 0.84 0.5", "wait 1");        // card 4, locked
		Assert.Equal("SelectLevel", p.Scene());
		p.Run("tap 0.53 0.5");                  // card 3, the bonus mission
		Assert.Equal("loading", p.Scene());
		// Starting the bonus mission from the strip records state Failed with id 3.
		Assert.Equal(LoadLevelInfo.LevelState.Failed, LoadLevelInfo.GetLvlState());
		Assert.Equal(3, LoadLevelInfo.GetLvlID());
		p.Run("wait 0.6");
		Assert.Equal("replicators", p.Scene());

		// With eight cards the strip drags between its ends; a drag alone loads nothing, a tap replays the tutorial.
		p = Play.Start("SelectLevel", () => PlayerPrefs.SetInt("DiffLevelID", 6));
		p.Run("wait 0.1");
		SelectLevelObject[] cards = Cards();
		// Scales a card's world x by 384 so the two ends read as plus and minus 352.
		System.Func<int, float> pixelX = i => cards[i].transform.position.x * 384;
		Assert.Equal(352, pixelX(7), 0);
		// A leftward drag leaves card 7 where it was, as the strip already rests at that end.
		p.Run("drag 0.9 0.5 0.2 0.5 0.5");
		Assert.Equal(352, pixelX(7), 0);
		// Three rightward drags bring card 0 to the opposite end without loading any level.
		p.Run("drag 0.2 0.5 0.9 0.5 0.5", "drag 0.2 0.5 0.9 0.5 0.5", "drag 0.2 0.5 0.9 0.5 0.5");
		Assert.Equal("SelectLevel", p.Scene());
		Assert.Equal(-352, pixelX(0), 0);
		Assert.Contains("log: SET LEVEL ID 0", p.Run("tap 0.15 0.5", "show"));
		Assert.Equal("loading", p.Scene());
		p.Run("wait 0.6");
		Assert.Equal("test3", p.Scene());

		p = Play.Start("SelectLevel");
		p.Run("wait 0.1", "click Button_Back");
		Assert.Equal("MainMenu", p.Scene());
	}

	[Fact]
	public void LoadingWaitsHalfASecondThenLoadsTheNamedLevelKeepingTheContext()
	{
		// The context is set as a level would before loading: scene EndLevel, id 2.
		Player p = Play.Start("loading", () => {
			LoadLevelInfo.SetPlayableLevel("EndLevel", 2);
			LoadLevelInfo.LoadPlayableLevel();
			Engine.Frame();
		});
		Assert.False(Object.FindObjectOfType<LoadLevelManager>().bgTexture.enabled);
		// Still loading at 0.4 s and EndLevel by 0.6 s, so the switch falls between.
		p.Run("wait 0.4");
		Assert.Equal("loading", p.Scene());
		p.Run("wait 0.2");
		Assert.Equal("EndLevel", p.Scene());
		Assert.Equal(2, LoadLevelInfo.GetLvlID());
		// The context object survives the load with no duplicate.
		Assert.Single(Object.FindObjectsOfType<LoadLevelInfo>());
	}

	[Fact]
	public void OptionsSpendXPOnUpgradesAndSetTheVolume()
	{
		// The volume is global, so it is set before start for the label to read (0.8 shows as 80)
		// and put back to 1 at the end.
		AudioListener.volume = 0.8f;
		Player p = Play.Start("options_menu", () => {
			PlayerPrefs.SetInt("PlayerExperience", 250);
			PlayerPrefs.SetInt("PlayerExperience_shield", 3);
		});
		var show = p.Run("wait 0.1", "show");
		Assert.Contains("label UI Root/Shield/Cost: -300XP", show);
		Assert.Contains("label UI Root/VolumeSlider/VolumeLabel: 80", show);

		// Health costs 100 at level 1: the first plus leaves 150 XP and raises it to level 2 with
		// a next cost of 200. Button_Plus_1 is refused with an error line, which Run collects
		// rather than stopping.
		show = p.Run("click Button_Plus_0", "click Button_Plus_1", "wait 0.1", "show");
		Assert.Contains("error: no active object Button_Plus_1 with an enabled collider", show);
		Assert.Contains("label UI Root/Experience: 150", show);
		Assert.Contains("label UI Root/Health/Level: Level 2", show);
		Assert.Contains("label UI Root/Health/Cost: -200XP", show);
		// The purchase is written to PlayerPrefs.txt at once, integers stored as i:value.
		string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		Assert.Contains("PlayerExperience=i:150", saved);
		Assert.Contains("PlayerExperience_Health=i:2", saved);
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerExperience_shield", 1));

		// The slider sets the listener volume directly and the label shows it as a percentage.
		Assert.Contains("label UI Root/VolumeSlider/VolumeLabel: 25", p.Run("slider VolumeSlider 0.25", "show"));
		Assert.Equal(0.25f, AudioListener.volume);
		AudioListener.volume = 1f;
		p.Run("click Button_Back");
		Assert.Equal("MainMenu", p.Scene());
	}

	[Fact]
	public void ResultsShowTheBannerTheMedalsThenTheButtons()
	{
		// A win on level 4 with medals 0 and 2 and 300 XP.
		Player p = End(LoadLevelInfo.LevelState.Win, 4, 6, true, false, true, 300);
		var show = p.Run("show");
		Assert.Contains("label UI Root/Banner_Cleared: Level cleared!", show);
		// At first only the cleared banner shows: medal 1 never does, and no buttons yet.
		Assert.DoesNotContain(show, l => l.Contains("Banner_Failed") || l.Contains("tauri_1") || l.Contains("Button_Home"));

		// By 1.4 s medal 0 has landed with its XP label, impact sound and particles, but medal 2
		// has not.
		show = p.Run("wait 1.4", "show");
		Assert.Contains("label UI Root/TauriPanel/extraXP_0: +100 XP", show);
		Assert.DoesNotContain("label UI Root/TauriPanel/extraXP_2: +100 XP", show);
		Assert.Contains("sound: impactScreen", show);
		Assert.True(GameObject.Find("HitParticles_0").GetComponent<ParticleSystem>().isPlaying);

		// A tap skips the rest: medal 2 shows and the buttons appear.
		show = p.Run("tap 0.5 0.5", "wait 0.1", "show");
		Assert.Contains("label UI Root/TauriPanel/extraXP_2: +100 XP", show);
		Assert.Contains("active UI Root/ButtonsPanel/Button_Next", show);

		// Stats hides banner and medals; defense bought from 300 XP leaves 200, so it costs 100 at
		// level 1.
		show = p.Run("click Button_Stats", "wait 0.1", "click Button_Plus_3", "wait 0.1", "show");
		Assert.DoesNotContain(show, l => l.Contains("Banner_") || l.Contains("TauriPanel"));
		Assert.Contains("label UI Root/StatsPanel/Defense/Level: Level 2", show);
		Assert.Contains("label UI Root/StatsPanel/Experience: 200", show);
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerExperience_defense", 1));

		// Home after a normal level goes through loading to the level strip.
		p.Run("click Button_Home");
		Assert.Equal("loading", p.Scene());
		p.Run("wait 0.6");
		Assert.Equal("SelectLevel", p.Scene());
	}

	[Fact]
	public void CardTextsMarksAndTypesFollowTheLevelId()
	{
		Play.Start("SelectLevel", () => PlayerPrefs.SetInt("DiffLevelID", 5)).Run("wait 0.1");
		SelectLevelObject[] c = Cards();
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6 }, c.Select(x => x.levelID));
		string[] texts = c.Select(x => x.title.text + "|" + x.secondTitle.text + "|" + x.description.text).ToArray();
		Assert.Equal("Tutorial|Tutorial|Learn combat skills!", texts[0]);
		Assert.Equal("Rank 1|Defeat one enemy!|A Jaffa is entering through the door", texts[1]);
		Assert.Equal("Rank 2|Defeat 2 enemies!|Enemies are entering through the door", texts[2]);
		Assert.Equal("Bonus Mission!||Replicators are coming through the stargate, defeat them with the machine gun!", texts[3]);
		Assert.Equal("Rank 4|Defeat 3 enemies!|Enemies are entering through the door", texts[4]);
		Assert.Equal("Boss combat||A Goa'uld is coming, defeat him!", texts[5]);
		Assert.Equal("Rank 6|Defeat one enemy!|A Jaffa is entering through the door", texts[6]);
		// levelType reads 0 for the tutorial and boss cards and 5 for the bonus mission.
		Assert.Equal(new[] { 0, 5, 0 }, new[] { c[0].levelType, c[3].levelType, c[5].levelType });
		Assert.All(c.Take(5), x => Assert.True(x.mark_finished.active && !x.mark_current.active && !x.isLocked));
		Assert.True(c[5].mark_current.active && !c[5].mark_finished.active && !c[5].isLocked);
		Assert.True(c[6].mark_locked.active && !c[6].mark_current.active && c[6].isLocked);

		// At most 15 levels back; the strip shifts so that the last card sits at the right edge.
		Play.Start("SelectLevel", () => PlayerPrefs.SetInt("DiffLevelID", 20)).Run("wait 0.1");
		// The first card is 20 - 15 = 5 and the strip runs one past 20 to 21, making 17 cards.
		Assert.Equal(Enumerable.Range(5, 17), Cards().Select(x => x.levelID));
		Assert.Equal(-4768f, GameObject.Find("Grid").transform.localPosition.x);
	}

	[Fact]
	public void AnUpgradeCostingAllTheXPIsAllowedAndThenEveryButtonIsRefused()
	{
		// A failed level 0 with exactly 100 XP, spent whole on the health upgrade.
		Player p = End(LoadLevelInfo.LevelState.Failed, 0, 0, xp: 100);
		p.Run("tap 0.5 0.5", "wait 0.1", "click Button_Stats", "wait 0.1", "click Button_Plus_0", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerExperience", -1));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerExperience_Health", 1));
		// At 0 XP all four plus buttons are refused, each printing an error, and the XP stays 0.
		var clicks = p.Run("click Button_Plus_0", "click Button_Plus_1", "click Button_Plus_2", "click Button_Plus_3");
		Assert.Equal(4, clicks.Count(l => l.StartsWith("error: no active object")));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerExperience", -1));
	}

	[Fact]
	public void NextRetryAndHomeLoadWhatTheLevelCalls()
	{
		// After level 2 comes 3, the bonus mission; after 4 comes 5, the boss (test3).
		Player p = End(LoadLevelInfo.LevelState.Win, 2, 5);
		p.Run("tap 0.5 0.5", "wait 0.1", "click Button_Next", "wait 0.6");
		Assert.Equal("replicators", p.Scene());
		Assert.Equal(3, LoadLevelInfo.GetLvlID());
		// Next after level 4 loads the boss scene with id 5.
		p = End(LoadLevelInfo.LevelState.Win, 4, 5);
		p.Run("tap 0.5 0.5", "wait 0.1", "click Button_Next", "wait 0.6");
		Assert.Equal("test3", p.Scene());
		Assert.Equal(5, LoadLevelInfo.GetLvlID());

		// Retry plays the same level again.
		p = End(LoadLevelInfo.LevelState.Failed, 4, 5);
		p.Run("tap 0.5 0.5", "wait 0.1", "click Button_Retry", "wait 0.6");
		Assert.Equal("test4", p.Scene());
		Assert.Equal(4, LoadLevelInfo.GetLvlID());

		// No next level on the last unlocked one, nor in survival, where Home goes straight to the menu.
		p = End(LoadLevelInfo.LevelState.Win, 5, 5);
		// Level 5 with 5 unlocked is the last, so no Next button.
		Assert.DoesNotContain("active UI Root/ButtonsPanel/Button_Next", p.Run("tap 0.5 0.5", "wait 0.1", "show"));
		p = End(LoadLevelInfo.LevelState.Survival, 0, 5);
		var show = p.Run("tap 0.5 0.5", "wait 0.1", "show");
		// Survival results carry their own banner.
		Assert.Contains("label UI Root/Banner_Survival: Survival over", show);
		Assert.DoesNotContain("active UI Root/ButtonsPanel/Button_Next", show);
		p.Run("click Button_Home");
		Assert.Equal("MainMenu", p.Scene());
	}
}
