using System;
using UnityEngine;
using Random=UnityEngine.Random;

/// <summary>
/// Replicator manager is in charge of all the replicators and keeping the state of
/// the game updated.
/// </summary>

public class ReplicatorsManager : MonoBehaviour
{
	/// <summary>
	/// The replicators state.
	/// </summary>
	[HideInInspector]
	public ReplicatorsState replicatorsState;
	
	/// <summary>
	/// The replicator counter.
	/// </summary>
	public int replicatorCounter;
	
	/// <summary>
	/// The prefab replicator.
	/// </summary>
	public GameObject prefabReplicator;
	
	/// <summary>
	/// The replicator parent.
	/// </summary>
	public GameObject replicatorParent;
	
	/// <summary>
	/// The timer.
	/// </summary>
	public float m_timer;
	
	/// <summary>
	/// The urand.
	/// </summary>
	public UnityRandom urand;
	
	/// <summary>
	/// The main camera.
	/// </summary>
	public static GameObject mainCamera;
	
	/// <summary>
	/// The fire particles.
	/// </summary>
	public ParticleSystem fireParticles;
	
	/// <summary>
	/// The bullets particles.
	/// </summary>
	public ParticleSystem bulletsParticles;
	
	/// <summary>
	/// The replicator explosion particles.
	/// </summary>
	public ParticleSystem replicatorExplosionParticles;
	
	/// <summary>
	/// The impact particle.
	/// </summary>
	public ParticleSystem impactParticle;
	
	/// <summary>
	/// The particles parent.
	/// </summary>
	public GameObject particlesParent;
	
    /// <summary>
    /// The explosion particles.
    /// </summary>
    private ParticleSystem[] explosionParticles;
	
	/// <summary>
	/// The impact particles.
	/// </summary>
	private ParticleSystem[] impactParticles;
	
	/// <summary>
	/// The camera3 d.
	/// </summary>
	public Camera camera3D;
	
	/// <summary>
	/// The camera2 d.
	/// </summary>
	public Camera camera2D;
	
	/// <summary>
	/// The damage replicator.
	/// </summary>
	public GameObject damageReplicator;
	
	/// <summary>
	/// The damage replicator parent.
	/// </summary>
	public GameObject damageReplicatorParent;
	
	/// <summary>
	/// The aim icon.
	/// </summary>
	public UIAnchor aimIcon;
	
	/// <summary>
	/// The weapon dir.
	/// </summary>
	public Transform weaponDir;
	
	/// <summary>
	/// The pan object.
	/// </summary>
	public GameObject panObject;
	
	/// <summary>
	/// The _pan timer.
	/// </summary>
	public float m_panTimer;
	
	/// <summary>
	/// The is on fire.
	/// </summary>
	private bool isOnFire;
	
	/// <summary>
	/// The total time.
	/// </summary>
	private float m_totalTime;
	
	/// <summary>
	/// The appearing time.
	/// </summary>
	private float appearingTime;
	
	/// <summary>
	/// The _life.
	/// </summary>
	private float m_life;
	
	/// <summary>
	/// The _max life.
	/// </summary>
	private float m_maxLife;
	
	/// <summary>
	/// The life bar.
	/// </summary>
	public UIFilledSprite lifeBar;
	
	/// <summary>
	/// The GU i_ BLACK.
	/// </summary>
	public GameObject GUI_BLACK;
	
	/// <summary>
	/// The normal panel.
	/// </summary>
	public UIPanel normalPanel;
	
	/// <summary>
	/// The end panel.
	/// </summary>
	public UIPanel endPanel;
	
	/// <summary>
	/// The label time.
	/// </summary>
	public UILabel labelTime;
	
	/// <summary>
	/// The label XP.
	/// </summary>
	public UILabel labelXP;
	
	/// <summary>
	/// The label replicators.
	/// </summary>
	public UILabel labelReplicators;
	
	/// <summary>
	/// The shot sound.
	/// </summary>
	public AudioClip shotSound;
	
