/*
 * Asset holding a list of animation clips; its setter stores the caller's list itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationsSetHolder : ScriptableObject
{
	public List<AnimationClip> content;
	
	public void GetAniationSetUpHolder(List<AnimationClip> content){
		this.content = content;
	}

}
