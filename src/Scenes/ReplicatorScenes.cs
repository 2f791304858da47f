// The replicator bonus mission `replicators`, and its prefabs: the replicator and the damageReplicator splat.
//
// Camera3D sits at the origin looking down +z; the replicators come out of the "Gate" 8 units ahead and jump
// at it; the "Background" wall (layer Background) is 30 units ahead. The aim marker starts at the screen's centre
// (UIAnchor TopLeft, offset 0.5 -0.5), so holding the mouse anywhere (`drag 0.5 0.5 0.5 0.5 S`) fires straight
// at the gate; dragging moves the marker by twice the drag. A replicator's collider is its child on layer 15.
using UnityEngine;
using UnityEngine.StandIn;
using static SceneKit;

public static class ReplicatorScenes
{
	public static void Replicators()
	{
		// The pointer is read before the manager uses it.
		Add<TouchControl2>("TouchControl2", null);
		GameObject cam3D = Obj("Camera3D", null);
		Camera camera3D = cam3D.AddComponent<Camera>();
		GameObject bg = Obj("Background", null, 0, 0, 30);
		bg.layer = LayerMask.NameToLayer("Background");
		bg.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
		Transform weapon = Obj("Weapon", cam3D.transform, 0.3f, -0.3f, 0.5f).transform;

		GameObject ui = Obj("UI Root", null, 0, 0, -1000);
		ui.AddComponent<UIRoot>().manualHeight = 768;
		Camera camera2D = Add<Camera>("Camera2D", ui.transform, 0, 0, -500);
		camera2D.orthographic = true;
		camera2D.orthographicSize = 1;

		// The manager wakes (Awake reads its fields) when its object is switched on, at the end.
		GameObject manager = Obj("ReplicatorsManager", null);
		manager.active = false;
		manager.AddComponent<AudioSource>();
		ReplicatorsManager m = manager.AddComponent<ReplicatorsManager>();
		m.camera3D = camera3D;
		m.camera2D = camera2D;
		m.levelMesh = bg;
		m.lowHardwareObjects = new GameObject[0];
		m.weaponDir = weapon;
		m.fireParticles = Burst(Obj("FireParticles", weapon), 0, true);
		m.bulletsParticles = Burst(Obj("BulletsParticles", weapon), 0, true);
		m.particlesParent = Obj("Particles", null);
		m.replicatorExplosionParticles = Engine.Prefab("ReplicatorExplosion").GetComponent<ParticleSystem>();
		m.impactParticle = Engine.Prefab("Impact").GetComponent<ParticleSystem>();
		m.replicatorParent = Obj("Gate", null, 0, 0, 8);
		m.prefabReplicator = Engine.Prefab("Replicator");
		m.damageReplicator = Engine.Prefab("damageReplicator");
		m.shotSound = Sound("Shot", 0.1f);
		m.damageSound = Sound("ReplicatorHit", 0.5f);

		// The HUD: timer, life bar, aim marker and the pan hint; the splats go on top; a black cover for the end.
		m.normalPanel = Add<UIPanel>("HUD", ui.transform);
		Transform hud = m.normalPanel.transform;
		m.labelTimer = Label("Timer", hud, "00:00");
		m.lifeBar = Add<UIFilledSprite>("LifeBar", hud);
		m.aimIcon = Add<UIAnchor>("Aim", hud);
		m.aimIcon.uiCamera = camera2D;
		m.aimIcon.side = UIAnchor.Side.TopLeft;
		m.aimIcon.relativeOffset = new Vector2(0.5f, -0.5f);
		m.panObject = Label("PanHint", hud, "Slide to aim, hold to fire").gameObject;
		m.damageReplicatorParent = Obj("Damage", ui.transform);
		m.endPanel = Add<UIPanel>("EndPanel", ui.transform);
		m.GUI_BLACK = Add<UITexture>("GUI_BLACK", ui.transform).gameObject;
		m.GUI_BLACK.SetActiveRecursively(false);
		manager.active = true;
	}

	// A particle system that waits to be played: for ever, or for `time` then its particles' life.
	static ParticleSystem Burst(GameObject go, float time, bool loop)
	{
		ParticleSystem p = go.AddComponent<ParticleSystem>();
		p.playOnAwake = false;
		p.loop = loop;
		p.duration = time;
		p.startLifetime = time;
		return p;
	}

	public static void RegisterPrefabs()
	{
		// A replicator: its moves, the jump, the spine bone that it snaps to, and its collider on layer 15.
		Engine.RegisterPrefab("Replicator", go => {
			Animation anim = Anim(go, 2f, "Anim_Replicator_Move_01", "Anim_Replicator_Move_02", "Anim_Replicator_Move_03",
				"Anim_Replicator_Move_04", "Anim_Replicator_Move_05", "Anim_Replicator_Move_06", "Anim_Replicator_Move_07",
				"Anim_Replicator_Move_08", "Anim_Replicator_Move_09", "Anim_Replicator_Move_010", "Anim_Replicator_Move_011",
				"Anim_Replicator_Move_012", "Anim_Replicator_Move_013", "Anim_Replicator_Move_014");
			anim.AddClip(Clip("Anim_Replicator_Jump_Start", 0.5f), "Anim_Replicator_Jump_Start");
			anim.AddClip(Clip("Anim_Replicator_Jump_End", 0.5f), "Anim_Replicator_Jump_End");
			go.AddComponent<AnimationController>();
			go.AddComponent<ReplicatorController>();
			Obj("Replicator_Control", go.transform);
			GameObject body = Obj("Body", go.transform);
			body.layer = 15;
			body.AddComponent<BoxCollider>();
		});
		Engine.RegisterPrefab("damageReplicator", go => {
			go.AddComponent<UIFilledSprite>().spriteName = "damageReplicator";
			go.AddComponent<damageReplicator>();
		});
		Engine.RegisterPrefab("ReplicatorExplosion", go => Burst(go, 0.5f, false));
		Engine.RegisterPrefab("Impact", go => Burst(go, 0.3f, false));
	}
}
