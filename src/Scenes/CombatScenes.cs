// The close-combat scenes test3 and test4 (they differ in CloseCombatManager.isNurse): Tealc and the
// Jaffa with their clips and PlayMaker graphs, the cameras, the sounds and the interface.
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using static SceneKit;

public static class CombatScenes
{
	/// <summary>
	/// Seven direction names that Clips splits on single spaces. The third and fourth names here
	/// differ from EnemyDirs ("Center" against "UP_to_DOWN", and "RightUP_LeftDOWN" without "to"),
	/// so player attack clips and NPC attack clips never share a direction name.
	/// </summary>
	const string PlayerDirs = "Left_to_Right LeftUP_to_RightDOWN Center RightUP_LeftDOWN Right_to_Left RightDOWN_to_LeftUP LeftDOWN_to_RightUP";
	const string EnemyDirs = "Left_to_Right LeftUP_to_RightDOWN UP_to_DOWN RightUP_to_LeftDOWN Right_to_Left RightDOWN_to_LeftUP LeftDOWN_to_RightUP";
	/// <summary>
	/// QTE step names shared by the camera, the player and the Jaffa cinematic clips. PlayerClips
	/// appends " LOSE", so only the player's Animation gets an extra "..._QTE_Tealc_LOSE" clip.
	/// </summary>
	const string Qte = "Push01 Push02 Push03 Normal01 Normal02 Normal03 End";

	public static void Test3()
	{
		Build(false);
	}

	public static void Test4()
	{
		Build(true);
	}

