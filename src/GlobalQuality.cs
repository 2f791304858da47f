/*
 * Empty component: its Start and Update hooks do nothing.
 */
using UnityEngine;

public class GlobalQuality : MonoBehaviour {
	
	
	
	
	void Start () {	
	
	}
	
	void Update () {
	
	}


}
