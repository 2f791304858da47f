/*
 * Lets other code attach named messages to points in an animation clip played by an object's
 * Animation component. The clip events call ClipEnded or PlayEvent on that object, and these
 * forward the message with SendMessage to the registered receiver.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnEndClip : MonoBehaviour {

	public AnimationEvent endClipEvent;
	public GameObject objectEndToCall;
	public string  functionEndToCall;
	
	Dictionary<string, GameObject> toCall = new Dictionary<string, GameObject>();

	public static void AddEndEvent(GameObject objToAttach, string animToPlay, GameObject objToCall, string funcToCall)
	{
		OnEndClip component = objToAttach.GetComponent<OnEndClip>();
		if(component == null)
			component = objToAttach.AddComponent<OnEndClip>();
		
		component.objectEndToCall = objToCall;
		component.functionEndToCall = funcToCall;
		
		// The end event is added only once per component, at 99% of the clip, so a 2 second clip
		// fires at 1.98 s. Later calls only change the receiver and the message.
		if(component.endClipEvent == null){
			component.endClipEvent = new AnimationEvent();
			component.endClipEvent.time = component.animation[animToPlay].clip.length * 0.99f;
			component.endClipEvent.functionName = "ClipEnded";
			component.animation[animToPlay].clip.AddEvent(component.endClipEvent);
		}
	}
	


	public void ClipEnded() {
		objectEndToCall.SendMessage(functionEndToCall);
	}
	
	public static void AddEvent(GameObject objToAttach, string animToPlay, GameObject objToCall, string funcToCall, float time)
	{
		OnEndClip component = objToAttach.GetComponent<OnEndClip>();
		if(component == null)
			component = objToAttach.AddComponent<OnEndClip>();
		// Keys are message names, so Dictionary.Add throws if the same name is registered twice on
		// one object.
		component.toCall.Add(funcToCall,objToCall);
		
		AnimationEvent clipEvent = new AnimationEvent();
		clipEvent.time = time;
		clipEvent.functionName = "PlayEvent";
		clipEvent.stringParameter = funcToCall;
		component.animation[animToPlay].clip.AddEvent(clipEvent);
	}
	
	public void PlayEvent(string funcToCall) {
		
		GameObject obj = null;
		toCall.TryGetValue(funcToCall,out obj);

		obj.SendMessage(funcToCall);
	}
}
