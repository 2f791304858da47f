// The replicator mission: `replicators` played with the host's commands, and the rules under it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

public class ReplicatorTests
{
	static ReplicatorsManager M { get { return (ReplicatorsManager)Object.FindObjectOfType(typeof(ReplicatorsManager)); } }
	static ReplicatorController[] Reps { get { return (ReplicatorController[])Object.FindObjectsOfType(typeof(ReplicatorController)); } }
	static GameObject[] Clones(string name) { return Player.All().Where(g => g.name == name + "(Clone)").ToArray(); }
	static float Life { get { return M.lifeBar.fillAmount; } }
	static readonly FieldInfo speed = typeof(ReplicatorController).GetField("timeScale", BindingFlags.NonPublic | BindingFlags.Instance);

	// The mission as the level strip starts it: LoadLevelInfo holds level id `id`; DiffLevelID and XP as given.
	static Player Mission(int id = 3, int diff = 3, int xp = 0)
	{
		return Play.Start("replicators", () => {
			UnityEngine.Random.seed = 7;
			LoadLevelInfo info = new GameObject("LoadLevelInfo").AddComponent<LoadLevelInfo>();
			Object.DontDestroyOnLoad(info);
			info.LvlName = info.OldLvlName = "replicators";
			info.LvlID = info.OldLvlID = id;
			PlayerPrefs.SetInt("DiffLevelID", diff);
			PlayerPrefs.SetInt("PlayerExperience", xp);
		});
	}

	// Holds the mouse at the screen's centre (the aim's start) for that long.
	static void Fire(Player p, float seconds)
	{
		p.Do(FormattableString.Invariant($"drag 0.5 0.5 0.5 0.5 {seconds}"));
	}

	// Waits in steps of 0.1 s until the scene is no longer `replicators`; false if that takes over `seconds`.
	static bool Die(Player p, float seconds = 60)
	{
		for (int i = 0; i < seconds * 10 && Application.loadedLevelName == "replicators"; i++)
			p.Do("wait 0.1");
		return Application.loadedLevelName != "replicators";
	}

	static string Saved()
	{
		return File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH"), "PlayerPrefs.txt"));
	}

	[Fact]
	public void ReplicatorsComeRunAMoveJumpAtTheCameraAndHurt()
	{
		Player p = Mission();
		p.Run("wait 1.9");
		Assert.Empty(Reps);
		p.Run("wait 0.2");
		ReplicatorController r = Reps.Single();
		Assert.Contains("Replicator(Clone) (0.00, 0.00, 8.00) active", p.Do("where Replicator(Clone)"));
		p.Run("wait 0.5");
		AnimationState move = r.animation["Anim_Replicator_Move_0" + (r.attackType + 1)];
		Assert.True(move.enabled);
		Assert.InRange(move.time, 0.25f, 0.32f);	// at half speed at first
		p.Run("wait 4.6");	// the move has ended: the jump
		Assert.True(r.animation["Anim_Replicator_Jump_Start"].enabled || r.animation["Anim_Replicator_Jump_End"].enabled);
		Assert.True(r.transform.position.z < 8f);
		Assert.DoesNotContain("sound: ReplicatorHit", p.Do("show"));
		p.Run("wait 2");	// it has reached the camera
		Assert.False(r);
		Assert.Contains("sound: ReplicatorHit", p.Do("show"));
		Assert.Equal(0.9f, Life, 3);
		GameObject splat = Clones("damageReplicator").Single();
		Assert.Equal("Damage", splat.transform.parent.name);
		Assert.Equal(new Vector3(249, 256, 0), splat.transform.localScale);
		Assert.NotEqual(Vector3.zero, GameObject.Find("Camera3D").transform.position);	// shaking
		p.Run("wait 1");
		Assert.Empty(Clones("damageReplicator"));
		Assert.Equal(Vector3.zero, GameObject.Find("Camera3D").transform.position);
	}

	[Fact]
	public void HoldingTheMouseFiresAndDraggingAims()
	{
		Player p = Mission();
		Assert.Contains("label UI Root/HUD/PanHint: Slide to aim, hold to fire", p.Do("show"));
		p.Run("wait 2.1");
		Fire(p, 0.5f);
		List<string> shown = p.Do("show");
		Assert.Equal(4, shown.Count(l => l == "sound: Shot"));	// 0.2 s, then every 0.1 s
		Assert.DoesNotContain(shown, l => l.StartsWith("label UI Root/HUD/PanHint"));
		Assert.Empty(Reps);
		Assert.Equal(1, M.replicatorCounter);
		Assert.Equal(new Vector3(0, 0, 8), Clones("ReplicatorExplosion").Single(g => g.GetComponent<ParticleSystem>().isPlaying).transform.position);
		Assert.Equal(4, Clones("Impact").Count(g => g.transform.position == new Vector3(0, 0, 29.5f)));

		// Dragging a tenth of the screen moves the aim a fifth (and the release frame repeats the last step, as
		// TouchControl2 keeps the finger then); the weapon turns to it; shots hit the wall there.
		p.Run("drag 0.5 0.5 0.6 0.5 0.2");
		Assert.InRange(M.aimIcon.relativeOffset.x, 0.7f, 0.74f);
		Assert.Equal(-0.5f, M.aimIcon.relativeOffset.y, 3);
		Vector3 at = M.weaponDir.position + M.weaponDir.forward * 10f;
		Assert.True(at.x > M.weaponDir.position.x + 1f);
		Fire(p, 0.3f);
		Assert.Contains(Clones("Impact"), g => g.transform.position.x > 5f && g.transform.position.z == 29.5f);
		p.Run("wait 4.9");
		Assert.DoesNotContain(p.Do("show"), l => l.StartsWith("label UI Root/HUD/PanHint"));
		p.Run("wait 0.2");
		Assert.Contains("label UI Root/HUD/PanHint: Slide to aim, hold to fire", p.Do("show"));
	}

