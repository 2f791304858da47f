// Close combat: test3/test4 played with the host's commands, and the rules under them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Fsm = HutongGames.PlayMaker.Fsm;

public class CombatTests
{
	/// <summary>
	/// Gives the viewport step of each swipe type 0 to 7, with y growing upward. Type 2
	/// (up_to_down) is (0, -1) and type 7 (bottomLeft_To_upRight) is (1, 1), the same eight
	/// directions that SwipeDirection's cases check.
	/// </summary>
	static readonly int[] Dx = { 1, 1, 0, -1, -1, -1, 0, 1 }, Dy = { 0, -1, -1, -1, 0, 1, 1, 1 };
	/// <summary>
	/// The index is the enemy's swipe type and the value is the player's. Each entry keeps the
	/// swing's horizontal step and reverses its vertical one, so 1 is answered by 7 and 3 by 5. The
	/// exception is 6, which is answered by 6. ParryTable shows that either vertical swipe parries
	/// 2 or 6.
	/// </summary>
	static readonly int[] Parry = { 0, 7, 6, 5, 4, 3, 6, 1 };	// the swipe that parries each enemy swing

	/// <summary>
	/// Looked up on every use, so after a reload or a second Level call it returns the manager of
	/// the scene now running.
	/// </summary>
	static CloseCombatManager M { get { return (CloseCombatManager)UnityEngine.Object.FindObjectOfType(typeof(CloseCombatManager)); } }
	static CloseCombatController Ctl(string who) { return GameObject.Find(who).GetComponent<CloseCombatController>(); }
	static Fsm Graph(string who) { return GameObject.Find(who).GetComponent<PlayMakerFSM>().Fsm; }
	/// <summary>
	/// Null when no object of that name exists, so polls made while a character is gone compare
	/// false instead of throwing.
	/// </summary>
	static string State(string who) { return GameObject.Find(who) == null ? null : Graph(who).ActiveStateName; }
	static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	/// <summary>
	/// True only when one line of the show output equals the given text exactly.
	/// </summary>
	static bool Shown(Player p, string line) { return p.Do("show").Contains(line); }

	// A drag across the screen in the direction of that swipe type.
	static string Drag(int s)
	{
		// Starts 0.2 behind the screen centre and ends 0.2 past it along Dx, Dy. For s = 2 it
		// drags from (0.5, 0.7) down to (0.5, 0.3). Invariant formatting keeps a point as the
		// decimal separator whatever the machine's culture.
		return FormattableString.Invariant($"drag {0.5f - 0.2f * Dx[s]} {0.5f - 0.2f * Dy[s]} {0.5f + 0.2f * Dx[s]} {0.5f + 0.2f * Dy[s]} 0.1");
	}

	// A level started as the level strip starts it (LoadLevelInfo set), with these PlayerPrefs.
	static Player Level(int id, string scene = "test3", bool survival = false, params string[] prefs)
	{
		// The setup sets the statics again on every call, so a run doesn't inherit the seed or
		// enemyAttackState from an earlier test. Seed 11 makes the random draws repeatable; Qte
		// sets its own seed after the start.
		return Play.Start(scene, () => {
			UnityEngine.Random.seed = 11;
			CloseCombatManager.enemyAttackState = -1;
			LoadLevelInfo info = new GameObject("LoadLevelInfo").AddComponent<LoadLevelInfo>();
			// Kept through the scene load, so FightALevel can start in the loading scene and still
			// reach test3 with its level id.
			UnityEngine.Object.DontDestroyOnLoad(info);
			// The name is test3 even when the scene is loading or test4, so only the id and state
			// tell levels apart.
			info.LvlName = info.OldLvlName = "test3";
			info.LvlID = info.OldLvlID = id;
			info.LvlState = survival ? LoadLevelInfo.LevelState.Survival : LoadLevelInfo.LevelState.Failed;
			// Each pref is "key=value" with an integer value; a value that isn't an integer makes
			// int.Parse throw.
			foreach (string kv in prefs)
				PlayerPrefs.SetInt(kv.Split('=')[0], int.Parse(kv.Split('=')[1]));
		});
	}