	/// <summary>
	/// The damage sound.
	/// </summary>
	public AudioClip damageSound;
	
	/// <summary>
	/// The label timer.
	/// </summary>
	public UILabel labelTimer;
	
	/// <summary>
	/// The is iphone.
	/// </summary>
	public static bool isIphone;
	
	/// <summary>
	/// The is low hardware.
	/// </summary>
	public static bool isLowHardware;
	
	/// <summary>
	/// The level mesh.
	/// </summary>
	public GameObject levelMesh;
	
	/// <summary>
	/// The low hardware objects.
	/// </summary>
	public GameObject[] lowHardwareObjects;

	/// <summary>
	/// The bullet impact time.
	/// </summary>
	private float m_debrisTimer = 0.2f;
	
	/// <summary>
	/// Sets stuff up initially
	/// </summary>
	private void Awake()
	{
		// Platform flags are read first because the low-hardware branch below and the impact rate
		// in Update both depend on them.
		isIphone = LoadLevelInfo.GetIsIphone();
		isLowHardware = LoadLevelInfo.GetIsLowHardware();
		if(isLowHardware)
		{
			Renderer[] renderers = levelMesh.GetComponentsInChildren<Renderer>();
			for(int i = 0; i < renderers.Length; i++)
			{
				// Only shaders named exactly "Diffuse" are swapped. Reading renderer.material
				// gives each renderer its own material instance, so the shared material asset is
				// not changed.
				if(String.Compare(renderers[i].material.shader.name, "Diffuse") == 0)
				{
					renderers[i].material.shader = Shader.Find("Mobile/Diffuse");
				}
			}
			
			for(int i = 0; i < lowHardwareObjects.Length; i++)
			{
				lowHardwareObjects[i].SetActiveRecursively(false);
			}
		}
		
		// Each DamageDone takes off 10, so ten hits end the level.
		m_life = m_maxLife = 100.0f;
		
		replicatorCounter = 0;
		
		m_timer = 0.0f;
		
		mainCamera = GameObject.Find("Camera3D");
		
		fireParticles.Stop(true);
		bulletsParticles.Stop(true);
		
		isOnFire = false;
		
		// These pools have fixed sizes. When every explosion or impact in a pool is already
		// playing, the new effect is simply not shown.
		explosionParticles = new ParticleSystem[10];
		impactParticles = new ParticleSystem[30];
		
		for(int i = 0; i < explosionParticles.Length; i++)
		{
			// Pooled effects are created far off-screen and stopped, so nothing shows until a slot
			// is moved into place and played.
			explosionParticles[i] = (ParticleSystem)Instantiate(replicatorExplosionParticles,new Vector3(-1000.0f, -1000.0f, -1000.0f), Quaternion.identity);
			explosionParticles[i].Stop(true);
			explosionParticles[i].transform.parent = particlesParent.transform;
		}
		
		for(int i = 0; i < impactParticles.Length; i++)
		{
			impactParticles[i] = (ParticleSystem)Instantiate(impactParticle, new Vector3(-1000.0f, -1000.0f, -1000.0f), Quaternion.identity);
			impactParticles[i].Stop(true);
			impactParticles[i].transform.parent = particlesParent.transform;
		}
		
		// The timer starts above the 5 second threshold, so the pan hint shows from the first
		// frame until the player touches.
		m_panTimer = 100.0f;
		// The first replicator comes after 2 seconds. After 60 seconds of play the interval drops
		// to 1.5 seconds.
		appearingTime = 2.0f;
		endPanel.enabled = false;
	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () 
	{
		urand = new UnityRandom();
		m_totalTime = 0.0f;
	}
	
	/// <summary>
	/// Update
	/// </summary>
	void Update () 
	{
	    //Time
		int seconds = ((int)m_totalTime) % 60;
		// For example, 125 seconds shows as "02:05". From 100 minutes up, the minutes show three
		// digits.
		int minutes = ((int)m_totalTime) / 60;
		labelTimer.text = string.Empty;
		if(minutes <= 9)
		{
			labelTimer.text += "0";
		}
		labelTimer.text += string.Empty + minutes + ":";
		if(seconds <= 9)
		{
			labelTimer.text += "0";
		}
		labelTimer.text += string.Empty + seconds;

		lifeBar.fillAmount = m_life / m_maxLife;
		// The death check runs before time advances. The early return keeps this frame from
		// spawning or shooting after health is gone.
		if(m_life <= 0.0f)
		{
			GUI_BLACK.SetActiveRecursively(true);
			normalPanel.enabled = false;
			//loses
			int _time = (int)m_totalTime;
			int diffLvlID = PlayerPrefs.GetInt("DiffLevelID", 0);
			int lvlID = LoadLevelInfo.GetLvlID();
			// DiffLevelID holds the current level id plus one. It is only ever raised, never
			// lowered.
			lvlID += 1;
			if(lvlID > diffLvlID)
			{
				PlayerPrefs.SetInt("DiffLevelID", lvlID);
			}
			
			LoadLevelInfo.SetLvlState(LoadLevelInfo.LevelState.Replicators);
			// Each survival threshold is worth 100 experience. For example, 100 seconds passes 45
			// and 90, which adds 200.
			bool time45 = _time >= 45;
			bool time90 = _time >= 90;
			bool time180 = _time >= 180;
			LoadLevelInfo.SetTauri(time45,time90,time180,0);
			int playerExperience = PlayerPrefs.GetInt("PlayerExperience", 0);
			if(time45 == true)
			{
				playerExperience += 100;
			}
			if(time90 == true)
			{
				playerExperience += 100;
			}
			if(time180 == true)
			{
				playerExperience += 100;
			}
			PlayerPrefs.SetInt("PlayerExperience", playerExperience);
			PlayerPrefs.Save();
			
			LoadLevelInfo.LoadNewLevel("EndLevel");
			return;
		}
		
		m_timer += Time.deltaTime;
		m_totalTime += Time.deltaTime;
		
		if(m_timer >= appearingTime)
		{
			GameObject replicatorObject = NGUITools.AddChild(replicatorParent,prefabReplicator);
			ReplicatorController replicator = replicatorObject.GetComponent<ReplicatorController>();
			replicator.repManager = this;
			replicator.attackType = urand.Range(0, 13);
			replicator.InitReplicator(m_totalTime);
			// Subtracting keeps the leftover time, so spawns stay on schedule. At most one
			// replicator spawns per frame.
			m_timer -= appearingTime;
		}
		
		if(m_totalTime > 60.0f)
		{
			appearingTime = 1.5f;
		}
		
	    //raycast
		Vector2 aimPosition = GetAimPosition();
		Ray ray = camera3D.ScreenPointToRay(aimPosition);
		if(TouchControl2.fingers[0] != null)
		{
			if(!isOnFire)
			{
				fireParticles.Play(true);
				bulletsParticles.Play(true);
				isOnFire = true;
			}
			
			bool isHit = false;
			// Replicator colliders must be on layer 15, and their parent must carry a
			// ReplicatorController.
			int replicatorMask = 1 << 15;
			RaycastHit hitInfo;

            if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, replicatorMask))
            {
				ReplicatorController hitReplicator = hitInfo.transform.parent.GetComponent<ReplicatorController>();
				// Only when DoDamage returns true is the replicator counted and exploded.
				isHit = hitReplicator.DoDamage();
                if (isHit)
                {
                    DestroyReplicator(hitInfo.transform.parent);
                }
            }
			
		} else {
			
			if (isOnFire)
			{
				fireParticles.Stop(true);
				bulletsParticles.Stop(true);
				isOnFire = false;
			}
		}
		
