/*
 * Lazily creates one shared object that holds the scene's GameParams and GameManager, guarded by a
 * double-checked lock. Both are looked up once, at first access, and stay null if they are absent
 * then.
 */
using UnityEngine;
public class Global{
	public static volatile Global instance = null;
	private static System.Object syncRoot = new System.Object();
	
	public GameParams gameParams;
	public GameManager gameManager;
	
	#region Singleton Methods
	public static Global Instance {
		get{
			if( instance == null ){
				lock( syncRoot ){
					if( instance == null ){
						instance = new Global();
					}
				}
			}
			return instance;
		}
	}
	
	public Global(){
		gameParams = (GameParams) GameObject.FindObjectOfType(typeof(GameParams));
		gameManager = (GameManager)GameObject.FindObjectOfType(typeof(GameManager));
	}
	#endregion
}
