using UnityEngine;

public class GolfArrowOffset : MonoBehaviour {
	
	public float scrollSpeed = 0.5f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The offset keeps growing with time, and negating it scrolls the texture the other way.
		float offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(0f, -offset);
	}
}