	/// <summary>
	/// Builds a whole combat scene from nothing and looks up nothing. Every object is created first
	/// and handed to its owners, and the closing block then gives CloseCombatManager all its
	/// references. Anything the manager needs must therefore be created before that block. Calling
	/// Build twice makes a second complete set.
	/// </summary>
	static void Build(bool nurse)
	{
		// The manager's object comes first (TouchControl2 reads the pointer before the graphs use it);
		// the manager itself is added last: Tealc's controller starts before it, and its Update reads
		// the dodge and block flags that the graphs raise earlier in the frame.
		GameObject root = Obj("CombatManager", null);
		root.AddComponent<TouchControl2>();
		root.AddComponent<AudioSource>();

		Transform center = Obj("CombatCenter", null).transform;
		// Both fighters are children of CombatCenter, placed on its z axis two units apart: the
		// player at -1 and the Jaffa at +1.
		GameObject tealc = Obj("Tealc", center, 0, 0, -1);
		GameObject tealcMesh = Obj("TealcMesh", tealc.transform);
		// The clips go on the TealcMesh child, not on the object that holds the controller and the
		// FSM. mainMesh is the controller's only link to them.
		PlayerClips(tealcMesh.AddComponent<Animation>());
		CloseCombatController player = tealc.AddComponent<CloseCombatController>();
		player.mainMesh = tealcMesh;
		player.staffSwipe = Add<WeaponTrail>("TealcTrail", tealcMesh.transform);
		player.staffSwipeB = Add<WeaponTrail>("TealcTrailB", tealcMesh.transform);
		// The FSM reference is kept so the block and dodge hold buttons can send their events
		// straight to this graph.
		PlayMakerFSM playerFsm = tealc.AddComponent<PlayMakerFSM>();
		PlayerGraph(playerFsm.Fsm);

		// The Jaffa: three variant meshes (each with its own clips and a dummy that holds the staff).
		GameObject jaffa = Obj("Jaffa", center, 0, 0, 1);
		CloseCombatController enemy = jaffa.AddComponent<CloseCombatController>();
		// The index order matters. Entries 0, 1 and 2 become the normal, armor and ghoaul fields
		// of both the controller and ShadowFollow, so the three lists must stay aligned.
		string[] kinds = { "Normal", "Armor", "Ghoaul" };
		GameObject[] meshes = new GameObject[3];
		Transform[] dummies = new Transform[3];
		for (int i = 0; i < 3; i++) {
			meshes[i] = Obj(kinds[i] + "Jaffa", jaffa.transform);
			EnemyClips(meshes[i].AddComponent<Animation>());
			// Each dummy sits one unit up in its own mesh's local space. That mesh's animation
			// therefore moves it, and the shadow and the controller follow whichever variant is in
			// use.
			dummies[i] = Obj(kinds[i] + "Dummy", meshes[i].transform, 0, 1, 0).transform;
		}
		enemy.normalJaffaMesh = meshes[0];
		enemy.armorJaffaMesh = meshes[1];
		enemy.ghoaulJaffaMesh = meshes[2];
		enemy.normalJaffaDummy = dummies[0];
		enemy.armorJaffaDummy = dummies[1];
		enemy.ghoaulJaffaDummy = dummies[2];
		// The staff hangs from the Jaffa object itself rather than from a variant mesh, so all
		// three variants share one staff and one pair of trails.
		enemy.varaMesh = Obj("Staff", jaffa.transform).transform;
		enemy.staffSwipe = Add<WeaponTrail>("StaffTrail", enemy.varaMesh);
		enemy.staffSwipeB = Add<WeaponTrail>("StaffTrailB", enemy.varaMesh);
		EnemyGraph(jaffa.AddComponent<PlayMakerFSM>().Fsm);
		// The shadow is parented to the combat center, not to the Jaffa, and is tied to the mesh
		// variants only through the three dummies.
		ShadowFollow shadow = Add<ShadowFollow>("Shadow", center);
		shadow.normalFollowDummy = dummies[0];
		shadow.armorFollowDummy = dummies[1];
		shadow.ghoaulFollowDummy = dummies[2];

		GameObject cams = Obj("Cameras", null);
		CameraController cc = cams.AddComponent<CameraController>();
		Animation ca = cams.AddComponent<Animation>();
		// Each Clips call adds blank clips of one length. For example, the second call turns the
		// seven Qte names into "Anim_Cinematic_QTE_Camera_Push01" through "..._End", each lasting
		// 1.5 seconds.
		Clips(ca, 2, "Anim_Cinematic_", "Presentation_Camera Break_Camera Nursing_JaffaEnter_Camera Stargate_JaffaEnter_Camera Player_Dead_Camera NPC_Dead_Camera NPC_Dead2_Camera QTE_Tealc_LOSE_CameraR QTE_Tealc_LOSE_CameraL");
		Clips(ca, 1.5f, "Anim_Cinematic_QTE_Camera_", Qte);
		Clips(ca, 1, "Anim_NPC_Attack_Ribbon_", "Win_Camera_Right_Attack Win_Camera_Right_Loop Win_Camera_Right_End Win_Camera_Left_Attack Win_Camera_Left_Loop Win_Camera_Left_End Lose_Camera_Right Lose_Camera_Left");
		Clips(ca, 0.5f, "Anim_Cameras_", "Player_Dodge_Left_Start Player_Dodge_Left_Idle Player_Dodge_Left_End Player_Dodge_Right_Start Player_Dodge_Right_Idle Player_Dodge_Right_End NPC_Move Shake_Strong Idle");
		cc.camera1 = Obj("Camera1", cams.transform);
		cc.camera2 = Obj("Camera2", cams.transform);
		cc.cameraCinematic = Obj("CameraCinematic", cams.transform);
		// The parry particle anchor is a root object, not a child of the cameras. The ParryHint
		// system is made under it.
		cc.parryParticles = Obj("ParryParticles", null).transform;
		Particles("ParryHint", cc.parryParticles);

		// Sounds: the bank's clips, four sources for effects, the two music loops paused with the game.
		SoundManager2 sm = Add<SoundManager2>("Sounds", null);
		sm.hits = Sounds("hit_1 hit_2");
		sm.hitsParry = Sounds("parry_1 parry_2");
		sm.attackSound = Sounds("swipe_1 swipe_2");
		sm.playerDamage = Sounds("player_damage_1 player_damage_2");
		sm.enemyTalk = Sounds("enemy_talk_1 enemy_talk_2");
		sm.flash = Sounds("flash_1 flash_2");
		sm.attackGuiSound = Sound("attack_gui");
		sm.enemyImpact = Sound("enemy_impact");
		sm.enemyMovGiroAtaque = Sound("enemy_giro");
		sm.enemyMovFrontal = Sound("enemy_frontal");
		sm.enemyChuckNorris = Sound("enemy_chuck_norris");
		sm.enemySpecialIntro = Sound("special_intro");
		sm.enemySpecialLoop = Sound("special_loop");
		sm.enemyTalk2 = Sound("enemy_talk_3");
		sm.playerAgonia = Sound("player_agonia");
		sm.ribbonWin = Sound("ribbon_win");
		sm.ribbonLose = Sound("ribbon_lose");
		sm.QTEFail = Sound("qte_fail");
		// Source enables looping only for clips longer than 100 seconds, so whether the QTE sound
		// repeats depends on the length that Sound gives "qte_loop".
		sm.QTESound = Source("QTESound", sm.transform, Sound("qte_loop", 9));
		// The four effect sources get no clip. Source leaves them with playOnAwake and loop both
		// false, so nothing sounds until a clip is assigned and played.
		sm.audioSource = new AudioSource[4];
		for (int i = 0; i < 4; i++)
			sm.audioSource[i] = Source("Source" + i, sm.transform, null);
		sm.combatLoop1 = Source("CombatLoop1", sm.transform, Sound("combat_loop_1", 120));
		sm.combatLoop2 = Source("CombatLoop2", sm.transform, Sound("combat_loop_2", 120));
		sm.combatLoop1.gameObject.AddComponent<AudioController>();
		sm.combatLoop2.gameObject.AddComponent<AudioController>();
		AudioSource ribbon = Source("RibbonLoop", sm.transform, Sound("ribbon_loop"));
		// This overrides the false values that Source set. Each time the object is activated, the
		// ribbon loop starts by itself and repeats. It is deactivated just below so that it stays
		// silent until then.
		ribbon.playOnAwake = ribbon.loop = true;
		sm.ribbonLoop = ribbon.gameObject;
		sm.ribbonLoop.active = false;

		// The interface: bars, block button and count, dodge buttons, pause; then the hints.
		Transform ui = Obj("UI", null).transform;
		UIPanel face = Add<UIPanel>("Interface", ui);
		Transform ft = face.transform;
		// The order is used below: 0 is the block button (shieldON), 1 is the left dodge and 2 is
		// the right dodge. Both dodges send "DodgePressed" while held, which the player graph's
		// dodge states take as a re-entry into themselves.
		GameObject[] hold = { Hold("Block", ft, playerFsm, "Block", "Block"), Hold("DodgeLeft", ft, playerFsm, "DodgeLeft", "DodgePressed"), Hold("DodgeRight", ft, playerFsm, "DodgeRight", "DodgePressed") };
		// All three QTE buttons send "PressQTE" to the root object. That message is handled there
		// only after the manager is added to root further down.
		GameObject[] qte = { Button("QTE_0", ui, root, "PressQTE"), Button("QTE_1", ui, root, "PressQTE"), Button("QTE_2", ui, root, "PressQTE") };
		UIPanel pause = Add<UIPanel>("PausePanel", ui);
		Transform anchor = Obj("PauseAnchor", pause.transform).transform;
		GameObject menu = Obj("PauseMenu", anchor);
		Button("Resume", menu.transform, root, "PauseOut");
		Button("Restart", menu.transform, root, "Restart");
		Button("Back", menu.transform, root, "ReturnSelectLevel");
		Button("Stats", menu.transform, root, "GoToStats");
		Transform upgrades = Obj("StatsPanel", menu.transform, -2048).transform;
		Button("Close", upgrades, root, "ExitStats");
		string[] stats = { "Attack", "Defense", "Health", "Shields" };
		for (int i = 0; i < 4; i++)
			Label("Stats" + stats[i], upgrades).gameObject.AddComponent<StatsStatistics>().statsType = (StatsStatistics.StatsType)i;
		GameObject end = Obj("StatsScreen", ui);
		StatsScreen screen = end.AddComponent<StatsScreen>();
		screen.labelLevel = Label("Level", end.transform);
		screen.labelDodges = Label("Dodges", end.transform);
		screen.labelParries = Label("Parries", end.transform);
		screen.labelBlocks = Label("Blocks", end.transform);
		screen.labelXP = Label("XP", end.transform);
		// A fixed "+100 XP" label at (300, 200) with xpDisapear attached. The manager receives it
		// as GUI_XP.
		GameObject xp = Label("GainedXP", ui, "+100 XP").gameObject;
		xp.transform.localPosition = new Vector3(300, 200, 0);
		xp.AddComponent<xpDisapear>();

		Transform fx = Obj("Effects", null).transform;
		CloseCombatManager m = root.AddComponent<CloseCombatManager>();
		m.isNurse = nurse;
		m.playerCharacter = tealc;
		m.enemyCharacter = jaffa;
		m.combatCenter = center;
		m.cameraController = cc;
		m.soundManager = sm;
		m.levelMesh = Obj("Level", null);
		// This is an empty array rather than null, so code that loops over it finds no objects.
		m.lowHardwareObjects = new GameObject[0];
		m.panelInterface = face;
		m.playerLife = Add<UIFilledSprite>("PlayerLife", ft);
		m.enemyLife = Add<UIFilledSprite>("EnemyLife", ft);
		m.shieldON = hold[0];
		// Only the "on" state is a hold button. The "off" state is a plain object with no input
		// attached.
		m.shieldOFF = Obj("BlockOff", ft);
		m.labelNumBlocks = Label("BlockCount", ft);
		m.leftDodgeGUI = hold[1];
		m.rightDodgeGUI = hold[2];
		m.pauseButton = Button("Pause", ft, root, "PausePressed");
		m.panelPause = pause;
		m.PauseAnchor = anchor;
		// The whole pause menu object is passed as the unpause reference, not one button from it.
		m.unpauseButton = menu;
		m.labelTier = Label("Tier", ui);
		m.fastForward = Button("FastForward", ui, root, "DoFastForward");
		m.SurvivalText = Label("Survival", ui, "Survival").gameObject;
		// The survival label starts inactive.
		m.SurvivalText.active = false;
		m.GUI_QTE_0 = qte[0];
		m.GUI_QTE_1 = qte[1];
		m.GUI_QTE_2 = qte[2];
		m.GUI_STATS = end;
		m.GUI_XP = xp;
		m.GUI_TAPTAP = Hint("TapTap", ui, "Tap tap!");
		m.GUI_BLACKBG = Obj("BlackBackground", ui);
		m.GUI_YOUWIN = Hint("YouWin", ui, "You win!");
		m.GUI_YOULOSE = Hint("YouLose", ui, "You lose!");
		m.GUI_TOUCH = Obj("Touch", ui);
		m.GUI_RIGHT_DODGE = Hint("HintDodgeRight", ui, "Dodge right!");
		m.GUI_LEFT_DODGE = Hint("HintDodgeLeft", ui, "Dodge left!");
		m.GUI_BLOCK = Hint("HintBlock", ui, "Hold block!");
		m.GUI_SWIPE = Hint("HintSwipe", ui, "Swipe up or down!");
		m.GUI_SWIPELEFT = Hint("HintSwipeLeft", ui, "Swipe left!");
		m.GUI_SWIPERIGHT = Hint("HintSwipeRight", ui, "Swipe right!");
		m.GUI_SWIPE_ATTACK = Hint("HintAttack", ui, "Swipe to hit the stunned enemy!");
		// A null text makes Text build a plain object with its animation but no label.
		m.motionBlurText = Text("MotionBlur", ui, null);
		m.attackText = Text("AttackText", ui, "Attack!");
		m.lowDamageText = Text("LowDamageText", ui, "Low damage");
		m.hitParticles = Particles("HitParticles", fx);
		m.hitLowParticles = Particles("HitLowParticles", fx);
		m.hitLowExtraParticles = Particles("HitLowExtraParticles", fx);
		m.fireGhoaulParticles = Particles("FireGhoaul", fx);
		// Three fire points under Effects at x -1.5, 0 and 1.5, all at height 1, apparently one
		// per ghoaul attack side (left, center, right).
		m.fireGhoaulLeft = Obj("FireLeft", fx, -1.5f, 1, 0).transform;
		m.fireGhoaulCenter = Obj("FireCenter", fx, 0, 1, 0).transform;
		m.fireGhoaulRight = Obj("FireRight", fx, 1.5f, 1, 0).transform;
		m.suckingBallGhoaulParticle = Particles("SuckingBall", fx);
	}

