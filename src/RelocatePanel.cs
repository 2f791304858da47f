using UnityEngine;
public class RelocatePanel : MonoBehaviour 
{
	UIDraggablePanel myPanel;

	// Use this for initialization
	void Awake () 
	{
		myPanel = GetComponent<UIDraggablePanel>();

	}
	public void RelocatePanelNow()
	{
		myPanel.RestrictWithinBounds(true);
	}
	// Update is called once per frame
	void FixedUpdate () 
	{
		myPanel.RestrictWithinBounds(true);
	}
}
