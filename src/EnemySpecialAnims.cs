/*
 * Plays sound effects at set points within cinematic enemy animation clips. NewEnemyAnims stores
 * the SoundManager2 and registers cues on this object through OnEndClip2.AddEvent, each with a
 * clip name, a handler method name and a timing value. The handler methods below forward to the
 * stored sound manager. NewEnemyAnims must run before any handler fires, since every handler uses
 * that manager.
 */
using UnityEngine;

public class EnemySpecialAnims : MonoBehaviour {

	SoundManager2 soundManager;

	void Start () 
	{

		
	}

	public void NewEnemyAnims(SoundManager2 _soundManager){

		soundManager = _soundManager;
		
		// The four Presentation cues all reach StartSwipe through AttackSoundPlay, which gives
		// four swipes in this clip.
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_Presentation_Jaffa", gameObject, "AttackSoundPlay",0.9f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_Presentation_Jaffa", gameObject, "AttackSoundPlay2",1.2f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_Presentation_Jaffa", gameObject, "AttackSoundPlay3",1.6f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_Presentation_Jaffa", gameObject, "AttackSoundPlay4",2.0f);
		
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_Break_Jaffa", gameObject, "EnemyImpact",2.0f);
		
		// The Dead clip cues three StartEnemyGiroAtaque calls and ends with a damage hit; Dead2
		// mixes a spin, a frontal move and two hits.
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_NPC_Dead_Jaffa", gameObject, "NpcDeadA_1",1.0f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_NPC_Dead_Jaffa", gameObject, "NpcDeadA_2",2.2f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_NPC_Dead_Jaffa", gameObject, "NpcDeadA_3",4.5f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_NPC_Dead_Jaffa", gameObject, "NpcDeadA_4",5.5f);
		
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_NPC_Dead2_Jaffa", gameObject, "NpcDeadB_1",0.7f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_NPC_Dead2_Jaffa", gameObject, "NpcDeadB_2",2.1f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_NPC_Dead2_Jaffa", gameObject, "NpcDeadB_3",3.0f);
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_NPC_Dead2_Jaffa", gameObject, "NpcDeadB_4",5.7f);
		
		OnEndClip2.AddEvent(gameObject,"Anim_Cinematic_Stargate_JaffaEnter_Jaffa", gameObject, "NPCEnter",6.5f);
		
	}
	
	
	/// <summary>
	/// Reuses the enemy impact sound for the Stargate entrance cue.
	/// </summary>
	public void NPCEnter()
	{
		soundManager.StartEnemyImpact();
	}
	
	public void AttackSoundPlay()
	{
		soundManager.StartSwipe();
	}
	
	/// <summary>
	/// Separate method names let the four Presentation cues be registered as distinct events while
	/// they play the same sound.
	/// </summary>
	public void AttackSoundPlay2()
	{
		AttackSoundPlay();
	}	
	
	public void AttackSoundPlay3()
	{
		AttackSoundPlay();
	}
	public void AttackSoundPlay4()
	{
		AttackSoundPlay();
	}

	public void EnemyTalk()
	{
		soundManager.StartEnemyTalk();
	}
	
	public void EnemyImpact()
	{
		soundManager.StartEnemyImpact();
	}
	
	public void NpcDeadA_1()
	{
		soundManager.StartEnemyGiroAtaque();
	}
	
	public void NpcDeadA_2()
	{
		soundManager.StartEnemyGiroAtaque();
	}
	
	public void NpcDeadA_3()
	{
		soundManager.StartEnemyGiroAtaque();
	}
	
	public void NpcDeadA_4()
	{
		soundManager.DoDamageSound();
	}

	
	public void NpcDeadB_1()
	{
		soundManager.StartEnemyGiroAtaque();
	}
	
	public void NpcDeadB_2()
	{
		soundManager.StartEnemyFrontal();
	}
	
	public void NpcDeadB_3()
	{
		soundManager.DoDamageSound();
	}
	
	public void NpcDeadB_4()
	{
		soundManager.DoDamageSound();
	}
}