	// Tealc's graph: the state names the actions and the manager test.
	static void PlayerGraph(Fsm f)
	{
		// The "wait" state has no action, and StartCombat is its only exit. The global StartAgain
		// and StopCombat transitions bring every state back here.
		State(f, "wait", null, "StartCombat:Idle");
		// Each entry reads EVENT:STATE. For example, "ribbon_get:ribbon get" sends the ribbon_get
		// event to the state named "ribbon get"; the space belongs to the name.
		State(f, "Idle", new PlayerIdle(), "BasicAttack:attack,DoParry:attack_parryDone,DodgeLeft:DodgingLeft,DodgeRight:DodgingRight,Block:Block,damage_player:hurt,block_player:blocked,ribbon_get:ribbon get");
		State(f, "attack", new PlayerBasicAttack(), "repeat:attack,FINISHED:attack end,DoParry:attack_parryDone,damage_player:hurt,block_player:blocked");
		State(f, "attack end", new PlayerBasicAttackEnd(), "repeat:attack,FINISHED:Idle,DoParry:attack_parryDone,damage_player:hurt");
		// DodgePressed re-enters the same state on every held signal. The dodge ends only on
		// DodgeEndLeft, a basic attack or damage.
		State(f, "DodgingLeft", new PlayerDodge(), "DodgePressed:DodgingLeft,DodgeEndLeft:Idle,BasicAttack:attack,damage_player:hurt");
		State(f, "DodgingRight", new PlayerDodge(), "DodgePressed:DodgingRight,DodgeEndRight:Idle,BasicAttack:attack,damage_player:hurt");
		// As with the dodges, repeated Block events keep re-entering Block. FINISHED returns to
		// Idle.
		State(f, "Block", new PlayerBlock(), "Block:Block,FINISHED:Idle,damage_player:hurt");
		State(f, "attack_parryDone", new PlayerParryDone(), "BasicAttack:attack,FINISHED:Idle");
		State(f, "hurt", new PlayerBeingHurt(), "FINISHED:Idle");
		State(f, "blocked", new PlayerBeingBlocked(), "FINISHED:Idle");
		State(f, "ribbon get", new PlayerRibbonGet(), "FINISHED:ribbon loop");
		// The ribbon sequence ends in "wait", not "Idle". Combat resumes only after another
		// StartCombat.
		State(f, "ribbon loop", new PlayerRibbonLoop(), "ribbon_end:wait");
		f.AddGlobalTransition("StartAgain", "wait").AddGlobalTransition("StopCombat", "wait");
	}

