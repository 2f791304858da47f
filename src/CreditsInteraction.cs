/*
 * Scrolls the credits text upward while it is active and puts it back at its starting position
 * when the credits are closed.
 */
using UnityEngine;

public class CreditsInteraction : MonoBehaviour {

	public GameObject creditsPanel;
	public Transform textLabel;
	
	public Vector3 initialPositionText;
	// Use this for initialization
	void Start () {
	
		initialPositionText = textLabel.transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(textLabel.gameObject.active)
		{
			Vector3 myTextPos = textLabel.transform.localPosition;
			myTextPos.y += Time.deltaTime*35;
			
			textLabel.transform.localPosition = myTextPos;
			
			
			// Wraps the text from above y 1070 back to -830 so the roll repeats; at 35 units per
			// second one pass takes about 54 seconds.
			if(textLabel.localPosition.y>1070)
				textLabel.localPosition = new Vector3(textLabel.localPosition.x,-830,textLabel.localPosition.z);
			
		}
	}
	
	public void CreditsBack()
	{
		creditsPanel.SetActiveRecursively(false);
		textLabel.transform.position = initialPositionText;
	}
}
