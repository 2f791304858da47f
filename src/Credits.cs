/*
 * Moves this object each frame by sending a negative, frame-time-scaled OnScroll message to its
 * own GameObject. Whenever its collider leaves the band between the camera's top and bottom edges,
 * it puts the object back at the bottom edge.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
	public Camera uiCamera;

	// Screen edge calculations
    float topPos;
    float bottomPos;
	
	void OnEnable ()
	{
	    if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

        Rect pixelRect = uiCamera.pixelRect;

        Vector3 tempVect = new Vector3(0, pixelRect.yMin, 0);
        // Rounds the screen-space edge to a whole pixel before converting it to world space; the
        // top edge below is handled the same way.
        tempVect.y = Mathf.RoundToInt(tempVect.y);
        tempVect = uiCamera.ScreenToWorldPoint(tempVect);
        bottomPos = tempVect.y;

        tempVect = new Vector3(0, pixelRect.yMax, 0);
        tempVect.y = Mathf.RoundToInt(tempVect.y);
        tempVect = uiCamera.ScreenToWorldPoint(tempVect);
        topPos = tempVect.y;
		
        transform.position = new Vector3(transform.position.x, bottomPos, transform.position.z);
	}
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update ()
	{
        gameObject.SendMessage("OnScroll", -1f * Time.deltaTime);
		
		// Reset
		if (uiCamera != null)
		{
	        // Both cases snap back to bottomPos: either the collider's lowest point has passed the
	        // top edge, or its highest point is more than 0.1 world units under the bottom edge.
	        if (collider.bounds.min.y > topPos)
	        {
	            //Change the position
	            transform.position = new Vector3(transform.position.x, bottomPos, transform.position.z);
	        }
	        else if (collider.bounds.max.y < bottomPos - 0.1f)
	        {
	            //Change the position
	            transform.position = new Vector3(transform.position.x, bottomPos, transform.position.z);
	        }
		}
	}
}