	// The Jaffa's graph: attacks go start, "attack_basic_prep" (the parry window), attack, end; a parried
	// or countered enemy is stunned and takes full damage ("damaged") until the stun runs out.
	static void EnemyGraph(Fsm f)
	{
		State(f, "wait", null, "StartCombat:idle");
		State(f, "idle", new EnemyIdle(), "BasicAttack:attack start,ghoaul_attack:ghoaul start,ribbon_attack:ribbon start");
		State(f, "attack start", new EnemyBasicAttackStart(), "FINISHED:attack_basic_prep");
		// The parry window can go three ways: the attack plays on FINISHED, DoParry leads to
		// "parry done", and QTE_start leads to "QTE".
		State(f, "attack_basic_prep", new EnemyBasicAttackPrep(), "FINISHED:attack,DoParry:parry done,QTE_start:QTE");
		// NextSpecialAttack loops back to the prep state. This lets a special attack chain several
		// strokes, each with its own parry window.
		State(f, "attack", new EnemyBasicAttackAttack(), "NextSpecialAttack:attack_basic_prep,FINISHED:attack end,dodgeDamage:stunned");
		State(f, "attack end", new EnemyBasicAttackEnd(), "FINISHED:idle,dodgeDamage:stunned");
		State(f, "parry done", new EnemyParryDone(), "FINISHED:stunned,damaged:hurt");
		State(f, "stunned", new EnemyStunned(), "FINISHED:idle,damaged:hurt");
		// Repeated damaged events keep re-entering "hurt". block_player sends it to blocking, and
		// FINISHED falls back to stunned.
		State(f, "hurt", new EnemyHurtStunned(), "damaged:hurt,block_player:blocking,FINISHED:stunned");
		State(f, "blocking", new EnemyBlocking(), "FINISHED:idle");
		State(f, "ghoaul start", new EnemyGhoaulStart(), "FINISHED:ghoaul attack");
		// Each ghoaul_attack event restarts the ghoaul attack state. When it finishes, a basic
		// attack follows.
		State(f, "ghoaul attack", new EnemyGhoaulAttack(), "ghoaul_attack:ghoaul attack,FINISHED:attack start");
		State(f, "ribbon start", new EnemyRibbonStart(), "FINISHED:ribbon prep");
		State(f, "ribbon prep", new EnemyRibbonPrep(), "FINISHED:ribbon attack");
		State(f, "ribbon attack", new EnemyRibbonAttack(), "FINISHED:ribbon loop");
		State(f, "ribbon loop", new EnemyRibbonLoop(), "ribbon_end:wait");
		// "QTE" has no transitions of its own, so only the global StartAgain or StopCombat leave
		// it.
		State(f, "QTE", new EnemyQTE(), null);
		f.AddGlobalTransition("StartAgain", "wait").AddGlobalTransition("StopCombat", "wait");
	}

