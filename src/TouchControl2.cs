using UnityEngine;

// A class to mimic Unity's Input.touchXXX scheme, but for non-customized Unity Remote and mouse entry

public class TouchControl2 : MonoBehaviour {
	
	public const int k_NUM_FINGERS = 10;
	public static TouchMouse2[] fingers = null;
	public static int nFingers = 0;

	public static bool[] swipeDone;
	
	// Use this for initialization
	void Start () {
		fingers = new TouchMouse2[k_NUM_FINGERS];
		swipeDone = new bool[k_NUM_FINGERS];

	}
	
	/*
	 * Generic touch : 
	 * Two types of touches are supported - phone and mouse.
	 * 
	 * On the phone, a max of 10 fingers are supported. As we are tracking our own
	 * specific use for the 10 real fingers or each 'finger' info of the phone, we
	 * are keeping track of the finger id to match successive movement and position
	 * changes.
	 
	 * On the mouse, only one finger is supported:
	 * finger 0 : off left mouse button button --> stationary --> moved(after certain threshold) --> ended --> off
	 */

	const int k_MOVEPIXELS = 10;	// to distinguish between tap and swipe

	// Update is called once per frame
	void Update () {
		// The array is recreated here if it is still null, so finger slots are available even if
		// this runs before Start.
		if (fingers == null) {
			fingers = new TouchMouse2[k_NUM_FINGERS];
		}
		nFingers = 0;
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			int validTouches = 0;
			foreach(Touch tch in Input.touches) {
				// One bit per fingerId seen this frame. fingerId must stay below k_NUM_FINGERS to
				// index the array; for example, ids 0 and 3 give mask 0b1001.
				validTouches = validTouches | (1 << tch.fingerId);
				if (fingers[tch.fingerId] == null) {
					fingers[tch.fingerId] = new TouchMouse2();
				}
				fingers[tch.fingerId].position = tch.position;
				fingers[tch.fingerId].positionViewport = ScreenCoordsToViewport(fingers[tch.fingerId].position);
				fingers[tch.fingerId].deltaPosition = tch.deltaPosition;
				fingers[tch.fingerId].deltaPositionViewport = ScreenCoordsToViewport(tch.deltaPosition);
				fingers[tch.fingerId].deltaTime = tch.deltaTime;
				fingers[tch.fingerId].tapCount = tch.tapCount;
				fingers[tch.fingerId].phase = tch.phase;
				nFingers++;
				// The start position is only written on Began, so it holds for the finger's whole
				// contact and can be compared against later positions.
				if (tch.phase == TouchPhase.Began) {
					fingers[tch.fingerId].startPosition = tch.position;
					fingers[tch.fingerId].startPositionViewport = ScreenCoordsToViewport(fingers[tch.fingerId].startPosition);
				}

			} // endforeach

			// loop through each index in finger array, if the finger was not set this cycle, return it null
			for (int i=0; i < k_NUM_FINGERS; i++) {
				// A slot whose fingerId was not reported this frame is cleared, so a null entry
				// means that finger is no longer down.
				if ( ((validTouches & (1 << i)) == 0) && (fingers[i] != null) ) {
					fingers[i] = null;
				}
			}
		} else {
			// With the mouse, one finger is counted on every frame until the release has been
			// reported.
			nFingers++;
			if (Input.GetMouseButtonDown(0))  {
				TouchMouse2 t = new TouchMouse2();
				t.position = Input.mousePosition;
				t.positionViewport = ScreenCoordsToViewport(t.position);
				t.deltaPosition = Vector2.zero;
				t.deltaTime = 0f;
				t.tapCount = 0;
				t.phase = TouchPhase.Began;
				t.startPosition = t.position;
				t.startPositionViewport = ScreenCoordsToViewport(t.startPosition);
				fingers[0] = t;
            } else if (Input.GetMouseButton(0) && fingers[0] != null) {
				// if it was already a move, it stays a move; otherwise it is stationary until past the threshold distance
				fingers[0].deltaPosition = (Vector2)Input.mousePosition - fingers[0].position;
				fingers[0].deltaPositionViewport = ScreenCoordsToViewport(fingers[0].deltaPosition);
				fingers[0].position = Input.mousePosition;
				fingers[0].positionViewport = ScreenCoordsToViewport(fingers[0].position);
				if (fingers[0].phase == TouchPhase.Moved) {
					// If this gets called a second time, then it's already changed to moved
				} else {
					fingers[0].phase = TouchPhase.Stationary;
					// A drag past 10 pixels from the press point becomes Moved and stays Moved
					// until release; shorter drags stay Stationary.
					if (Vector2.Distance(fingers[0].startPosition, fingers[0].position) > k_MOVEPIXELS) {
						fingers[0].phase = TouchPhase.Moved;
					}
				}
			} else if (fingers[0] != null && fingers[0].phase != TouchPhase.Ended) {
				fingers[0].phase = TouchPhase.Ended;
			} else {
				nFingers = 0;
				fingers[0] = null;
			}
		} // endif
		
		// This clears the swipe flag once a finger slot is freed, ended or cancelled.
		for (int i=0; i < k_NUM_FINGERS; i++) {
			// reset active swipe flag if finger has been freed or phase is in ended/cancelled state
			if (swipeDone[i]) {
				
				if ((fingers[i] == null) || ( (fingers[i].phase == TouchPhase.Ended) || 
				(fingers[i].phase == TouchPhase.Canceled) )) {
					swipeDone[i] = false;
				}
			}
			
		}
	} // end of Update

	Vector2 PositionToNormalPosition(Vector2 posViewport) {
		return posViewport;
	}

	// convert screen coords to viewport units
	public static Vector2 ScreenCoordsToViewport(Vector2 screenCoords) {
		// The result is a fraction of the screen, e.g. x = 540 on a 1080-wide screen gives 0.5.
		return new Vector2(screenCoords.x / Screen.width, screenCoords.y / Screen.height);
	}

	
	
} // end of class TouchControl2
