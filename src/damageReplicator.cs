/*
 * Shows a damage mark at a random spot, fills it in over 0.2 seconds and destroys it after one
 * second.
 */
using UnityEngine;

public class damageReplicator : MonoBehaviour {
	
	UIFilledSprite fillSprite;
	
	private	float		m_timer;

	// Use this for initialization
	void Start () {
		fillSprite = gameObject.GetComponent<UIFilledSprite>();			
		m_timer = 0;	
		transform.localScale = new Vector3(249,256);
		
		float x = Random.Range(-200f,200f);
		float y = Random.Range(-100f,100f);
		transform.localPosition = new Vector3(x,y);
		
		// The int overload excludes the upper bound, so n is 0 or 1 and about half the marks turn
		// 90 degrees.
		int n = Random.Range(0,2);
		
		if (n == 1)
		{
			transform.localEulerAngles = new Vector3(0,0, 90);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		m_timer += Time.deltaTime;
		
		if (m_timer < 0.2f)
		{
			// At 0.1 seconds, for example, the fill is 0.5.
			fillSprite.fillAmount = m_timer/0.2f;	
		}
		else
		{
			fillSprite.fillAmount = 1;	
		}
		
		if (m_timer >= 1.0f)
		{
			Destroy(gameObject);
		}
	}
	
	void OnEnable()
	{
		m_timer = 0;
	}
}
