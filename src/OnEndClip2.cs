/*
 * Hooks animation events onto a clip of an object's Animation component and relays them through
 * SendMessage to other objects. AddEndEvent fires ClipEnded near the clip's end, using one shared
 * target; AddEvent fires PlayEvent at a set time, which uses the event's string to look up its
 * target in toCall.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnEndClip2 : MonoBehaviour {

	public AnimationEvent endClipEvent;

	public GameObject objectEndToCall;
	public string functionEndToCall;

	private Dictionary <string, GameObject> toCall = new Dictionary<string, GameObject>();


	public static void AddEndEvent(GameObject objToAttach,string animToPlay, GameObject objToCall,string funcToCall)
	{
		OnEndClip2 ts = objToAttach.GetComponent<OnEndClip2>();
		
		if(ts== null)
		{
			ts = objToAttach.AddComponent<OnEndClip2>();
		}

		ts.objectEndToCall = objToCall;
		ts.functionEndToCall = funcToCall;

		// The end event is added only once per component, so later calls just swap the target
		// ClipEnded messages.
		if ( ts.endClipEvent == null) {
						ts.endClipEvent = new AnimationEvent ();
						// A 2-second clip gets its event at 1.98 seconds.
						ts.endClipEvent.time = ts.animation [animToPlay].clip.length * .99f;
						ts.endClipEvent.functionName = "ClipEnded";
						ts.animation [animToPlay].clip.AddEvent (ts.endClipEvent);
		}
	}


	public void ClipEnded()
	{
		objectEndToCall.SendMessage(functionEndToCall);
	}



	public static void AddEvent(GameObject objToAttach,string animToPlay, GameObject objToCall,string funcToCall,float time)
	{
		OnEndClip2 ts = objToAttach.GetComponent<OnEndClip2>();
		
		if(ts== null)
		{
			ts = objToAttach.AddComponent<OnEndClip2>();
		}

		// Dictionary.Add throws if this function name is already registered on this component.
		ts.toCall.Add (funcToCall, objToCall);
		AnimationEvent e = new AnimationEvent();
		e.time = time;
		e.functionName = "PlayEvent";
		e.stringParameter = funcToCall;
		
		ts.animation[animToPlay].clip.AddEvent(e);
	}

	public void PlayEvent(string funcToCall)
	{
		GameObject obj = null;
		toCall.TryGetValue (funcToCall, out obj);
		obj.SendMessage(funcToCall);
	}


}
