/*
 * Closes the root menu: Back waits 0.1 seconds, then restores walking and destroys the menu, but
 * only if a GameManager was found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MenuRootController : MonoBehaviour 
{
	

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{


	}
	public void Back() {
		
		StartCoroutine(ApplyBack());
	}
	IEnumerator ApplyBack() {
		
		yield return new WaitForSeconds(0.1f);
		
		GameManager gameManager = Global.Instance.gameManager;
		if( gameManager != null ){
			
			GameManager.SetWalkState(0.2f);
			Destroy(gameObject);
			
			
		}
		
	}
}