		// This raycast runs even without a touch, so the weapon keeps facing the aim marker.
		int backgroundMask = 1 << LayerMask.NameToLayer("Background");
		RaycastHit backgroundInfo;
		
		if(Physics.Raycast(ray, out backgroundInfo, float.PositiveInfinity, backgroundMask))
		{
			weaponDir.LookAt(backgroundInfo.point);
			
			if(TouchControl2.fingers[0] != null)
			{
				// The shot timer only counts down while touching. On release it is not reset, so
				// firing again resumes from the leftover time.
				m_debrisTimer -= Time.deltaTime;
				if(m_debrisTimer <= 0.0f)
				{
					audio.PlayOneShot(shotSound);
					if(isLowHardware)
					{
						// Shots and impacts come every 0.5 seconds on low hardware and every 0.1
						// seconds otherwise.
						m_debrisTimer = 0.5f;
					} else {
						m_debrisTimer = 0.1f;
					}
					
					for(int i = 0; i < impactParticles.Length; i++)
					{
						if(!impactParticles[i].isPlaying)
						{
							impactParticles[i].transform.position = backgroundInfo.point;
							impactParticles[i].transform.localEulerAngles = new Vector3(backgroundInfo.normal.x,backgroundInfo.normal.y + 90.0f,backgroundInfo.normal.z);
							impactParticles[i].Play(true);
							break;
						}
					}
				}
			}
		}
		
