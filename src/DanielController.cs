/*
 * Shows subtitles in step with the Art_cinematic_2 clip on the daniel object. Start registers
 * callbacks through OnEndClip at set times into the clip, and each Text method overwrites
 * subsLabel. Finish clears the text, activates an optional object, crossfades daniel to the
 * waiting animation and enables the InteractiveObject on dummyInteractive so the player can use
 * it.
 */
using UnityEngine;

public class DanielController : MonoBehaviour 
{
	public GameObject daniel;
	public UILabel subsLabel;
	public GameObject objectToActitave;
	public GameObject dummyInteractive;
	
	// Use this for initialization
	void Start () 
	{
			OnEndClip.AddEvent(daniel, "Art_cinematic_2", gameObject, "TextA", 0f);
			// Times are seconds into the clip, so TextB stays on screen from about 4.17 s until
			// TextC replaces it at about 10.67 s.
			OnEndClip.AddEvent(daniel, "Art_cinematic_2", gameObject, "TextB", 4.166667f);
			OnEndClip.AddEvent(daniel, "Art_cinematic_2", gameObject, "TextC", 10.666667f);
			OnEndClip.AddEvent(daniel, "Art_cinematic_2", gameObject, "TextD", 17.333332f);
			OnEndClip.AddEvent(daniel, "Art_cinematic_2", gameObject, "Finish", daniel.animation["Art_cinematic_2"].clip.length * 0.99f); // So, it is triggered just before the end of the animation. It means the animation cannot loop.
	}

void Update () 
{
}
public void TextA()
{
		subsLabel.text = "Glad you could make it.";
}
	
public void TextB()
{
	subsLabel.text = "I'm Dr. Daniel Jackson.  Col. O'Neill thought you would be interested in seeing our private gallery. It's full of renderings from some of our past missions.";
}

public void TextC()
{
		subsLabel.text = "I'm sure you're curious about the images on the walls as well. I'm not at liberty to elaborate on them, but you might find a few clues about what's coming next for the future of SG-1.";
}

public void TextD()
{
		subsLabel.text = "Have a look for yourself...";
}

public void Finish()
{
	subsLabel.text = string.Empty;
	
	if(objectToActitave != null)
		objectToActitave.SetActiveRecursively(true);
	
	daniel.GetComponent<Animation>().CrossFade("waiting_answer_cinematic");
	// dummyInteractive must carry an InteractiveObject; enabling it is what lets the player
	// interact once the scene ends.
	dummyInteractive.GetComponent<InteractiveObject>().enabled = true;
	}
}
