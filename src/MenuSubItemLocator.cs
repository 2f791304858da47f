/*
 * Holds inspector-set references to one sub-entry's widgets, with no logic.
 */
using UnityEngine;

public class MenuSubItemLocator : MonoBehaviour
{
	public UILabel Title;
	public UILabel Description;
	public GameObject Tween;

	
}
