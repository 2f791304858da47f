/*
 * Keeps a reference from a marker icon to the InteractiveObject that created it, set by SetObj in
 * InteractiveObject.Start, and sizes the sprite pixel-perfect on Start.
 */
using UnityEngine;

public class SpriteExtraData : MonoBehaviour 
{
	private InteractiveObject objController;
	
	// Use this for initialization
	void Start ()
	{
		UISprite mySprite = gameObject.GetComponent<UISprite>();
		
		mySprite.MakePixelPerfect();
	}
	
	public void SetObj(InteractiveObject objToSet)
	{
		objController = objToSet;
	}
	
	public InteractiveObject GetObj()
	{
		return objController;
	}
}
