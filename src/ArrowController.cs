/*
 * Shows this object's child renderers only while the player's NavMeshAgent has a path, and hides
 * them at start. Update compares against the cached hasPath flag, so renderers are toggled only
 * when the path state changes, not every frame.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour 
{
	private NavMeshAgent followAgent;
	private bool hasPath;
	
	// Use this for initialization
	void Start () 
	{
		followAgent = Global.Instance.gameParams.Player.GetComponent<NavMeshAgent>();
		
		hasPath = false;
		
		foreach(Transform t in transform)
		{
			t.renderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!hasPath && followAgent.hasPath)
		{	
			hasPath = true;
			
			foreach(Transform t in transform)
			{
				t.renderer.enabled = true;
			}
		}
		else if(hasPath && !followAgent.hasPath)
		{
			hasPath = false;
			
			foreach(Transform t in transform)
			{
				t.renderer.enabled = false;
			}
		}
	}
}
