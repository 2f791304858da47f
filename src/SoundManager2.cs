/*
 * Plays the game's sound clips through a pool of AudioSources. Start hides the ribbon loop object
 * and starts one of two combat music loops at random. The public Start and Do methods choose a
 * clip, using a random index from urand for the array groups, and pass it to PlaySpecificSound,
 * which plays it on the first free source in the pool. QTE sounds use their own separate source.
 */
using UnityEngine;

public class SoundManager2 : MonoBehaviour
{
	public AudioClip[] hits;
	public AudioClip[] hitsParry;
	public AudioClip[] attackSound;
	public AudioClip attackGuiSound;
	public AudioClip[] playerDamage;
	public AudioClip[] enemyTalk;
	
	//Special
	public AudioClip enemyImpact;
	public AudioClip enemyMovGiroAtaque;
	public AudioClip enemyMovFrontal;
	public AudioClip enemyChuckNorris;
	
	public AudioClip enemySpecialIntro;
	public AudioClip enemySpecialLoop;
	public AudioClip enemyTalk2;
	public AudioClip playerAgonia;
	public AudioClip ribbonWin;
	public AudioClip ribbonLose;
	
	public UnityRandom urand;

	public GameObject ribbonLoop;
	public AudioClip[] flash;
	//Boss
	public AudioSource QTESound;
	public AudioClip QTEFail;

	public AudioSource combatLoop1;
	public AudioSource combatLoop2;
	

	/// <summary>
	/// Pool shared by every one-shot clip; its size limits how many clips can play at once.
	/// </summary>
	public AudioSource[] audioSource;
	

	
	// Use this for initialization

	void Start () {
		ribbonLoop.SetActiveRecursively(false);

		urand = new UnityRandom();
		// Random.Range with int arguments excludes the upper bound, so rand is 0 or 1 with equal
		// odds.
		int rand = Random.Range(0,2);
		if(rand == 0)combatLoop1.Play();
		else combatLoop2.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	public void StartQTE()
	{
		QTESound.Play();

	}

	public void FailQTE()
	{
		// Stops the QTE source, then plays the fail clip through the shared pool.
		QTESound.Stop();
		PlaySpecificSound(QTEFail);
		
	}	
	
	public void StartRibbonLose()
	{
		PlaySpecificSound(ribbonLose);
	}

	public void StartRibbonWin()
	{
		PlaySpecificSound(ribbonWin);
	}

	public void StartPlayerAgonia()
	{
		PlaySpecificSound(playerAgonia);
	}
	
	public void StartEnemyTalk2()
	{
		PlaySpecificSound(enemyTalk2);
	}

	public void StartEnemyRibbon(bool active)
	{
		ribbonLoop.SetActiveRecursively(active);
		
	}
	
	public void StartEnemySpecialIntro()
	{
		PlaySpecificSound(enemySpecialIntro);
		
	}
	
	public void StartEnemySpecialLoop()
	{
		PlaySpecificSound(enemySpecialLoop);
	}

	public void DoParrySound()
	{
		int max =hitsParry.Length;
		int rand = urand.Range(0,max-1);
		// Parry hits play at 0.8 volume and damage hits at 0.65; all other clips use 1.0 through
		// the one-argument overload.
		PlaySpecificSound(hitsParry[rand],0.8f);
	}

	public void DoDamageSound()
	{
		int max =hits.Length;
		int rand = urand.Range(0,max-1);
		PlaySpecificSound(hits[rand],0.65f);
	}


	//Player
	public void StartSwipe()
	{
		int max =attackSound.Length;
		int rand = urand.Range(0,max-1);
		PlaySpecificSound(attackSound[rand]);
	}

	public void StartPlayerDamage()
	{
		int max =playerDamage.Length;
		int rand = urand.Range(0,max-1);
		PlaySpecificSound(playerDamage[rand]);
	}

	public void StartEnemyTalk()
	{
		int max =enemyTalk.Length;
		int rand = urand.Range(0,max-1);
		PlaySpecificSound(enemyTalk[rand]);
	}

	public void StartFlash()
	{
		int max =flash.Length;
		int rand = urand.Range(0,max-1);
		PlaySpecificSound(flash[rand]);
	}

	public void StartEnemyImpact()
	{
		PlaySpecificSound(enemyImpact);
	}

	public void StartEnemyGiroAtaque()
	{
		PlaySpecificSound(enemyMovGiroAtaque);
	}

	public void StartEnemyFrontal()
	{
		PlaySpecificSound(enemyMovFrontal);
	}

	public void StartEnemyChuckNorris()
	{
		PlaySpecificSound(enemyChuckNorris);
	}


	public void PlaySpecificSound(AudioClip audioClip)
	{
		PlaySpecificSound(audioClip,1.0f);
	}

	public void PlaySpecificSound(AudioClip audioClip, float volume)
	{
		for(int i =0;i<audioSource.Length;i++)
		{			
			// A source counts as free if it is idle or has no clip; the first free source is
			// reused and its previous clip is replaced.
			if(!audioSource[i].isPlaying || audioSource[i].clip == null)
			{
				audioSource[i].clip = audioClip ;
				audioSource[i].volume = volume;
				audioSource[i].Play();
				
				// If every source is busy, the loop ends without playing anything and the clip is
				// dropped.
				break;
				
			}	
			
		}
		
	}
	
}
