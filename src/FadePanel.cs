/*
 * Fades every UIWidget found under this object at Start from opaque to transparent over duration
 * seconds, then back to opaque over the same time. After that the component removes itself. Time
 * comes from realtimeSinceStartup, so timeScale does not affect the fade.
 */
using UnityEngine;

public class FadePanel : MonoBehaviour {
	
	private bool ImageChanged;
	public float duration = 1.0f;
	private float mStart;
	UIWidget[] mWidgets;
	
	// Use this for initialization
	void Start () {
		mStart = Time.realtimeSinceStartup;
		mWidgets = GetComponentsInChildren<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!ImageChanged)
		{
			// Alpha falls linearly: with duration 2, one second in gives 1 - 0.5 = 0.5. Clamp01
			// lets it reach exactly 0, so the equality test below fires.
			float val = (duration > 0f) ? 1f - Mathf.Clamp01((Time.realtimeSinceStartup - mStart) / duration) : 0f;
			foreach (UIWidget widget in mWidgets)
			{
				Color c = widget.color;
				c.a = val;
				widget.color = c;
			}
			if(val ==0)
			{
				ImageChanged = true; 
				mStart = Time.realtimeSinceStartup;
			}
		}else if(ImageChanged)
		{
			float val = (duration > 0f) ? 0f + Mathf.Clamp01((Time.realtimeSinceStartup - mStart) / duration) : 1f;
			foreach (UIWidget widget in mWidgets)
			{
				Color c = widget.color;
				c.a = val;
				widget.color = c;
			}
			if(val ==1)
			{
				Destroy(this);
				return;
			}
		}
	}
}