	/// <summary>
	/// Waits in 0.03 s steps, at most seconds × 30 of them, so the game time waited is 0.9 ×
	/// seconds (the default 30 gives 27 s). done() is checked once more after the last wait, so a
	/// condition met on that step still counts.
	/// </summary>
	static bool Until(Player p, Func<bool> done, float seconds = 30)
	{
		for (int f = 0; f < seconds * 30 && !done(); f++)
			p.Do("wait 0.03");
		return done();
	}

	// Plays as a player: parries every wind-up, strikes the stunned enemy (hit), presses the QTE buttons (qte).
	static bool Fight(Player p, Func<bool> done, bool hit = true, bool qte = true, float seconds = 120)
	{
		// Each poll does at most one thing, in this order: parry, strike, or click the QTE
		// buttons. done is checked first, so nothing more is sent once it holds.
		return Until(p, () => {
			if (done())
				return true;
			string e = State("Jaffa"), me = State("Tealc");
			// Swipe types 8 and above have no entry in Parry, so they are not answered.
			if (e == "attack_basic_prep" && me == "Idle" && (int)Ctl("Jaffa").swipeType < 8)
				p.Do(Drag(Parry[(int)Ctl("Jaffa").swipeType]));
			else if (hit && (e == "stunned" || e == "hurt" || e == "parry done") && (me == "Idle" || me == "attack_parryDone"))
				p.Do(Drag(0));
			else if (qte)
				foreach (string b in new[] { "QTE_0", "QTE_1", "QTE_2" })
					if (Player.Clickable(b) != null)
						p.Do("click " + b);
			// Returning false keeps Until polling; Until's result rests on done() alone.
			return false;
		}, seconds);
	}

	static bool InCombat(Player p)
	{
		// Waits until the manager is in Combat, the player is idle and Pause can be clicked,
		// within Until's default limit.
		return Until(p, () => M.combatState == CombatState.Combat && State("Tealc") == "Idle" && Player.Clickable("Pause") != null);
	}

	static bool WindUp(Player p)
	{
		// The enemy's wind-up with the player idle is the moment at which Fight answers with a
		// parry.
		return Until(p, () => State("Jaffa") == "attack_basic_prep" && State("Tealc") == "Idle");
	}

	[Fact]
	public void FightALevel()
	{
		// Starts in the loading scene. LoadLevelInfo carries id 4 into test3, which must load
		// within 2 s of polling.
		Player p = Level(4, "loading", false, "PlayerExperience_Health=5");
		Assert.True(Until(p, () => Application.loadedLevelName == "test3", 2));
		Assert.Contains("label UI/Tier: Rank 4", p.Run("wait 1", "show"));
		// Undefended, the enemy's strike lowers the player's bar.
		Assert.True(InCombat(p));
		// No input has been sent yet, so the drop in the bar is expected from an undefended enemy
		// strike.
		Assert.True(Until(p, () => GameObject.Find("PlayerLife").GetComponent<UIFilledSprite>().fillAmount < 1, 10));
		// A swipe at the guarding enemy hits for 1.
		Assert.True(Until(p, () => State("Jaffa") == "idle" && State("Tealc") == "Idle"));
		// Drag(0) is a left_to_right swipe; against the guarding enemy it takes exactly 1 life.
		p.Do(Drag(0));
		Assert.True(Until(p, () => M.lifeEnemy == M.maxLifeEnemy - 1, 2));
		Assert.True(GameObject.Find("EnemyLife").GetComponent<UIFilledSprite>().fillAmount < 1);
		Assert.True(Shown(p, "label UI/LowDamageText: Low damage"));
		// Dodges away from the strike (arrow key, then button), a held block, a parry.
		foreach (string how in new[] { "key {0}Arrow 1", "hold Dodge{0} 1", "hold Block 1.2", "parry" }) {
			Assert.True(WindUp(p));
			float life = M.lifePlayer;
			int s = (int)Ctl("Jaffa").swipeType;
			p.Do(how == "parry" ? Drag(Parry[s]) : string.Format(how, s >= 3 && s <= 5 ? "Left" : "Right"));
			// The parry ends the loop before the life check; the asserts below check its slow
			// motion and the enemy's parry done state.
			if (how == "parry")
				break;
			Assert.Equal(life, M.lifePlayer);
		}
		// Two dodges (arrow key and button) and one block come from the loop above.
		Assert.Equal(2, CloseCombatManager.statsDodges);
		Assert.Equal(1, CloseCombatManager.statsBlocks);
		Assert.Equal("5", Label("BlockCount"));
		Assert.Equal(1, CloseCombatManager.statsParried);
		Assert.Equal(0.05f, Time.timeScale);
		Assert.Equal("parry done", State("Jaffa"));
		Assert.True(Shown(p, "label UI/AttackText: Attack!"));
	}

