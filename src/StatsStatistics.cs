/*
 * Shows one CloseCombatManager level on this object's UILabel, chosen by statsType.
 */
using UnityEngine;

public class StatsStatistics : MonoBehaviour {

	public enum StatsType
	{
		attack,
		defense,
		health,
		shields
	}
	
	UILabel textLabel;
	public StatsType statsType = StatsType.attack;
	
	// Use this for initialization
	void Start () {
		textLabel = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, so the label follows level changes; for example health with
		// levelHealth 3 shows "Level 3".
		switch (statsType)
		{
		case StatsType.attack:
			textLabel.text = "Level " + CloseCombatManager.levelAttack;
			break;
		case StatsType.defense:
			textLabel.text = "Level " + CloseCombatManager.levelDefense;
			break;
		case StatsType.health:
			textLabel.text = "Level " + CloseCombatManager.levelHealth;
			break;
		case StatsType.shields:
			textLabel.text = "Level " + CloseCombatManager.levelShield;
			break;
		}			
	}
}
