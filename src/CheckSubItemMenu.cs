/*
 * Shows or hides a label and the block under it whenever OnActivate arrives with a new state. The
 * label, or this object when none is set, is switched first. On hiding, each UITweener on it is
 * played forward and the parent UITable is told to lay itself out again. The lower block is then
 * switched the same way. When the label is visible, the block is pushed down by one line height
 * per text line plus one.
 */
using UnityEngine;

public class CheckSubItemMenu : MonoBehaviour
{
	public GameObject targetLabel;

	public GameObject targetMenuDown;

	public bool inverse = false;
	UITweener[] mTweens;
	public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;


	/// <summary>
	/// Tweeners are used to show or hide the widgets
	/// </summary>

	
	void OnActivate (bool isActive)
	{
		// targetLabel falls back to this object when unassigned; targetMenuDown below follows the
		// same rule.
		GameObject target = (targetLabel == null) ? gameObject : targetLabel;
		
		NGUITools.SetActive(target, isActive);
		if (!isActive)
		{
			
			mTweens = target.GetComponents<UITweener>();
			
			if (mTweens.Length == 0)
			{
				
				
				if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
				{
					NGUITools.SetActive(target, false);
				}
			}
			else
			{
				
				bool activated = false;
				for (int i = 0, imax = mTweens.Length; i < imax; i++)
				{
					UITweener tw = mTweens[i];
					if (!activated && !target.active)
					{
						activated = true;
						
						NGUITools.SetActive(target, true);
					}
					// Toggle the tweener logic
					tw.Play(!isActive);

					NGUITools.SetActive(target, false);
				}

				UITable parentTable = NGUITools.FindInParents<UITable>(gameObject);

				// Without a parent UITable the method returns here, so when hiding, the lower
				// block is left untouched.
				if(parentTable==null) return;

				parentTable.repositionNow = true;
			}
		}
		//-----------------Sub Item Down---------------------------
		GameObject targetDown = (targetMenuDown == null) ? gameObject : targetMenuDown;
	

		NGUITools.SetActive(targetDown, isActive);
		
		// The label is only active here when isActive is true, because the hiding path above
		// always ends with it switched off.
		if(target.active){
			
			UILabel myUILabel= target.GetComponentInChildren<UILabel>();
			
			string[] lines = myUILabel.processedText.Split(new char[] {'\n'});
			
			// Line height is taken from the label's x scale. Two text lines at scale 20 give
			// (2+1)*20 = 60, so the lower block is placed at y = -60.
			float actualY= (lines.Length+1)*myUILabel.transform.localScale.x;
			
			
			targetDown.transform.localPosition = new Vector3 (0, -actualY, 0);
		}
		
		if (!isActive)
		{
			
			mTweens = targetDown.GetComponents<UITweener>();
			
			if (mTweens.Length == 0)
			{
				
				
				if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
				{
					NGUITools.SetActive(targetDown, false);
				}
			}
			else
			{
				
				bool activated = false;
				for (int i = 0, imax = mTweens.Length; i < imax; i++)
				{
					UITweener tw = mTweens[i];
					if (!activated && !targetDown.active)
					{
						activated = true;
						
						NGUITools.SetActive(targetDown, true);
					}
					// Toggle the tweener logic
					tw.Play(!isActive);
					
					NGUITools.SetActive(targetDown, false);
				}
				
				UITable parentTable = NGUITools.FindInParents<UITable>(gameObject);
							
				if (parentTable == null) return;

				parentTable.repositionNow = true;
			}
		}
		
		
	}
}