	[Fact]
	public void WinAndLose()
	{
		// With attack upgraded to 30, Fight is expected to finish level 1 within its 120 s.
		Player p = Level(1, "test3", false, "PlayerExperience_attack=30");
		Assert.True(Fight(p, () => Application.loadedLevelName != "test3"));
		Assert.True(Shown(p, "scene: loading"));
		Assert.Equal("EndLevel", LoadLevelInfo.GetLvlName());
		Assert.Equal(LoadLevelInfo.LevelState.Win, LoadLevelInfo.GetLvlState());
		Assert.Equal(300, PlayerPrefs.GetInt("PlayerExperience", 0));	// the kill, full life, no blocks
		// Winning level 1 moves DiffLevelID on to level 2.
		Assert.Equal(2, PlayerPrefs.GetInt("DiffLevelID", 0));
		Assert.True(Until(p, () => Application.loadedLevelName == "EndLevel", 2));

		// Level 8 is played with no input, so the player is expected to fall within 60 s.
		// DiffLevelID stays at the 8 set beforehand, and no XP is stored.
		p = Level(8, "test3", false, "DiffLevelID=8");
		Assert.True(Until(p, () => Application.loadedLevelName != "test3", 60));
		Assert.Equal(LoadLevelInfo.LevelState.Failed, LoadLevelInfo.GetLvlState());
		Assert.False(LoadLevelInfo.GetTauri_0() || LoadLevelInfo.GetTauri_2());
		Assert.Equal(8, PlayerPrefs.GetInt("DiffLevelID", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerExperience", 0));
		Assert.True(Until(p, () => Application.loadedLevelName == "EndLevel", 2));
	}

	[Fact]
	public void PauseStatsRestartAndBack()
	{
		Player p = Level(1);
		Assert.True(InCombat(p));
		p.Do("click Pause");
		// Pausing sets timeScale to 0, so the enemy state read now is expected to be unchanged
		// after 2 s.
		string enemy = State("Jaffa");
		List<string> shown = p.Run("wait 2", "show");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(enemy, State("Jaffa"));
		Assert.Contains("active UI/PausePanel/PauseAnchor/PauseMenu/Resume", shown);
		Assert.False(GameObject.Find("CombatLoop1").audio.isPlaying || GameObject.Find("CombatLoop2").audio.isPlaying);
		// Opening Stats moves the panel to x 0; Close moves it back to x -2048.
		Assert.StartsWith("StatsPanel (0.00,", p.Run("click Stats", "wait 1", "where StatsPanel")[3]);
		Assert.StartsWith("StatsPanel (-2048.00,", p.Run("click Close", "wait 1", "where StatsPanel")[3]);
		p.Do("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown(p, "active UI/PausePanel/PauseAnchor/PauseMenu/Resume"));
		// Restart goes through the loading scene back to test3. Back from a normal level asks for
		// SelectLevel, while Survival shows that it asks for MainMenu there.
		p.Run("click Pause", "click Restart");
		Assert.True(Shown(p, "scene: loading"));
		Assert.True(Until(p, () => Application.loadedLevelName == "test3", 2));
		Assert.True(InCombat(p));
		p.Run("click Pause", "click Back");
		Assert.Equal("SelectLevel", LoadLevelInfo.GetLvlName());
		Assert.True(Shown(p, "scene: loading"));
	}

	[Fact]
	public void StatsFromUpgradesAndLevel()
	{
		Player p = Level(7, "test3", false, "PlayerExperience_Health=3", "PlayerExperience_shield=2", "PlayerExperience_attack=4", "PlayerExperience_defense=2");
		CloseCombatManager m = M;
		// One array compares player life, player damage, enemy life and enemy damage at once, with
		// the int fields widened to float.
		Assert.Equal(new[] { 186, 17.5f, 170, 45 }, new[] { m.maxLifePlayer, m.playerDamage, m.maxLifeEnemy, m.enemyDamage });
		Assert.True(InCombat(p));
		List<string> shown = p.Run("click Pause", "show");
		Assert.Contains("label UI/Interface/BlockCount: 9", shown);
		Assert.Contains("label UI/PausePanel/PauseAnchor/PauseMenu/StatsPanel/StatsAttack: Level 4", shown);
		Assert.Contains("label UI/PausePanel/PauseAnchor/PauseMenu/StatsPanel/StatsShields: Level 2", shown);

		p = Level(11, "test3", false, "PlayerExperience_defense=30");
		Assert.Equal(420, M.maxLifeEnemy);	// a boss level
		Assert.Equal(5, M.enemyDamage);	// floored
	}

	[Theory]
	[InlineData(0.2f, 0, SwipeType.left_to_right)]
	[InlineData(0.2f, -0.2f, SwipeType.upLeft_to_bottomRight)]
	[InlineData(0, -0.2f, SwipeType.up_to_down)]
	[InlineData(-0.2f, -0.2f, SwipeType.topRight_to_bottomLeft)]
	[InlineData(-0.2f, 0, SwipeType.right_to_left)]
	[InlineData(-0.2f, 0.2f, SwipeType.bottomRight_to_upLeft)]
	[InlineData(0, 0.2f, SwipeType.down_to_up)]
	[InlineData(0.2f, 0.2f, SwipeType.bottomLeft_To_upRight)]
	[InlineData(0.2f, 0.12f, SwipeType.bottomLeft_To_upRight)]	// 59 degrees from up: the sector that wraps
	[InlineData(0.03f, 0.03f, SwipeType.none)]	// too short
	public void SwipeDirection(float dx, float dy, SwipeType expected)
	{
		Level(1);
		// CheckSwipes is fed through TouchControl2's static finger state, set here by hand. The
		// new swipeDone array starts all false, and one finger in the Moved phase has moved from
		// the centre by (dx, dy).
		TouchControl2.swipeDone = new bool[10];
		TouchControl2.nFingers = 1;
		TouchControl2.fingers[0] = new TouchMouse2 { phase = TouchPhase.Moved, startPositionViewport = new Vector2(0.5f, 0.5f), positionViewport = new Vector2(0.5f + dx, 0.5f + dy) };
		Assert.Equal(expected, Ctl("Tealc").CheckSwipes());
	}

	[Fact]
	public void ParryTable()
	{
		Player p = Level(1);
		Assert.True(WindUp(p));
		CloseCombatManager m = M;
		Ctl("Tealc").swipeType = SwipeType.none;	// the swipe judged is the one given
		// Of the 64 pairs, only Parry[e] parries each swing, plus swipe 2 against the vertical
		// swings 2 and 6.
		for (int e = 0; e < 8; e++) {
			Ctl("Jaffa").swipeType = (SwipeType)e;
			for (int s = 0; s < 8; s++)
				Assert.Equal(s == Parry[e] || (e == 2 || e == 6) && s == 2, m.CanParry((SwipeType)s));
		}
		Ctl("Jaffa").swipeType = SwipeType.left_to_right;
		// specialActive 2 and 100 both stop a parry that would otherwise succeed; -1 restores the
		// normal case.
		foreach (int special in new[] { 2, 100 }) {
			CloseCombatManager.specialActive = special;
			Assert.False(m.CanParry(SwipeType.left_to_right));
		}
		CloseCombatManager.specialActive = -1;
		// In the tutorial only the parry stages 3 to 5 count, and a parry moves it on.
		CloseCombatManager.isTutorial = true;
		CloseCombatManager.tutorialID = 2;
		Assert.False(m.CanParry(SwipeType.left_to_right));
		CloseCombatManager.tutorialID = 3;
		Assert.True(m.CanParry(SwipeType.left_to_right));
		Assert.Equal(4, CloseCombatManager.tutorialID);
		CloseCombatManager.isTutorial = false;
		// Once the enemy has left its wind-up for attack, the same correct swipe no longer
		// parries.
		Assert.True(Until(p, () => State("Jaffa") == "attack"));
		Assert.False(m.CanParry(SwipeType.left_to_right));
	}

	[Fact]
	public void DodgeBlockAndDamageRules()
	{
		Player p = Level(9);
		Assert.True(InCombat(p));
		CloseCombatManager m = M;
		Fsm me = Graph("Tealc");
		CloseCombatController enemy = Ctl("Jaffa");
		// Sends StartAgain and StartCombat first, so the player's graph is back in combat before
		// the event that puts it into the dodge or block state under test.
		Action<string> state = e => { me.Event("StartAgain"); me.Event("StartCombat"); me.Event(e); };
		// A strike is dodged to the side it ends on (vertical ones either way), else it costs full damage.
		for (int e = 0; e < 8; e++)
			foreach (string side in new[] { "Left", "Right" }) {
				state("Dodge" + side);
				// counterDodges is cleared each time, so these 16 dodges never open the counter
				// window checked next.
				CloseCombatManager.counterDodges = 0;
				enemy.swipeType = (SwipeType)e;
				m.lifePlayer = m.maxLifePlayer;
				m.EnemyDoDagame();
				// Right dodges swings 0, 1, 2, 6 and 7, and Left dodges 2 to 6. For example, e = 4
				// (right_to_left) is dodged only to the Left, while e = 2 is dodged either way.
				bool dodged = side == "Right" ? e < 3 || e > 5 : e >= 2 && e <= 6;
				Assert.Equal(dodged ? m.maxLifePlayer : m.maxLifePlayer - m.enemyDamage, m.lifePlayer);
			}
		// The fourth dodge in a row opens the slow-motion counter window.
		CloseCombatManager.counterDodges = 0;
		// timeScale must still be 1 before each of the four dodged strikes; only after the fourth
		// does it drop to 0.05.
		for (int i = 0; i < 4; i++) {
			Assert.Equal(1, Time.timeScale);
			state("DodgeRight");
			enemy.swipeType = SwipeType.left_to_right;
			m.EnemyDoDagame();
		}
		Assert.Equal(0.05f, Time.timeScale);
		Assert.True(CloseCombatManager.dodgingTime);
		// Slow motion and the window are reset by hand, so the block checks run at normal speed.
		Time.timeScale = 1;
		CloseCombatManager.dodgingTime = false;
		// Blocks are free up to enemy level 1, then cost level/4 each (2 at level 9); with none left the hit lands.
		foreach (int level in new[] { 1, 9, 9, 9, 9 }) {
			m.enemyLevel = level;
			string before = Label("BlockCount");
			state("Block");
			m.lifePlayer = m.maxLifePlayer;
			m.EnemyDoDagame();
			// Waits one step before the label is read; the assert then expects it to show the
			// count after this block.
			p.Do("wait 0.03");
			// The level 1 block leaves the count unchanged, and each level 9 block takes 2 until
			// the label reads 0. From then on the block no longer keeps the player's life full.
			Assert.Equal(before == "0" ? "0" : (int.Parse(before) - (level > 1 ? 2 : 0)).ToString(), Label("BlockCount"));
			Assert.Equal(before == "0", m.lifePlayer < m.maxLifePlayer);
		}
		// With the blocks used up, BlockOff is expected to be active at the origin.
		Assert.Equal("BlockOff (0.00, 0.00, 0.00) active", p.Do("where BlockOff")[1]);
		// The player's hit: 1 on a guarding enemy, a stun in the counter window, full damage on a stunned enemy.
		Assert.True(Until(p, () => State("Jaffa") == "attack"));
		// The enemy is attacking, not stunned, so a plain hit takes 1. With dodgingTime on, the
		// next hit only stuns, and a hit on the stunned enemy takes playerDamage.
		float life = m.lifeEnemy;
		m.PlayerDoDamage();
		Assert.Equal(life - 1, m.lifeEnemy);
		CloseCombatManager.dodgingTime = true;
		m.PlayerDoDamage();
		Assert.Equal("stunned", State("Jaffa"));
		Assert.Equal(life - 1, m.lifeEnemy);
		m.PlayerDoDamage();
		Assert.Equal("hurt", State("Jaffa"));
		Assert.Equal(life - 1 - m.playerDamage, m.lifeEnemy);
	}

	// Level 3 has two enemies: ten dodges for the bonus; the boss of level 5 fights alone: five.
	[Theory]
	[InlineData(3, true, 0, 10, 0, 400, 4)]
	[InlineData(3, false, 1, 9, 7, 100, 7)]
	[InlineData(5, true, 0, 5, 0, 400, 6)]
	public void WinBookkeeping(int level, bool fullLife, int blocks, int dodges, int diff, int xp, int newDiff)
	{
		// Starts with 100 XP saved and the given DiffLevelID, then calls EndGame(true) directly
		// instead of fighting.
		Level(level, "test3", false, "PlayerExperience=100", "DiffLevelID=" + diff);
		// The dodge bonus needs 10 dodges on level 3 and 5 on boss level 5. The third row's 5
		// dodges reach it; the second row's 9 don't.
		int needed = level == 5 ? 5 : 10;
		CloseCombatManager m = M;
		if (!fullLife)
			m.lifePlayer -= 1;
		CloseCombatManager.statsBlocks = blocks;
		CloseCombatManager.statsDodges = dodges;
		m.EndGame(true);
		Assert.Equal(LoadLevelInfo.LevelState.Win, LoadLevelInfo.GetLvlState());
		Assert.Equal(new[] { fullLife, blocks == 0, dodges >= needed }, new[] { LoadLevelInfo.GetTauri_0(), LoadLevelInfo.GetTauri_1(), LoadLevelInfo.GetTauri_2() });
		Assert.Equal(needed, LoadLevelInfo.GetTauri_2_Dodges());
		Assert.Equal("EndLevel", LoadLevelInfo.GetLvlName());
		UnityEngine.StandIn.Engine.Reset();	// saved: read back from the file
		Assert.Equal(xp, PlayerPrefs.GetInt("PlayerExperience", 0));
		// A DiffLevelID of 0 moves to level + 1 (4 after level 3, 6 after level 5); the row that
		// starts at 7 keeps 7.
		Assert.Equal(newDiff, PlayerPrefs.GetInt("DiffLevelID", 0));
	}

	[Fact]
	public void Tutorial()
	{
		Player p = Level(0);
		string[] hints = { "DodgeRight: Dodge right!", "DodgeLeft: Dodge left!", "Block: Hold block!", "Swipe: Swipe up or down!", "SwipeLeft: Swipe left!", "SwipeRight: Swipe right!" };
		// Each move answers the hint with the same index: the arrow keys for the dodges, a held
		// block, then Drag(2), Drag(4) and Drag(0) for the three swipe hints.
		string[] moves = { "key RightArrow 1", "key LeftArrow 1", "hold Block 1.5", Drag(2), Drag(4), Drag(0) };
		for (int i = 0; i < 6; i++) {
			// Each stage waits for pauseTutorial. The enemy must still be winding up after a
			// second, and the move must advance tutorialID within 5 s without costing life.
			Assert.True(Until(p, () => CloseCombatManager.pauseTutorial));
			p.Do("wait 1");	// play stays paused at the hint
			Assert.Equal("attack_basic_prep", State("Jaffa"));
			Assert.True(Shown(p, "label UI/Hint" + hints[i]));
			p.Do(moves[i]);
			Assert.True(Until(p, () => CloseCombatManager.tutorialID == i + 1, 5));
			Assert.Equal(M.maxLifePlayer, M.lifePlayer);
		}
		// Stage 6: the parried enemy stays stunned until struck four times; then the whole interface is back.
		Assert.True(Shown(p, "label UI/HintAttack: Swipe to hit the stunned enemy!"));
		// Strikes only, with no QTE clicks, until isTutorial turns off within 10 s.
		Assert.True(Fight(p, () => !CloseCombatManager.isTutorial, true, false, 10));
		List<string> shown = p.Do("show");
		Assert.Contains("active UI/Interface/DodgeLeft", shown);
		Assert.Contains("label UI/Interface/BlockCount: 6", shown);
		Assert.DoesNotContain("label UI/HintAttack: Swipe to hit the stunned enemy!", shown);
		// The swipe hint turns with the strike: a rising one points the other way from a falling one.
		Transform hint = GameObject.Find("ParryParticles").transform;
		M.StartTutoParticles(SwipeType.up_to_down);
		Quaternion down = hint.rotation;
		M.StartTutoParticles(SwipeType.down_to_up);
		Assert.Equal(180, Quaternion.Angle(down, hint.rotation), 1);
	}

	[Fact]
	public void Survival()
	{
		// Level 0 in the survival state starts at Tier 1 instead of the tutorial.
		Player p = Level(0, "test3", true, "PlayerExperience_attack=30");
		List<string> shown = p.Do("show");
		Assert.Contains("label UI/Tier: Tier 1", shown);
		Assert.Contains("label UI/Survival: Survival", shown);
		// Winning the first fight moves to Tier 2 with a 140-life enemy.
		Assert.True(Fight(p, () => M.labelTier.text == "Tier 2"));
		Assert.False(CloseCombatManager.isTutorial);
		Assert.Equal(140, M.maxLifeEnemy);
		// Undefended, the player falls: EndLevel in the survival state; below tier 5 only the kill's XP.
		Assert.True(Until(p, () => Application.loadedLevelName != "test3", 90));
		Assert.Equal(LoadLevelInfo.LevelState.Survival, LoadLevelInfo.GetLvlState());
		Assert.Equal("EndLevel", LoadLevelInfo.GetLvlName());
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerExperience", 0));

		// Back from survival asks for MainMenu, not SelectLevel as it does in a normal level.
		p = Level(0, "test3", true);
		Assert.True(InCombat(p));
		p.Run("click Pause", "click Back");
		Assert.Equal("MainMenu", LoadLevelInfo.GetLvlName());
	}

	[Theory]
	[InlineData(8, 0)]
	[InlineData(10, 100)]
	[InlineData(30, 200)]
	[InlineData(60, 300)]
	public void SurvivalXpByTier(int enemyLevel, int xp)
	{
		Level(0, "test3", true);
		M.enemyLevel = enemyLevel;
		// EndGame(false) is the loss. XP stays 0 below enemy level 10, then is 100, 200 and 300
		// from levels 10, 30 and 60, and Tauri_0 is set from level 10 on.
		M.EndGame(false);
		Assert.Equal(xp, PlayerPrefs.GetInt("PlayerExperience", 0));
		Assert.Equal(enemyLevel >= 10, LoadLevelInfo.GetTauri_0());
	}

	[Fact]
	public void Qte()
	{
		Player p = Level(1);
		UnityEngine.Random.seed = 12;	// the QTE comes in 1 parry of 21: this seed draws it first
		// Fight neither strikes nor clicks here, so the QTE buttons are left for the loop below.
		Assert.True(Fight(p, () => State("Jaffa") == "QTE", false, false, 300));
		float life = M.lifeEnemy;
		// The buttons are clicked in order 0, 1, 2 as each becomes clickable; the three hits take
		// 3 × playerDamage.
		for (int i = 0; i < 3; i++) {
			Assert.True(Until(p, () => Player.Clickable("QTE_" + i) != null, 5));
			p.Do("click QTE_" + i);
		}
		Assert.True(Until(p, () => M.combatState == CombatState.BreakQTE, 5));
		Assert.Equal(life - 3 * M.playerDamage, M.lifeEnemy);
		Assert.Equal(1, PlayerPrefs.GetInt("QteTutoDone", 0));
		// Once the QTE is known, a missed button plays the lose cinematic.
		p = Level(1, "test3", false, "QteTutoDone=1");
		UnityEngine.Random.seed = 12;
		Assert.True(Fight(p, () => State("Jaffa") == "QTE", false, false, 300));
		life = M.lifeEnemy;
		Assert.True(Until(p, () => M.combatState == CombatState.BreakQTE, 10));
		Assert.Equal(life, M.lifeEnemy);
		Assert.True(Shown(p, "sound: qte_fail"));
	}

	[Fact]
	public void RibbonTapTap()
	{
		// Health 60 keeps the player alive through up to 150 s of waiting for each ribbon loop;
		// the same run serves both tap counts.
		Player p = Level(5, "test3", false, "PlayerExperience_Health=60");
		foreach (int taps in new[] { 15, 16 }) {
			Assert.True(Until(p, () => State("Jaffa") == "ribbon loop", 150));
			Assert.True(Shown(p, "label UI/TapTap: Tap tap!"));
			float life = M.lifePlayer;
			// 15 taps lose the ribbon and cost 2 × enemyDamage; 16 taps win it with no damage.
			for (int i = 0; i < taps; i++)
				p.Do("tap 0.5 0.5");
			Assert.True(Until(p, () => M.combatState == CombatState.RibbonEnd, 3));
			Assert.Equal(taps > 15 ? life : life - 2 * M.enemyDamage, M.lifePlayer);
			Assert.True(Shown(p, taps > 15 ? "sound: ribbon_win" : "sound: ribbon_lose"));
		}
	}

	[Fact]
	public void GhoaulBlasts()
	{
		Player p = Level(5, "test3", false, "PlayerExperience_Health=60");
		Assert.True(Until(p, () => State("Jaffa") == "ghoaul attack", 150));
		float life = M.lifePlayer;
		int dodges = CloseCombatManager.statsDodges;
		ParticleSystem fire = GameObject.Find("FireGhoaul").GetComponent<ParticleSystem>();
		// Four blasts. Each is expected at FireLeft, FireRight or FireCenter according to the
		// enemy's swipe type, and is dodged with LeftArrow for energy_right and RightArrow
		// otherwise, the centre included. Every dodge counts in statsDodges.
		for (int i = 0; i < 4; i++) {
			Assert.True(Until(p, () => fire.isPlaying, 3));
			SwipeType s = Ctl("Jaffa").swipeType;
			Assert.Equal(GameObject.Find(s == SwipeType.energy_left ? "FireLeft" : s == SwipeType.energy_right ? "FireRight" : "FireCenter").transform.position, fire.transform.position);
			p.Do(s == SwipeType.energy_right ? "key LeftArrow 0.7" : "key RightArrow 0.7");
		}
		Assert.Equal(life, M.lifePlayer);
		Assert.Equal(dodges + 4, CloseCombatManager.statsDodges);
	}

	[Fact]
	public void FastForward()
	{
		// FastForward shows only once an enemy dies. Each click skips one step, from DieJaffa to
		// NewEnemyCinematic and then to EnterCinematic.
		Player p = Level(2, "test4", false, "PlayerExperience_attack=30");
		Assert.False(Shown(p, "active UI/FastForward"));
		Assert.True(Fight(p, () => M.combatState == CombatState.DieJaffa));
		Assert.True(Shown(p, "active UI/FastForward"));
		p.Do("click FastForward");
		Assert.Equal(CombatState.NewEnemyCinematic, M.combatState);
		p.Do("click FastForward");
		Assert.Equal(CombatState.EnterCinematic, M.combatState);
		// The level's last enemy comes armoured.
		Assert.Equal(230, M.maxLifeEnemy);
		Assert.EndsWith(") active", p.Do("where ArmorJaffa")[1]);
	}

	[Fact]
	public void EnemyLookAndSounds()
	{
		Player p = Level(5);
		// Level 5's enemy uses the Ghoaul model, with the staff parented to its dummy and the
		// normal model inactive.
		Assert.EndsWith(") active", p.Do("where GhoaulJaffa")[1]);
		Assert.EndsWith(") inactive", p.Do("where NormalJaffa")[1]);
		Assert.Equal("GhoaulDummy", GameObject.Find("Staff").transform.parent.name);
		// The presentation clip's events (0.9 to 2 s) play the swing sound four times.
		Assert.Equal(4, p.Run("wait 2.5", "show").Count(l => l.StartsWith("sound: swipe_")));
	}

	[Theory]
	[InlineData(2, "0 2 4")]
	[InlineData(4, "0 1 2 4")]
	[InlineData(7, "0 1 2 3 4 5 6 7")]
	[InlineData(13, "0 1 2 3 4 5 6 7 8 9 10")]
	[InlineData(5, "0 2 4 11 12")]	// bosses
	[InlineData(11, "0 1 2 3 4 5 6 7 8 9 10 11 12")]
	public void AttackBagByLevel(int level, string ids)
	{
		Level(level);
		// Draws 300 attack ids under Level's seed 11 and compares the distinct ones, sorted and
		// space-separated. The boss levels 5 and 11 add ids 11 and 12.
		Assert.Equal(ids, string.Join(" ", new SortedSet<int>(Enumerable.Range(0, 300).Select(i => M.GetAttackID()))));
	}
}
