/*
 * Each frame, shows or hides the up and down arrow hints of the scroll bar on this object, based
 * on its bar size and scroll position. Nothing happens unless the bar and both arrows are set.
 */
using UnityEngine;

public class MenuItemScrollBarController : MonoBehaviour {

	UIScrollBar myUIScrollBar;

	public UIDraggablePanel myUIDraggablePanel;

	public UISprite myUISpriteDown;
	public GameObject myUISpriteUp;

	
	// Use this for initialization
	void Start () 
	{
		myUIScrollBar = GetComponent<UIScrollBar>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(myUIScrollBar!=null && myUISpriteDown != null && myUISpriteUp != null)
		{
			// A bar size of 1 means the content fits, so neither arrow shows. At scroll value 1
			// only up shows, at 0 only down shows, and otherwise both show.
			if(Mathf.Approximately(myUIScrollBar.barSize,1))
			{
				myUISpriteDown.enabled = false;
				myUISpriteUp.SetActiveRecursively(false);
			}
			else
			{
				if(Mathf.Approximately(myUIScrollBar.scrollValue,1))
				{
					myUISpriteDown.enabled = false;
					myUISpriteUp.SetActiveRecursively(true);
				}
				else
				{
					if(Mathf.Approximately(myUIScrollBar.scrollValue,0))
					{
						myUISpriteDown.enabled = true;
						myUISpriteUp.SetActiveRecursively(false);
					}
					else
					{
						myUISpriteDown.enabled = true;
						myUISpriteUp.SetActiveRecursively(true);
					}
					
				}
				
			}
			
		}
	}
}