	// A state with its action and its transitions written "EVENT:STATE,...".
	static void State(Fsm f, string name, FsmStateAction action, string transitions)
	{
		// A null action uses the overload that takes only a name, which makes a state with no
		// action.
		FsmState s = action != null ? f.AddState(name, action) : f.AddState(name);
		// Entries are split on ',' and then ':' with no trimming. A space next to a comma becomes
		// part of an event name, and an entry without ':' throws IndexOutOfRangeException. A null
		// list adds no transitions.
		if (transitions != null)
			foreach (string t in transitions.Split(','))
				s.AddTransition(t.Split(':')[0], t.Split(':')[1]);
	}

	static void PlayerClips(Animation a)
	{
		// Prefix, name and suffix are joined. For example, "Left_to_Right" becomes
		// "Anim_Player_Attack_Left_to_Right_Start". These two lines give 14 attack clips.
		Clips(a, 0.5f, "Anim_Player_Attack_", PlayerDirs, "_Start");
		Clips(a, 0.4f, "Anim_Player_Attack_", PlayerDirs, "_End");
		Clips(a, 0.3f, "Anim_Player_", "Block_Start Block_End Dodge_Left_Start Dodge_Left_End Dodge_Right_Start Dodge_Right_End");
		Clips(a, 1, "Anim_Player_", "Idle Block_Idle Dodge_Left_Idle Dodge_Right_Idle");
		Clips(a, 0.6f, "Anim_Player_", "Block_Hit Blocked Hurt Hurt02 Parry_Up");
		Clips(a, 1, "Anim_NPC_Attack_Ribbon_Tealc_", "Attack Loop");
		Clips(a, 2, "Anim_NPC_Attack_Ribbon_Tealc_", "Win_End Lose_End");
		Clips(a, 1.5f, "Anim_Cinematic_QTE_Tealc_", Qte + " LOSE");
		Clips(a, 3, "Anim_Cinematic_", "Presentation_Tealc Player_Dead");
		Clips(a, 4, "Anim_Cinematic_", "Nursing_JaffaEnter_Tealc");
		Clips(a, 6, "Anim_Cinematic_", "NPC_Dead_Tealc NPC_Dead2_Tealc");
		Clips(a, 7, "Anim_Cinematic_", "Stargate_JaffaEnter_Tealc");
	}

