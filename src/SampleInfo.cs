using UnityEngine;

/**************************************************************
*  SampleInfo gui script for iTween demo page.
*  For full documentation visit http://itween.pixelplacement.com
/*************************************************************/ 

public class SampleInfo : MonoBehaviour {
	
	//needed for this example//
	void OnGUI () {
		// Immediate-mode GUI, so these labels are rebuilt on every OnGUI call.
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		GUILayout.BeginHorizontal();
			GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
			// Button returns true only in the frame it is clicked, so the URL opens once per
			// click.
			if(GUILayout.Button("http://itween.pixelplacement.com")) Application.OpenURL("http://itween.pixelplacement.com");
		GUILayout.EndHorizontal();
	}
}