		if(TouchControl2.fingers[0] != null) {
			// The marker moves at twice the finger's viewport movement.
			aimIcon.relativeOffset += TouchControl2.fingers[0].deltaPositionViewport * 2.0f;
			m_panTimer = 0.0f;
			panObject.SetActiveRecursively(false);
		} else {
			m_panTimer += Time.deltaTime;
			// The pan hint reappears after 5 seconds without a touch.
			if(m_panTimer >= 5.0f) {
				panObject.SetActiveRecursively(true);
			} else {
				panObject.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Gets the aim position.
	/// </summary>
	/// <returns>The aim position.</returns>
	public Vector2 GetAimPosition()
	{
		// An x offset from 0 to 1 and a y offset from -1 to 0 span the screen. For example, (0.5,
		// -0.5) on 960x640 gives (480, 320).
		Vector2 aimPosition = new Vector2(aimIcon.relativeOffset.x * camera2D.pixelWidth, (1.0f + aimIcon.relativeOffset.y) * camera2D.pixelHeight);
		
		return aimPosition;
	}
	
	/// <summary>
	/// Destroies the replicator.
	/// </summary>
	/// <param name="replicatorTransform">Replicator transform.</param>
	public void DestroyReplicator(Transform replicatorTransform)
	{
		replicatorCounter++;
		Transform weaponTransform = replicatorTransform.gameObject.GetComponent<ReplicatorController>().IsFired();
		// If all 10 explosions are busy, none is shown, but the kill has already been counted.
		for(int i = 0; i < explosionParticles.Length; i++)
		{
			if(!explosionParticles[i].isPlaying)
			{
				explosionParticles[i].transform.position = weaponTransform.position;
				explosionParticles[i].transform.eulerAngles = new Vector3(weaponTransform.eulerAngles.x, weaponTransform.eulerAngles.y, weaponTransform.eulerAngles.z);
				explosionParticles[i].Play(true);
				return;
			}
		}
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		// The static field is cleared so no later scene holds this destroyed camera.
		mainCamera = null;
	}
	
	/// <summary>
	/// Fires the button.
	/// </summary>
	public void FireButton()
	{
		// Update also starts and stops these effects from the touch state, so the two paths
		// overlap.
		fireParticles.Play(true);
		bulletsParticles.Play(true);
		isOnFire = true;
	}
	
	/// <summary>
	/// Releases the fire button.
	/// </summary>
	public void ReleaseFireButton()
	{
		fireParticles.Stop(true);
		bulletsParticles.Stop(true);
		isOnFire = false;
	}
	
	/// <summary>
	/// Damages the done.
	/// </summary>
	public void DamageDone()
	{
		// This relies on the static mainCamera that Awake sets.
		iTween2.ShakePosition(mainCamera.gameObject, new Vector3(0.05f,0.1f,0.1f), 1.0f);
		audio.PlayOneShot(damageSound);
		m_life -= 10.0f;
		NGUITools.AddChild(damageReplicatorParent, damageReplicator);
	}
}
