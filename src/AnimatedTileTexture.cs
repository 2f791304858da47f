/*
 * Plays a sprite sheet by moving the main texture offset to one tile of a tileSizeX by tileSizeY
 * grid, picked from elapsed time and framesPerSecond, looping over all tiles.
 */
using UnityEngine;

public class AnimatedTileTexture : MonoBehaviour {
	public int materialIndex = 0 ;
	public int tileSizeX = 2;
	public int tileSizeY = 1;
	public float framesPerSecond = 0.0f;
	
	Material material;
	
	void Awake(){
		materialIndex = Mathf.Max( 0, materialIndex );
		
		MeshRenderer meshRenderer = transform.GetComponent<MeshRenderer>();
		
		if( meshRenderer != null && meshRenderer.materials.Length > materialIndex ){
			material = meshRenderer.materials[ materialIndex ];
		}
	}
	
	void Update(){
		if(tileSizeX<1) tileSizeX = 1;		
		if(tileSizeY<1) tileSizeY = 1;		

		if( material != null ){
			int tileIndex = (int)(Time.time * framesPerSecond);
			// Splitt into lines
			tileIndex = tileIndex % (tileSizeX * tileSizeY);
			
			var tileSize = new Vector2( 1.0f / tileSizeX, 1.0f / tileSizeY );
			
			var uIndex = tileIndex % tileSizeX;
			var vIndex = tileIndex / tileSizeX;
			
			// Rows count down from the top: in a 2x2 grid, tile 0 gives offset (0, 0.5) and tile 2
			// gives (0, 0).
			var offset = new Vector2( (uIndex * tileSize.x), 1.0f - tileSize.y - (vIndex * tileSize.y) );
			
			material.SetTextureOffset( "_MainTex", offset );
		}
	}
}