	// Each variant mesh gets clips of its own (EnemySpecialAnims adds its sound events to them).
	static void EnemyClips(Animation a)
	{
		// Ten names, the seven directions plus Special, Special2 and TapTap, each with "_Start".
		// The _Prep and _Attack lines below cover only the seven directions.
		Clips(a, 0.5f, "Anim_NPC_Attack_", EnemyDirs + " Special Special2 TapTap", "_Start");
		Clips(a, 0.4f, "Anim_NPC_Attack_", EnemyDirs, "_Prep");
		Clips(a, 0.5f, "Anim_NPC_Attack_", EnemyDirs, "_Attack");
		Clips(a, 0.5f, "Anim_NPC_Attack_", EnemyDirs + " Special Special2 TapTap", "_End");
		// The prefix ends in "Prep0", so the names "1 2 3 4" give Anim_NPC_Attack_Special_Prep01
		// to ..._Prep04.
		Clips(a, 0.4f, "Anim_NPC_Attack_Special_Prep0", "1 2 3 4");
		Clips(a, 0.4f, "Anim_NPC_Attack_Special2_Prep0", "1 2 3");
		Clips(a, 0.4f, "Anim_NPC_Attack_TapTap_Prep0", "1 2 3");
		Clips(a, 0.5f, "Anim_NPC_Attack_Special_Attack0", "1 2 3 4");
		Clips(a, 0.5f, "Anim_NPC_Attack_Special2_Attack0", "1 2 3 4");
		Clips(a, 0.5f, "Anim_NPC_Attack_TapTap_Attack0", "1 2 3");
		Clips(a, 0.5f, "Anim_NPC_Attack_Ghoaul_", "StartStaff PrepStaff AttackStaff EndStaff");
		Clips(a, 1, "Anim_NPC_Attack_Ghoaul_", "Start");
		Clips(a, 1.5f, "Anim_NPC_Attack_Ghoaul_", "Attack_Center Attack_Left Attack_Right");
		Clips(a, 1, "Anim_NPC_Attack_Ribbon_Ghoaul_", "Start Prep Attack Loop");
		Clips(a, 2, "Anim_NPC_Attack_Ribbon_Ghoaul_", "Win_End Lose_End");
		Clips(a, 1, "Anim_NPC_", "Idle Parry Stunned");
		Clips(a, 0.6f, "Anim_NPC_", "Block Block_02");
		Clips(a, 0.6f, "Anim_NPC_Hurt_", "Left_to_Right LeftUP_to_RightDOWN Center RightUP_to_LeftDOWN Right_to_Left RightDOWN_to_LeftUP LeftDOWN_to_RightUP");
		Clips(a, 1.5f, "Anim_Cinematic_QTE_Jaffa_", Qte);
		Clips(a, 3, "Anim_Cinematic_", "Presentation_Jaffa");
		Clips(a, 2.5f, "Anim_Cinematic_", "Break_Jaffa");
		Clips(a, 4, "Anim_Cinematic_", "Nursing_JaffaEnter_Jaffa");
		Clips(a, 6, "Anim_Cinematic_", "NPC_Dead_Jaffa NPC_Dead2_Jaffa");
		Clips(a, 7, "Anim_Cinematic_", "Stargate_JaffaEnter_Jaffa");
	}

