/*
 * A plain data record of a pointer's current, start and delta positions in pixel and viewport
 * units, with its timing, taps and phase.
 */
using UnityEngine;

public class TouchMouse2
{
	
	// properties
	public Vector2 position;
	public Vector2 positionViewport;
	public Vector2 deltaPosition;
	public Vector2 deltaPositionViewport;
	public float deltaTime;
	public int tapCount;
	public TouchPhase phase;
	public Vector2 startPosition;
	public Vector2 startPositionViewport;
}
