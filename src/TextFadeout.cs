using UnityEngine;

public class TextFadeout : MonoBehaviour {
	private	float		m_timer;	
	private UIWidget 	mWidget;
	
	// Use this for initialization
	void Awake () {
		mWidget = GetComponentInChildren<UIWidget>();
	}
	
	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Shows the text at full alpha at once. After a 0.5 s delay, it fades to zero over 0.5 s, so
	/// it is gone about 1 s after enabling.
	/// </summary>
	void OnEnable()
	{			
		Color oldCol = mWidget.color; 	
		Color newCol = mWidget.color;  
		oldCol.a = 0; 
		newCol.a = 1; 
		mWidget.color = newCol;
		
		TweenColor color =  TweenColor.Begin(gameObject, 0.5f, oldCol);
		color.method = UITweener.Method.EaseOut;
		color.delay = 0.5f;
	}
}