	// Blank clips of one length, named prefix + each name of the list + suffix.
	static void Clips(Animation a, float length, string prefix, string names, string suffix = "")
	{
		// The list is split on single spaces, and the clip is registered under the same name that
		// Clip is given. A doubled space would add a clip named only prefix + suffix.
		foreach (string n in names.Split(' '))
			a.AddClip(Clip(prefix + n + suffix, length), prefix + n + suffix);
	}

	static AudioClip[] Sounds(string names)
	{
		// One clip per space-separated name, in the same order, so index 0 of each pair is its
		// first name.
		string[] n = names.Split(' ');
		AudioClip[] clips = new AudioClip[n.Length];
		for (int i = 0; i < n.Length; i++)
			clips[i] = Sound(n[i]);
		return clips;
	}

	static AudioSource Source(string name, Transform parent, AudioClip clip)
	{
		AudioSource s = Add<AudioSource>(name, parent);
		s.playOnAwake = false;
		// A null clip never loops. Otherwise the clip's length must exceed 100 seconds.
		s.loop = clip != null && clip.length > 100;
		s.clip = clip;
		return s;
	}

	// A button held to act (FsmHoldButton): the block and the touch dodges.
	static GameObject Hold(string name, Transform parent, PlayMakerFSM fsm, string pressEvent, string heldEvent)
	{
		GameObject go = Clickable(name, parent);
		FsmHoldButton b = go.AddComponent<FsmHoldButton>();
		b.fsm = fsm;
		b.pressEvent = pressEvent;
		b.heldEvent = heldEvent;
		return go;
	}

	static GameObject Hint(string name, Transform parent, string text)
	{
		return Label(name, parent, text).gameObject;
	}

	// The flashing texts: EnterText plays the clip when shown and hides the object when it ends.
	static GameObject Text(string name, Transform parent, string text)
	{
		GameObject go = text != null ? Label(name, parent, text).gameObject : Obj(name, parent);
		// Anim adds a one-second clip named after the object. Making it the default clip lets
		// EnterText play it without a name.
		Animation a = Anim(go, 1, name);
		a.clip = a.GetClip(name);
		go.AddComponent<EnterText>();
		// Every text starts inactive and becomes visible only when activated.
		go.active = false;
		return go;
	}

	static ParticleSystem Particles(string name, Transform parent)
	{
		ParticleSystem p = Add<ParticleSystem>(name, parent);
		// The system neither starts on its own nor repeats. Each burst lasts one second.
		p.playOnAwake = p.loop = false;
		p.duration = 1;
		return p;
	}
}
