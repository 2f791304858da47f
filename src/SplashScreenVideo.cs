/*
 * Sets up in-app billing, plays the intro movie full screen until it ends or is tapped, then loads
 * the menu scene.
 */
using UnityEngine;

public class SplashScreenVideo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string base64EncodedPublicKey;		
		base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";	
		IABAndroid.init(base64EncodedPublicKey);
		
		Handheld.PlayFullScreenMovie("VALRALIN_ZENVATEC_IPAD.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		
		Application.LoadLevel("SpecialMenu");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
