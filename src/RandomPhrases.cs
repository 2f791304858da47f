/*
 * Makes a character speak phrases in a shuffled order. Talk, sent by InteractiveObject's
 * RandomTalk case, disables interaction, plays one of two answer animations at random and starts
 * ShowPhrase. That coroutine shows the current phrase, waits, restores the waiting animation,
 * re-enables interaction and advances the index, wrapping to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomPhrases : MonoBehaviour 
{
	public float showTimeFactor = 1;

	public UILabel subsLabel;
	public string[] phrases;
	private int currentPhrase;
	private float letterTime = 0.05f;
	
	public Animation model;
	
	// Use this for initialization
	void Start () 
	{
		Shuffle(phrases);	
	}
	
	public void Talk()
	{
		gameObject.GetComponent<InteractiveObject>().enabled = false;
		
		if(Random.value >= 0.5f)
				model.CrossFade("answer_cinematic");
			else
				model.CrossFade("answer_cinematic_2");
		
		StartCoroutine(ShowPhrase());
	}
	
	public IEnumerator ShowPhrase()
	{
		subsLabel.text = phrases[currentPhrase];
		
		// Display time is length × 0.05 × showTimeFactor; 40 characters at factor 1 stay 2
		// seconds.
		yield return new WaitForSeconds(phrases[currentPhrase].Length * letterTime * showTimeFactor);
		
		subsLabel.text = string.Empty;
		
		model.CrossFade("waiting_answer_cinematic");
		
		gameObject.GetComponent<InteractiveObject>().enabled = true;
		
		currentPhrase++;
		
		if(currentPhrase >= phrases.Length)
			currentPhrase = 0;
	}
	
	/// <summary>
	/// Fisher–Yates shuffle in place: from the end, each slot swaps with a random earlier or equal
	/// slot; arrays of 0 or 1 items are unchanged.
	/// </summary>
	public void Shuffle (string[] array) 
	{
        System.Random _random = new System.Random ();
 
        int n = array.Length;
        while (n > 1) {
            int k = _random.Next (n--);
            string temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }
}
