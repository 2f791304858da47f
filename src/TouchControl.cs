using UnityEngine;

public class TouchMouse {
	public	Vector2 				position;				// Current position of the touch in pixel coordinates.
	public	Vector2 				positionViewport;				// Current position of the touch in pixel viewport coordinates.							
	public	Vector2 				deltaPosition;			// Delta position since last change.
	public	float 					deltaTime;				// Amount of time that has passed since the last state change.
	public	int 					tapCount;				// iPhone/iPad tap count.
	public	TouchPhase 				phase;					// Describes so called "phase" or the state of the touch.
	public	Vector2					startPosition;			// The screen location at which the finger first began to interact with the iPhone panel.
	public	Vector2					startPositionViewport;	// The screen location of startPosition converted to viewport space
}


/// <summary>
/// Keeps one TouchMouse per finger id in a static array shared by every instance. When it is not
/// running on Android or iOS, the left mouse button stands in for finger 0.
/// </summary>
public class TouchControl : MonoBehaviour 
{
	private		const	int			k_NUM_FINGERS		= 10;
	private		const	int			k_MOVEPIXELS		= 10;		// allow 10 pixels of travel before calling it a move
	public		static	TouchMouse[]	fingers;
	

	void Awake () 
	{
		// Finger ids of 10 or more would index past this array and throw.
		fingers = new TouchMouse[k_NUM_FINGERS];
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if( ( Application.platform == RuntimePlatform.Android ) || ( Application.platform == RuntimePlatform.IPhonePlayer ) ) 
		{
			int bit = 0;	
			foreach( Touch touch in Input.touches ) 
			{					
				// Ids are masked to 5 bits so the shift stays within an int. Only bits 0 to 9 are
				// checked later.
				bit |= 1 << (touch.fingerId & 0x1F);						// Store the finger ids as a bit pattern to iterate over later to detect fingers being removed
				if ( fingers[touch.fingerId] == null )
				{
					fingers[touch.fingerId] = new TouchMouse();
				}
		
				//copy data from Input.Touch to our own structure
				fingers[touch.fingerId].position				= touch.position;
				fingers[touch.fingerId].positionViewport		= ScreenCoordsToViewport( fingers[touch.fingerId].position );
				fingers[touch.fingerId].deltaPosition			= touch.deltaPosition;
				fingers[touch.fingerId].deltaTime				= touch.deltaTime;
				fingers[touch.fingerId].tapCount				= touch.tapCount;
				fingers[touch.fingerId].phase					= touch.phase;
				if ( touch.phase == TouchPhase.Began )
				{
					fingers[touch.fingerId].startPosition			= touch.position;
					fingers[touch.fingerId].startPositionViewport	= ScreenCoordsToViewport( fingers[touch.fingerId].startPosition );
				}
			}
			// Check to see if we lost any fingers without getting TouchPhase.Ended, just in case			
			for ( int i = 0; i < k_NUM_FINGERS; i++ )
			{
				// A slot whose finger did not appear this frame is cleared, even if Ended was
				// never reported for it.
				if( ( ( bit & ( 1 << i ) ) == 0 ) )
				{							
					if ( fingers[i] != null )
					{
						fingers[i] = null;
					} 
				}
			}				
			
		}
		// Special case for the Editor.  This is vastly different from the device.
		else
		{
			if ( Input.GetMouseButtonDown(0) == true )
			{		
				TouchMouse dataMouseFinger						= new TouchMouse();
				dataMouseFinger.position						= Input.mousePosition;
				dataMouseFinger.positionViewport				= ScreenCoordsToViewport( dataMouseFinger.position );
				dataMouseFinger.deltaPosition					= new Vector2( 0, 0 );
				dataMouseFinger.deltaTime						= 0;
				dataMouseFinger.tapCount						= 0;
				dataMouseFinger.phase							= TouchPhase.Began;
				dataMouseFinger.startPosition					= dataMouseFinger.position;
				dataMouseFinger.startPositionViewport			= ScreenCoordsToViewport( dataMouseFinger.startPosition );
				fingers[0]										= dataMouseFinger;				
			}
			else if ( Input.GetMouseButton(0) == true && fingers[0] != null )
			{				
				// The delta is measured before position is overwritten. A button already held
				// with no press seen first counts as no finger.
				fingers[0].deltaPosition						= (Vector2)Input.mousePosition - fingers[0].position;
				fingers[0].position								= Input.mousePosition;
				fingers[0].positionViewport						= ScreenCoordsToViewport( fingers[0].position );
			
				// Already a move, has been more than 10 pixels from start
				if ( fingers[0].phase == TouchPhase.Moved ) 
				{					
				}
				// Same as "Move", but not quite there yet.  Need to check in case we are moving slowly.
				else
				{					
					fingers[0].phase							= TouchPhase.Stationary;
					// With k_MOVEPIXELS = 10, a drag of 10 pixels stays Stationary and one of 10.5
					// becomes Moved. Once Moved, the phase does not go back.
					if ( Vector2.Distance( fingers[0].startPosition, fingers[0].position ) > k_MOVEPIXELS ) 
					{
						fingers[0].phase						= TouchPhase.Moved;
					}
				}
			}
			else
			{
				// The ended reported needs to survive for an entire frame.   Set it only now, but delete it the next frame
				if ( ( fingers[0] != null ) && ( fingers[0].phase != TouchPhase.Ended ) )
				{
					fingers[0].phase						= TouchPhase.Ended;					
				}
				// We did already send the "Ended" to the application, so just get rid of it in Editor I'll just set it to null
				else
				{
					fingers[0]								= null;					
				}
			}
		}
	}
	private Vector2 ScreenCoordsToViewport( Vector2 screenCoords )
	{
		Vector2	viewport;		
		// The result is 0 to 1 across the screen. For example, x = 480 on a 960-pixel-wide screen
		// gives 0.5.
		viewport.x = screenCoords.x / Screen.width;
		viewport.y = screenCoords.y / Screen.height;
		return viewport;
	}
}
