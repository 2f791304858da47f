/*
 * Shifts a material's main texture offset by a fixed step once per interval, for a set number of
 * steps, then sends OnFinishAnimationUV once. Awake picks the material and saves the interval;
 * Update counts down, steps and resets.
 */
using UnityEngine;

public class AnimatedOffsetTexture : MonoBehaviour {
	public int materialIndex = 0 ;
	public Vector2 offset = Vector2.zero;
	public float waitToUpdate = 1.0f;
	public int iterationNumber = 5;
	
	
	Vector2 currentOffset =  Vector2.zero;
	float updateInterval;	

	bool sendEvent = true;
	
	Material material;
	
	/// <summary>
	/// waitToUpdate acts as the countdown; updateInterval keeps the configured interval it
	/// resets to.
	/// </summary>
	void Awake(){
		materialIndex = Mathf.Max( 0, materialIndex );
		
		MeshRenderer meshRenderer = transform.GetComponent<MeshRenderer>();
		
		if( meshRenderer != null && meshRenderer.materials.Length > materialIndex ){
			material = meshRenderer.materials[ materialIndex ];
		}
		
		updateInterval	= waitToUpdate;
	}
	
	void Update(){
		
		if(iterationNumber>0)
		{
			waitToUpdate = Mathf.Max(0, waitToUpdate-Time.deltaTime);

			// Clamping at zero on the line above makes the countdown reach exactly 0, so this
			// equality test can fire.
			if(waitToUpdate == 0)
			{	
				waitToUpdate = updateInterval;
				currentOffset +=  offset;
				material.SetTextureOffset( "_MainTex", currentOffset );
				iterationNumber--;
			}
		}
		else if(sendEvent)
		{
			gameObject.SendMessage("OnFinishAnimationUV");
			sendEvent= false;
		}
	}
}
