/*
 * Holds inspector-set references to one menu entry's widgets, with no logic.
 */
using UnityEngine;

public class MenuItemLocator : MonoBehaviour
{
	public UILabel Title;
	public UITexture Image;
	public UITable Table;
	public OpenURL iTunes;
	public GameObject Facebook;
	public GameObject Twitter;
	
}
