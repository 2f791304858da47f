/*
 * Runs the options screen: the same stat-upgrade logic as the results screen, using the same
 * PlayerPrefs keys, plus a volume slider bound to AudioListener.volume. Update calls Update_Stats
 * every frame, but it only rereads PlayerPrefs and redraws after a purchase handler sets
 * doUpdateStats.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour
{
	public UIButton button_Plus_0;
	public UIButton button_Plus_1;
	public UIButton button_Plus_2;
	public UIButton button_Plus_3;
	
	public UILabel label_lvl_0;
	public UILabel label_lvl_1;
	public UILabel label_lvl_2;
	public UILabel label_lvl_3;

	public UILabel label_cost_0;
	public UILabel label_cost_1;
	public UILabel label_cost_2;
	public UILabel label_cost_3;

	public UILabel label_experience;
	private int currentExperience;
	
	public UISlider volumeSlider;
	public UILabel volumeLabel;
	
	private int level_health;
	private int level_shield;
	private int level_attack;
	private int level_defense;
	
	private bool doUpdateStats = true;
	
	void Start ()
	{
		currentExperience = PlayerPrefs.GetInt("PlayerExperience", 0);
		// The slider starts at the current global volume; OnSliderChange writes its value back.
		volumeSlider.sliderValue = AudioListener.volume;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Update_Stats();
		
		// Shows the volume as a truncated percentage; for example, 0.756 becomes 75.
		volumeLabel.text = ""+(int)(AudioListener.volume * 100);
	}
	
	public void Update_Stats ()
	{
		if (doUpdateStats == true)
		{
			doUpdateStats = false;
			
			currentExperience = PlayerPrefs.GetInt("PlayerExperience", 0);
			// Levels default to 1, and the keys must match the purchase handlers exactly,
			// including the capital H in Health.
			level_health = PlayerPrefs.GetInt("PlayerExperience_Health", 1);
			level_shield = PlayerPrefs.GetInt("PlayerExperience_shield", 1);
			level_attack = PlayerPrefs.GetInt("PlayerExperience_attack", 1);
			level_defense = PlayerPrefs.GetInt("PlayerExperience_defense", 1);
			
			// The upgrade cost is 100 XP times the current level. When the cost exceeds the
			// experience the button is switched off, and this method never switches one back on.
			if (level_health * 100 > currentExperience)
			{
				button_Plus_0.isEnabled = false;
			}
		
			if (level_shield * 100 > currentExperience)
			{
				button_Plus_1.isEnabled = false;
			}
		
			if (level_attack * 100 > currentExperience)
			{
				button_Plus_2.isEnabled = false;
			}
		
			if (level_defense * 100 > currentExperience)
			{
				button_Plus_3.isEnabled = false;
			}
			
			
			label_lvl_0.text = "Level "+level_health;
			label_lvl_1.text = "Level "+level_shield;
			label_lvl_2.text = "Level "+level_attack;
			label_lvl_3.text = "Level "+level_defense;

			label_cost_0.text = "-"+(level_health * 100)+"XP";
			label_cost_1.text = "-"+(level_shield * 100)+"XP";
			label_cost_2.text = "-"+(level_attack * 100)+"XP";
			label_cost_3.text = "-"+(level_defense * 100)+"XP";

			label_experience.text = ""+currentExperience;
		}
	}
	
	public void Button_Plus_0()
	{
		doUpdateStats = true;
		// Deducts the cost at the level before the increment (for example, level 4 costs 400 XP
		// and becomes 5), then saves both values so the next Update_Stats pass reads them back.
		currentExperience -= (level_health * 100);
		level_health += 1;
		PlayerPrefs.SetInt("PlayerExperience", currentExperience);
		PlayerPrefs.SetInt("PlayerExperience_Health", level_health);
		PlayerPrefs.Save();
	}
	
	public void Button_Plus_1()
	{
		doUpdateStats = true;
		currentExperience -= (level_shield * 100);
		level_shield += 1;
		PlayerPrefs.SetInt("PlayerExperience", currentExperience);
		PlayerPrefs.SetInt("PlayerExperience_shield", level_shield);
		PlayerPrefs.Save();
	}
	
	public void Button_Plus_2()
	{
		doUpdateStats = true;
		currentExperience -= (level_attack * 100);
		level_attack += 1;
		PlayerPrefs.SetInt("PlayerExperience", currentExperience);
		PlayerPrefs.SetInt("PlayerExperience_attack", level_attack);
		PlayerPrefs.Save();
	}
	
	public void Button_Plus_3()
	{
		doUpdateStats = true;
		currentExperience -= (level_defense * 100);
		level_defense += 1;
		PlayerPrefs.SetInt("PlayerExperience", currentExperience);
		PlayerPrefs.SetInt("PlayerExperience_defense", level_defense);
		PlayerPrefs.Save();
	}
	
	public void OnSliderChange (float stepValue)
	{
		// Sets the listener volume directly; the label follows on the next Update.
		AudioListener.volume = stepValue;
	}
	
	public void GotoMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
}
