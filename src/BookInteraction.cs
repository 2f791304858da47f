/*
 * Drives a page-turning book each frame by easing m_currentPage toward m_nextPage at a fixed rate
 * and writing the result, scaled to a percentage, into the MegaBook component's bookalpha. Button
 * handlers and the camera callbacks only set m_nextPage, and Update does the movement. After the
 * pages stop moving, m_hideTime counts down and then fades the arrow widgets out, and a tap or
 * click brings them back. Update also turns the up and down buttons on or off depending on whether
 * the book is open, at rest, and on its first or last page.
 */
using UnityEngine;
using BrataLix;

public class BookInteraction : MonoBehaviour 
{
	private bool bookOpen;
		
	public GameObject pivot;
	public GameObject backPanel;
	public GameObject objectMarkerIcon;
	
	public float numberPages;
	
	public float percentageByPage;
	public GameObject upButton;
	public GameObject downButton;
	
	public UIWidget upWidget;
	public UIWidget downWidget;
	public UIWidget xWidget;
	
	public float m_currentPage; //lerp auxiliar
	public float m_nextPage; //lerp auxiliar
	public bool m_fastMovement;
	private float m_hideTime;
	
	// Use this for initialization
	void Start () 
	{	
		// Integer division of the page count, so 8 pages give 2 + 4 = 6.
		numberPages = 2 + this.gameObject.transform.GetComponent<MegaBook>().pages.Count / 2; // 1 is the cover and 1 the end page
		// numberPages is a float, so 6 pages give about 16.67 each, and page 6 maps to bookalpha
		// 100.
		percentageByPage = 100/numberPages;	
		
		m_currentPage = 0;
		m_nextPage = 1;
		m_fastMovement = false;
		m_hideTime = 5.0f;
		
	}
	
	// Update is called once per frame
	void Update () 
	{		
		float alpha = this.gameObject.transform.GetComponent<MegaBook>().bookalpha;
		// The pivot is drawn only while the book is fully closed at alpha 0.
		if(alpha > 0)
		{
			pivot.renderer.enabled = false;	
		}
		else
		{			
			pivot.renderer.enabled = true;
		}
		
				
		// Turns 1.5 pages per second, or 10.5 with fast movement.
		float amt = Time.deltaTime * 1.5f;
		if(m_fastMovement)
		{
			amt *= 7f;
		}
		
		//touch detect show arrows
		if(TouchControl.fingers[0] != null) {
			if(TouchControl.fingers[0].phase == TouchPhase.Ended || TouchControl.fingers[0].phase == TouchPhase.Canceled) {
				UnHide();
			}
		}
		
		//move to next/previous
		if(m_nextPage > m_currentPage)
		{
			// Holding m_hideTime at 3 keeps the arrows visible while pages turn, so the fade
			// countdown starts only once the page settles.
			m_hideTime = 3.0f;
			m_currentPage += amt;
			// Clamps so the page never overshoots; for example, 1.98 plus 0.05 gives 2.03, which
			// becomes 2.
			if(m_currentPage > m_nextPage)
			{
				m_currentPage = m_nextPage;	
			}
		}
		else if(m_nextPage < m_currentPage)
		{
			m_hideTime = 3.0f;
			m_currentPage -= amt;
			if(m_currentPage < m_nextPage)
			{
				m_currentPage = m_nextPage;	
			}
		}
		else if(m_hideTime > 0 )
		{
			m_hideTime -= Time.deltaTime;
			// Fades all three widgets once, on the frame the timer crosses zero.
			if(m_hideTime <= 0)
			{
				HideArrow(upWidget, false);
				HideArrow(downWidget, false);
				HideArrow(xWidget, false);				
			}	
		}
		
		//update book
		this.gameObject.transform.GetComponent<MegaBook>().bookalpha = m_currentPage*percentageByPage;
		
		//update arrows
		if(!bookOpen || m_nextPage != m_currentPage)
		{
			//book is closed hide both arrows
			if(upButton.active)
			{
				// The alpha is zeroed instantly before deactivating, so ShowArrow later fades the
				// arrow in from transparent.
				HideArrow(upWidget, true);					
				upButton.SetActiveRecursively(false);
			}
			if(downButton.active)
			{
				HideArrow(downWidget, true);
				downButton.SetActiveRecursively(false);
			}
		}	
		else if(m_currentPage <= 1)
		{
			//don't show up, show book if closed
			if(upButton.active)
			{
				HideArrow(upWidget, true);	
				upButton.SetActiveRecursively(false);
			}
			if(!downButton.active)
			{
				// On page 1 or below, only the down arrow is offered.
				downButton.SetActiveRecursively(true);	
				ShowArrow(downWidget);
			}
		}
		else if(m_currentPage >= numberPages  - 1)
		{
			//don't show down
			if(!upButton.active)
			{
				upButton.SetActiveRecursively(true);	
				ShowArrow(upWidget);
			}
			if(downButton.active)
			{
				HideArrow(downWidget, true);
				downButton.SetActiveRecursively(false);
			}
		}
		else
		{
			//show both
			if(!upButton.active)
			{
				upButton.SetActiveRecursively(true);	
				ShowArrow(upWidget);
			}
			if(!downButton.active)
			{
				downButton.SetActiveRecursively(true);	
				ShowArrow(downWidget);
			}
		}
		
	}//update end
	
	
	public void ShowArrows()
	{
		// Restarts the visible period so the arrows stay up for another 3 seconds.
		m_hideTime = 3.0f;
		ShowArrow(upWidget);			
		ShowArrow(downWidget);
		ShowArrow(xWidget);	
	}
	
