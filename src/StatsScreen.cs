/*
 * Fills five labels from CloseCombatManager statistics whenever the screen is enabled, so they
 * show a snapshot from that moment.
 */
using UnityEngine;

public class StatsScreen : MonoBehaviour {

	public UILabel labelLevel;
	public UILabel labelDodges;
	public UILabel labelParries;
	public UILabel labelBlocks;
	public UILabel labelXP;
	
	void OnEnable()
	{
		labelBlocks.text = "" + CloseCombatManager.statsBlocks;
		labelDodges.text = "" + CloseCombatManager.statsDodges;
		labelLevel.text = "" + CloseCombatManager.statsLevel;
		labelParries.text = "" + CloseCombatManager.statsParried;
		labelXP.text = "" + CloseCombatManager.statsXP;
	}
}