	[Fact]
	public void AtNoLifeTheResultsShowTheReplicatorsBannerThroughLoading()
	{
		Player p = Play.Start("SelectLevel", () => { PlayerPrefs.SetInt("DiffLevelID", 3); PlayerPrefs.SetInt("PlayerExperience", 50); });
		p.Run("tap 0.53 0.5", "wait 1");
		Assert.Equal("replicators", p.Scene());
		Assert.True(Die(p));
		Assert.Contains("scene: loading", p.Do("show"));
		p.Run("wait 1");
		List<string> shown = p.Do("show");
		Assert.Contains("scene: EndLevel", shown);
		Assert.Contains("label UI Root/Banner_Replicators: Bonus mission cleared!", shown);
		Assert.DoesNotContain(shown, l => l.Contains("tauri_"));	// under 45 s: no medal
		Assert.Contains("DiffLevelID=4", p.Do("prefs"));
		Assert.Contains("PlayerExperience=50", p.Do("prefs"));
		Assert.Contains("DiffLevelID=i:4", Saved());
	}

	// Spawns: every 2 s, then every 1.5 s after a minute; all 14 moves come; a steady fire at the gate shoots
	// every one down (most in the very frame they come, before their Start).
	[Fact]
	public void ReplicatorsComeFasterAfterAMinuteInAllFourteenMoves()
	{
		Player p = Mission();
		var seen = new HashSet<ReplicatorController>();
		var times = new List<float>();
		var kinds = new HashSet<int>();
		Engine.SetMouse(512, 384, true);
		for (int f = 0; f < 130 * 30; f++) {
			Engine.Frame();
			ReplicatorController[] reps = Reps;
			if (M.replicatorCounter + reps.Length > times.Count)
				times.Add(Time.timeSinceLevelLoad);
			Assert.Equal(times.Count, M.replicatorCounter + reps.Length);
			foreach (ReplicatorController r in reps.Where(seen.Add))
				kinds.Add(r.attackType);
		}
		Assert.Equal(30 + 46, times.Count);
		for (int i = 1; i < times.Count; i++)
			Assert.Equal(times[i] < 61 ? 2f : 1.5f, times[i] - times[i - 1], 1);
		Assert.Equal(Enumerable.Range(0, 14), kinds.OrderBy(k => k));
		Assert.Equal(1f, Life);
		Assert.DoesNotContain(p.Do("show"), l => l.Contains("Exception"));
	}

	// Each replicator is faster (survival time / 35, within 0.5..3) and needs more hits (one more every 40 s).
	[Theory]
	[InlineData(2, 0.5f, 1)]
	[InlineData(39.9f, 1.14f, 1)]
	[InlineData(40, 1.143f, 2)]
	[InlineData(100, 2.857f, 3)]
	[InlineData(200, 3f, 6)]
	public void LaterReplicatorsAreFasterAndTougher(float time, float speedFactor, int hits)
	{
		Mission();
		ReplicatorController r = ((GameObject)Object.Instantiate(Engine.Prefab("Replicator"))).GetComponent<ReplicatorController>();
		r.InitReplicator(time);
		Assert.Equal(speedFactor, (float)speed.GetValue(r), 2);
		Assert.Equal(hits, r.damageCounter);
	}

	// The end: each threshold passed (45, 90, 180 s) is a medal and 100 XP; DiffLevelID is never lowered.
	[Theory]
	[InlineData(100, "True True False", 200)]
	[InlineData(181, "True True True", 300)]
	public void TheTimeSurvivedGivesMedalsAndExperience(float hold, string medals, int xp)
	{
		Player p = Mission(3, 9, 40);
		Fire(p, hold);
		Assert.Equal(1f, Life);
		Assert.True(Die(p, 30));
		Assert.Equal(LoadLevelInfo.LevelState.Replicators, LoadLevelInfo.GetLvlState());
		Assert.Equal(medals, LoadLevelInfo.GetTauri_0() + " " + LoadLevelInfo.GetTauri_1() + " " + LoadLevelInfo.GetTauri_2());
		Assert.Contains("PlayerExperience=i:" + (40 + xp), Saved());
		Assert.Contains("DiffLevelID=i:9", Saved());
		p.Run("wait 5");
		List<string> shown = p.Do("show");
		Assert.Contains("label UI Root/Banner_Replicators: Bonus mission cleared!", shown);
		Assert.Equal(xp / 100, shown.Count(l => l.StartsWith("label UI Root/TauriPanel/tauri_")));
	}
}
