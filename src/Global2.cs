/*
 * Holds shared settings in static fields and a lazily created single instance. When that instance
 * is first built, it finds the scene's TouchControl2 and resets CombatTime to 1.
 */
using UnityEngine;

public class Global2
{
    volatile public static Global2 	instance = null;
    static object syncRoot = new System.Object();
	
	public TouchControl2 touchControl;
	
	public static float crossFadeTime = 0.2f;
	
	public static string[] eventsNames = new string[] { "0_left_to_right", "1_upLeft_to_bottomRight", "2_up_to_down", "3_topRight_to_bottomLeft", "4_right_to_left", "5_bottomRight_to_upLeft", "6_down_to_up", "7_bottomLeft_To_upRight" };
	
	public static float CombatTime = 1.0f;

    public static Global2 Instance
    {
        get 
		{
			if (instance == null)
			{
				lock (syncRoot)
				{
					// Checked again inside the lock so that two threads racing past the outer
					// check build only one instance.
					if (instance == null) 
					{
						instance = new Global2();
					}
				}
			}
			
			return instance;
		}
    }
	
	public static void SetDefaultCrossFadeTime() {
		crossFadeTime = 0.2f;
	}
	
	public Global2() {
		touchControl = (TouchControl2)GameObject.FindObjectOfType(typeof(TouchControl2));
		CombatTime = 1f;
	}
}
