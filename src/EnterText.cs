using UnityEngine;

public class EnterText : MonoBehaviour
{
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update ()
	{
		// The object hides itself once its intro animation finishes.
		if (!animation.isPlaying)
		{
			gameObject.active = false;
		}
		else
		{
			// Plays five times faster during dodging time so the text does not hold up play.
			if (CloseCombatManager.dodgingTime)
			{
				animation[animation.clip.name].speed = 5f;
			}
			else
			{
				animation[animation.clip.name].speed = 1f;
			}
		}
	}
	
	void OnEnable()
	{
		animation.Play();
	}
}