	public void ShowArrow(UIWidget arrowObj)
	{
		Color c = arrowObj.color;
		c.a = 1.0f;
        // Tweens only the alpha to 1 over half a second and keeps the widget's colour.
        TweenColor.Begin(arrowObj.gameObject, .5f, c);
	}
	
	public void HideArrow(UIWidget arrowObj, bool fast)
	{
		Color c = arrowObj.color;
		c.a = 0;
		if(fast)
		{
			arrowObj.color = c;
		}
		else
		{
        	TweenColor.Begin(arrowObj.gameObject, .5f, c);
		}
	}
	
	public void OnArrowDownClicked()
	{
		// When the arrows are hidden, the first click only reveals them and does not turn a page.
		if(m_hideTime <= 0)
		{
			ShowArrows();	
		}
		else if(m_currentPage < numberPages - 1)
		{
			m_nextPage = m_currentPage + 1;	
			// Truncation snaps to a whole page, so 2.4 becomes 3.4 and then 3.
			m_nextPage = (int)m_nextPage;
		}
	}
	
	public void OnArrowUpClicked()
	{
		if(m_hideTime <= 0)
		{
			ShowArrows();	
		}
		else if(m_currentPage >= 2) // don't go from page 1 to 0
		{
			// For example, 3.6 becomes 2.6 and then 2.
			m_nextPage = m_currentPage - 1;	
			m_nextPage = (int)m_nextPage;
		}
		
	}
	
	public void UnHide()
	{
		if(m_hideTime <= 0)
		{
			ShowArrows();	
		}
		// Keeps the arrows visible for 3 more seconds after any touch.
		m_hideTime = 3.0f;
	} 
	
	public void CameraFinish()
	{
		if(backPanel != null)
		{
			backPanel.SetActiveRecursively (true);
		}
		m_nextPage = 1; //move to start position
		m_fastMovement = false; //move slowly
		
		// Update shows the arrows only while bookOpen is true and the page is at rest.
		bookOpen = true;
		ShowArrows();
	} 
	
	
	public void OpenCover()
	{
		if(objectMarkerIcon != null)
		{
			objectMarkerIcon.GetComponent<MeshRenderer>().enabled = false;
		}	
	}
	
	void OnBackButtonClicked()
	{
		bookOpen = false;
		if(backPanel != null)
		{
			backPanel.SetActiveRecursively (false);
		}
		// Notifies the player camera's Camera_Clip that the clip has ended.
		Camera_Clip c_clip = Global.Instance.gameParams.PlayerCamera.gameObject.GetComponent<Camera_Clip>();
		c_clip.ClipEnded();
		
		if(objectMarkerIcon != null)
		{
			objectMarkerIcon.GetComponent<MeshRenderer>().enabled = true;
		}
		// Asks the player camera to change its field of view to 50 through SendMessage.
		Global.Instance.gameParams.PlayerCamera.gameObject.SendMessage ("ChangeFov",50f);
		
		m_nextPage = 0; //move to back cover
		m_fastMovement = true; //faster movement than next/prev page
	}
}
