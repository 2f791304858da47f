/*
 * Scrolls a material's main texture offset continuously at speed units per second, using the
 * material at materialIndex on this object's MeshRenderer; nothing scrolls if that renderer or
 * index is missing.
 */
using UnityEngine;

public class AnimatedTextureUV : MonoBehaviour {
	public int materialIndex = 0 ;
	public Vector2 speed = Vector2.zero;
	
	Vector2 offset =  Vector2.zero;
	
	Material material;
	
	void Awake(){
		materialIndex = Mathf.Max( 0, materialIndex );
		
		MeshRenderer meshRenderer = transform.GetComponent<MeshRenderer>();
		
		if( meshRenderer != null && meshRenderer.materials.Length > materialIndex ){
			material = meshRenderer.materials[ materialIndex ];
		}
	}
	
	void Update(){
		
		if( material != null ){	
			offset += this.speed* Time.deltaTime;		
			material.SetTextureOffset( "_MainTex", offset );
		}
	}
}
