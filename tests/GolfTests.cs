/*
 * Drives the minigolf scene through the host's text commands and checks the game's fields, visible
 * objects, sounds and saved prefs. Each test starts a fresh scene through Play.Start, optionally
 * seeding PlayerPrefs in a setup action, and Golf then clicks Start and a mode button. Shoot
 * chains the three Ball clicks (start force, stop force, stop direction) with the waits that
 * decide where the ball lands, and Ball adds the click that skips to the next ball. Results are
 * read back through GolfGame's public fields, the printed `show` lines and the prefs listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The minigolf, played through loadSceneMinigolf and GolfMinigame with the host's commands.
// On the scene's course a force meter stopped after 1.2 s with the direction meter at 0.3 s hits the centre,
// after 0.85 s off the centre, after 0.2 s the ball falls short.
public class GolfTests
{
	/// <summary>
	/// Force-meter wait times for Shoot, kept as strings because they are spliced straight into
	/// "wait" commands.
	/// </summary>
	const string Centre = "1.2", Off = "0.85", Short = "0.2";

	/// <summary>
	/// Looked up afresh on every use, so after a scene reload (as with new Player) it reads the new
	/// GolfGame rather than a stale one.
	/// </summary>
	static GolfGame G { get { return UnityEngine.Object.FindObjectOfType<GolfGame>(); } }
	/// <summary>
	/// Matches the exact name, so clones must be asked for with their "(Clone)" suffix; gives null
	/// when nothing matches.
	/// </summary>
	static GameObject Find(string name) { return Player.All().FirstOrDefault(g => g.name == name); }
	/// <summary>
	/// False both for a missing object and for an inactive one; callers cannot tell those apart
	/// through it.
	/// </summary>
	static bool Shown(string name) { GameObject go = Find(name); return go != null && go.active; }
	/// <summary>
	/// DeltaAngle maps the 0..360 euler yaw into -180..180, so 355 degrees reads as -5 and a turn
	/// to the left is negative.
	/// </summary>
	static float Yaw { get { return Mathf.DeltaAngle(0, Find("FireArrow").transform.eulerAngles.y); } }

	static Player Golf(string mode = null, Action setup = null)
	{
		Player p = Play.Start("GolfMinigame", setup);
		// Without a mode the caller gets the scene still on its start panel.
		if (mode != null)
			p.Run("click Start", "click " + mode);
		return p;
	}

	// Force, direction, swing; returns what `show` prints once the ball has landed (before the 2 s wait ends).
	static List<string> Shoot(Player p, string force, string before = "0")
	{
		// Because Run concatenates every command's output, the list also holds whatever the clicks
		// and waits printed. `before` delays the first click, which on hard modes lets the
		// sweeping target move first.
		return p.Run("wait " + before, "click Ball", "wait " + force, "click Ball", "wait 0.3", "click Ball", "wait 2.5", "show");
	}

	// A shot, then the ball button skips the wait to the next ball (or the round's end).
	static void Ball(Player p, string force) { Shoot(p, force); p.Do("click Ball"); }

	/// <summary>
	/// A prefix of "score" matches both the scoreLife and the scoreForever keys.
	/// </summary>
	static string[] Prefs(Player p, string key) { return p.Do("prefs").Where(l => l.StartsWith(key)).ToArray(); }
	/// <summary>
	/// Keeps only the score-table labels and takes the text after ": ", giving the table's values
	/// in listing order.
	/// </summary>
	static string[] Table(List<string> show) { return show.Where(l => l.StartsWith("label UI Root/ScoreGUI/Score")).Select(l => l.Split(": ")[1]).ToArray(); }

	[Fact]
	public void GolfFromSpecialMenuPicksEachModeAndReturns()
	{
		Assert.Equal("Loading...", ((GameObject)Resources.Load("LoadingPanelPre")).GetComponentInChildren<UILabel>().text);
		Player p = Play.Start("SpecialMenu");
		p.Run("click Golf", "wait 0.1");
		Assert.Equal("GolfMinigame", p.Scene());
		List<string> shown = p.Do("show");
		Assert.Contains("active UI Root/StartPanel/Start", shown);
		Assert.DoesNotContain("active UI Root/Ball", shown);
		p.Do("click Start");
		// Each tuple is a mode button, the GameMode it must set and whether it is a hard variant;
		// one scene covers all four because each pass ends by pausing back to the mode panel.
		foreach (var (mode, game, hard) in new[] { ("Normal", GameMode.lifes, false), ("NormalHard", GameMode.lifes, true),
				("Endless", GameMode.forever, false), ("EndlessHard", GameMode.forever, true) }) {
			shown = p.Run("click " + mode, "wait 1", "show");
			Assert.Equal(game, G.gameMode);
			Assert.Contains("active UI Root/Ball", shown);
			Assert.Contains("active UI Root/ArrowButtons/MoveLeft", shown);
			Assert.DoesNotContain("active UI Root/Return", shown);
			// The fifth ball icon shows only in the lifes modes.
			Assert.Equal(game == GameMode.lifes, Shown("BallIcon5"));
			// Only hard modes move the target before any bull's-eye.
			Assert.Equal(hard, Vector3.Distance(Find("BullsEyeBase").transform.position, new Vector3(14, 2.3f, 0)) > 0.1f);
			// The pause panel must show the last chosen mode's button, which is also what lets the
			// next pass click a mode.
			Assert.Contains("active UI Root/SelectModePanel/" + mode, p.Run("click Pause", "show"));
		}
		// Return, hidden while a mode is played, is reachable here because the last pass ended on
		// the pause panel.
		p.Run("click Return", "wait 0.1");
		Assert.Equal("SpecialMenu", p.Scene());
	}

	[Fact]
	public void ArrowsAimThenMetersAndSwingFireTheBallUnderGravity()
	{
		Player p = Golf("Normal");
		p.Do("hold MoveLeft 0.5");
		Assert.InRange(Yaw, -5.7f, -4.6f);
		p.Do("hold MoveRight 3");
		// At the half-second rate of roughly 10 degrees per second, three seconds would carry the
		// arrow from about -5 to about 26 degrees, so an exact 13 shows the turn stops at a limit.
		Assert.Equal(13f, Yaw, 2);
		p.Do("click Ball");
		// The first Ball click swaps the aiming arrows for the force meter, so the aim can no
		// longer change.
		Assert.True(Shown("ForceMeter") && !Shown("ArrowButtons"));
		p.Do("wait 1");
		Assert.InRange(G.currentForcePercent, 0.4f, 0.45f);
		// The fill follows the force by lerp, e.g. a force of 0.42 gives 0.57 + 0.32 * 0.42 ≈
		// 0.704.
		Assert.Equal(Mathf.Lerp(0.57f, 0.89f, G.currentForcePercent), Find("ForceFill").GetComponent<UIFilledSprite>().fillAmount, 4);
		float force = G.currentForcePercent;
		// The second click freezes the force; 0.3 s into the direction meter it is unchanged.
		p.Run("click Ball", "wait 0.3");
		Assert.Equal(force, G.currentForcePercent);
		Assert.InRange(Find("DirectionArrow").transform.position.x, -15f, 15f);
		p.Do("click Ball");
		// The third click hides the button and every meter and starts the swing, but does not
		// launch the ball at once.
		Assert.False(Shown("Ball") || Shown("ForceMeter") || Shown("FillDirection"));
		Assert.True(Find("Daniel").animation.IsPlaying("Golf_Swing"));
		GolfBall ball = UnityEngine.Object.FindObjectOfType<GolfBall>();
		// Unfired at 0.8 s and fired by 1.1 s, so the launch, with its GolfHit sound, comes part
		// way through the swing.
		p.Do("wait 0.8");
		Assert.False(ball.isFired);
		List<string> shown = p.Run("wait 0.3", "show");
		Assert.True(ball.isFired);
		Assert.Contains(shown, l => l.StartsWith("sound: GolfHit"));
		Vector3 v = ball.rigidbody.velocity;
		Assert.True(v.x > 0 && v.y > 0 && v.z < 0, "v " + v);
		p.Do("wait 0.3");
		// After 0.3 s the vertical speed must have dropped by 2.6 to 3.3, which brackets gravity's
		// 9.81 * 0.3 ≈ 2.94.
		Assert.InRange(ball.rigidbody.velocity.y, v.y - 3.3f, v.y - 2.6f);
		// Aimed 13 degrees off, the ball flies past the target into the wall.
		Assert.Contains("label UI Root/Failed: Failed", p.Run("wait 1.5", "show"));
		Assert.True(Find("BallMarkerError(Clone)").transform.position.z < -2);
	}

	[Fact]
	public void BullsEyeScoresWithTextMarkerSoundsEasesTheLabelAndMovesTheTarget()
	{
		Player p = Golf("Normal");
		List<string> shown = Shoot(p, Centre);
		Assert.Contains("label UI Root/BullsEye: Bull's eye!", shown);
		Assert.Contains("sound: GolfBallStargate", shown);
		// The marker, less its 0.15 height offset, must lie within 0.8 of the target's start
		// point.
		Assert.InRange(Vector3.Distance(Find("BallMarker(Clone)").transform.position - new Vector3(0, 0.15f, 0), new Vector3(14, 2.3f, 0)), 0, 0.8f);
		Assert.Equal(1000, G.gameScore);
		// The label eases up to the score and never above it.
		List<int> eased = new List<int>();
		// Each sample is appended, so the last ScoreText line in the growing list is always the
		// newest.
		for (int i = 0; i < 10; i++) {
			shown.AddRange(p.Run("wait 0.1", "show"));
			eased.Add(int.Parse(shown.Last(l => l.StartsWith("label UI Root/IngameScore/ScoreText")).Split(": ")[1]));
		}
		Assert.True(eased[0] < 1000 && eased.Last() == 1000, string.Join(",", eased));
		// Equal to its sorted copy means the samples never go down.
		Assert.Equal(eased.OrderBy(x => x), eased);
		Assert.Contains("sound: GolfApplauseHigh", shown);
		p.Do("wait 2");
		// Two seconds on, the game is back at WaitToFire with the marker and banner gone.
		Assert.Equal(GolfStateMachine.WaitToFire, G.stateMachine);
		Assert.False(Shown("BallMarker(Clone)") || Shown("BullsEye"));
		Vector3 target = Find("BullsEyeBase").transform.position;
		Assert.NotEqual(new Vector3(14, 2.3f, 0), target);
		// In easy mode the moved target then stays put.
		p.Do("wait 2");
		Assert.Equal(target, Find("BullsEyeBase").transform.position);
	}

	// The score by landing and difficulty; on hard the target sweeps sideways, so the wait before the shot decides.
	[Theory]
	[InlineData("Normal", "0", Centre, 1000, "BullsEye: Bull's eye!", "BallMarker", "GolfApplauseHigh")]
	[InlineData("Endless", "0", Off, 200, "NiceShot: Nice shot", "BallMarker", "GolfApplauseLow")]
	[InlineData("Normal", "0", Short, 0, "Failed: Failed", "BallMarkerError", "GolfApplauseBoo")]
	[InlineData("NormalHard", "2", Centre, 2000, "BullsEye: Bull's eye!", "BallMarker", "GolfApplauseHigh")]
	[InlineData("EndlessHard", "3", Centre, 0, "NiceShot: Nice shot", "BallMarker", "GolfApplauseLow")]
	[InlineData("NormalHard", "3.5", Centre, 0, "Failed: Failed", "BallMarkerError", "GolfApplauseBoo")]
	public void ShotScoresByWhereItLands(string mode, string before, string force, int score, string text, string marker, string applause)
	{
		// Row by row: a bull's-eye is worth 1000 in normal and 2000 in hard, a nice shot 200 in
		// endless, while the late endless-hard shot scores 0 even though it reads Nice shot.
		Player p = Golf(mode);
		List<string> shown = Shoot(p, force, before);
		Assert.Contains("label UI Root/" + text, shown);
		Assert.True(Shown(marker + "(Clone)"));
		Assert.Equal(score, G.gameScore);
		// Landing and applause sounds can come after the first show, so one more second of output
		// is appended first.
		shown.AddRange(p.Run("wait 1", "show"));
		// A ball marker comes with the stargate sound, an error marker with the wall sound.
		Assert.Contains(marker == "BallMarker" ? "sound: GolfBallStargate" : "sound: GolfBallWall", shown);
		Assert.Contains("sound: " + applause, shown);
		// Exactly one marker of either kind exists after a shot.
		Assert.Single(Player.All(), g => g.name.StartsWith("BallMarker"));
	}

	[Fact]
	public void FiveBallsEndTheRoundSavingTheFiveBestAndTheNextStartReadsThem()
	{
		Player p = Golf("Normal", () => {
			int[] saved = { 300, 5000, 0, 700, 100 };
			for (int i = 0; i < 5; i++)
				PlayerPrefs.SetInt("scoreLife" + (i + 1), saved[i]);
			PlayerPrefs.SetInt("scoreForever1", 9000);
		});
		Ball(p, Centre);
		Ball(p, Short);
		// Each ball hides one icon from the top: after two balls icons 5 and 4 are gone while 3
		// still shows.
		Assert.False(Shown("BallIcon5") || Shown("BallIcon4"));
		Assert.True(Shown("BallIcon3"));
		Ball(p, Short);
		Ball(p, Short);
		// After four balls the round is still on, so no table yet.
		Assert.False(Shown("ScoreGUI"));
		// The fifth shot uses Shoot alone: the 2 s wait, not a click, brings up the table.
		Shoot(p, Short);
		List<string> shown = p.Run("wait 2", "show");
		// The new 1000 joins the saved 300, 5000, 0, 700, 100; sorted descending and cut to five,
		// the 0 drops out.
		Assert.Equal(new[] { "5000", "1000", "700", "300", "100" }, Table(shown));
		Assert.Contains("active UI Root/ScoreGUI/Continue", shown);
		Assert.DoesNotContain("active UI Root/Ball", shown);
		Assert.Equal(new[] { "scoreForever1=9000", "scoreForever2=0", "scoreForever3=0", "scoreForever4=0", "scoreForever5=0",
			"scoreLife1=5000", "scoreLife2=1000", "scoreLife3=700", "scoreLife4=300", "scoreLife5=100" }, Prefs(p, "score"));
		shown = p.Run("click Continue", "show");
		Assert.Contains("active UI Root/SelectModePanel/Normal", shown);
		Assert.False(Shown("ScoreGUI"));
		// The next start reads them back.
		new Player("GolfMinigame");
		Assert.Equal(new[] { 5000, 1000, 700, 300, 100 }, G.bestScoreLife);
		Assert.Equal(new[] { 9000, 0, 0, 0, 0 }, G.bestScoreForever);
	}

	[Fact]
	public void EndlessGoesOnPastFiveBallsUntilTheFirstMissAndShowsItsOwnTable()
	{
		// A seeded life score that the endless round must leave untouched.
		Player p = Golf("Endless", () => PlayerPrefs.SetInt("scoreLife1", 50));
		// Six nice shots at 200 each make 1200 and go one past the five balls of normal mode.
		for (int i = 0; i < 6; i++)
			Ball(p, Off);
		Assert.Equal(6, G.ballNumber);
		Assert.False(Shown("ScoreGUI") || Shown("BallIcon1"));
		// The first short shot ends the round; here the ball button skips straight to the table.
		Shoot(p, Short);
		p.Do("click Ball");
		// Only endless scores are listed: 1200, then zeros, since none were saved before.
		Assert.Equal(new[] { "1200", "0", "0", "0", "0" }, Table(p.Do("show")));
		Assert.Equal(new[] { "scoreForever1=1200", "scoreForever2=0" }, Prefs(p, "scoreForever").Take(2));
		Assert.Equal("scoreLife1=50", Prefs(p, "scoreLife1").Single());
	}

	[Fact]
	public void PauseAbandonsTheRoundUnsavedAndTheNextRoundStartsAfresh()
	{
		Player p = Golf("Normal");
		// One full ball and a second shot still showing its result, so the round has a score and a
		// marker when paused.
		Ball(p, Off);
		Shoot(p, Off);
		List<string> shown = p.Run("click Pause", "show");
		Assert.Contains("active UI Root/SelectModePanel/Normal", shown);
		Assert.Contains("active UI Root/Return", shown);
		Assert.DoesNotContain("active UI Root/Ball", shown);
		Assert.False(Shown("IngameScore") || Shown("NiceShot") || Shown("BallMarker(Clone)"));
		// No score key exists at all, so pausing wrote nothing.
		Assert.Empty(Prefs(p, "score"));
		p.Run("click Normal", "wait 0.5");
		// Picking Normal again resets the score, the ball count and the icons.
		Assert.Equal(0, G.gameScore);
		Assert.Equal(0, G.ballNumber);
		Assert.True(Shown("BallIcon5"));
		Assert.Contains("label UI Root/IngameScore/ScoreText: 0", p.Do("show"));
	}
}
