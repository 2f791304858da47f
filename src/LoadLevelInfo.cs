/*
 * Holds level-loading and session data in one component on a GameObject named "LoadLevelInfo",
 * reached only through static methods that all go through GetLvlInfo. GetLvlInfo finds that object
 * or creates it. A level can be staged with SetPlayableLevel and launched later with
 * LoadPlayableLevel, or set and launched at once with LoadNewLevel. Both launch paths switch to
 * the "loading" scene, not the target scene, and leave the target name and ID here for that scene
 * to read. The same instance also carries device flags, the three Tauri flags with a dodge count,
 * and the level outcome.
 */
using UnityEngine;

public class LoadLevelInfo : MonoBehaviour
{
	public enum LevelState
	{
		Failed,
		Win,
		Survival,
		Replicators
	}
	
	/// <summary>
	/// Starts as Failed, the first enum value, until SetLvlState is called.
	/// </summary>
	private LevelState lvlState;
	/// <summary>
	/// Staged values written by SetPlayableLevel; they become current only when LoadPlayableLevel
	/// copies them into lvlName and lvlID.
	/// </summary>
	private string oldLvlName;
	private string lvlName;
	private int oldLvlID;
	private int lvlID;
	private bool tauri_1;
	/// <summary>
	/// Tauri_0 and Tauri_2 start true and Tauri_1 starts false, so the getters return these values
	/// until SetTauri runs.
	/// </summary>
	private bool tauri_0 = true;
	private bool tauri_2 = true;
	public int numDodges = 0;

	private bool isIphone = false;
	private bool isLowHardware = false;
		
	public LevelState LvlState 
	{
		set {lvlState = value;}
		get {return lvlState;}		
	}
		
	public string OldLvlName 
	{
		set {oldLvlName = value;}
		get {return oldLvlName;}		
	}
	
	public string LvlName 
	{
		set {lvlName = value;}
		get {return lvlName;}		
	}
	
	public int OldLvlID 
	{
		set {oldLvlID = value;}
		get {return oldLvlID;}		
	}
	
	public int LvlID 
	{
		set {lvlID = value;}
		get {return lvlID;}		
	}
	
	
	public bool Tauri_0 
	{
		set {tauri_0 = value;}
		get {return tauri_0;}		
	}
	
	public bool Tauri_1
	{
		set {tauri_1 = value;}
		get {return tauri_1;}		
	}
	
	public bool Tauri_2
	{
		set {tauri_2 = value;}
		get {return tauri_2;}		
	}

	// Use this for initialization
	void Start () {
		// Keeps the holder alive across scene loads, so values set before switching to "loading"
		// are still there afterwards.
		DontDestroyOnLoad (this);
	}
	
	private static LoadLevelInfo GetLvlInfo()
	{
		// Looked up by name on every call; if no such object exists a new one is created, so reads
		// then return field defaults such as a null LvlName and an LvlID of 0.
		GameObject lvlInfoObj = GameObject.Find("LoadLevelInfo");
		
		if(lvlInfoObj == null)
		{
			lvlInfoObj = new GameObject("LoadLevelInfo");
			lvlInfoObj.AddComponent<LoadLevelInfo>();
		}
		
		LoadLevelInfo lvlInfo = lvlInfoObj.GetComponent<LoadLevelInfo>();
		
		return lvlInfo;
	}
	
	public static string GetLvlName()
	{	
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		return lvlInfo.LvlName;
	}
	
	public static void SetPlayableLevel(string levelName, int levelID)
	{		
		LoadLevelInfo lvlInfo = GetLvlInfo();		
		
		lvlInfo.OldLvlName = levelName;
		lvlInfo.OldLvlID = levelID;
	}
	
	public static void LoadPlayableLevel()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		lvlInfo.LvlName = lvlInfo.OldLvlName;
		lvlInfo.LvlID = lvlInfo.OldLvlID;
		
		Application.LoadLevel("loading");
	}
		
	public static void LoadNewLevel(string levelName, int levelID)
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		lvlInfo.LvlName = levelName;
		lvlInfo.LvlID = levelID;
		
		Application.LoadLevel("loading");
	}
	
	/// <summary>
	/// Leaves LvlID as it was, so the ID from the previous load carries over.
	/// </summary>
	public static void LoadNewLevel(string levelName)
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		lvlInfo.LvlName = levelName;
		
		Application.LoadLevel("loading");
	}
	
	public static int GetLvlID()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		return lvlInfo.LvlID;
	}
	
	public static void SetGenericInfo(bool _isIphone, bool _isLowHardware)
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		lvlInfo.isIphone = _isIphone;
		lvlInfo.isLowHardware = _isLowHardware;
	}
	
	public static bool GetIsIphone()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		return lvlInfo.isIphone;
	}
		
	public static bool GetIsLowHardware()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		return lvlInfo.isLowHardware;
	}
	
	/// <summary>
	/// Overwrites all four values together; no setter changes a single flag.
	/// </summary>
	public static void SetTauri(bool _tauri_0, bool _tauri_1, bool _tauri_2, int dodges)
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();
		
		lvlInfo.Tauri_0 = _tauri_0;
		lvlInfo.Tauri_1 = _tauri_1;
		lvlInfo.Tauri_2 = _tauri_2;
		lvlInfo.numDodges = dodges;
	}
	
	public static int GetTauri_2_Dodges()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();

		return lvlInfo.numDodges;
	}
	
	public static bool GetTauri_0()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();

		return lvlInfo.Tauri_0;
	}
	
	public static bool GetTauri_1()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();

		return lvlInfo.Tauri_1;
	}
	
	public static bool GetTauri_2()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();

		return lvlInfo.Tauri_2;
	}
	
	public static void SetLvlState(LevelState _lvlState)
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();

		lvlInfo.LvlState = _lvlState;
	}

	public static LevelState GetLvlState()
	{
		LoadLevelInfo lvlInfo = GetLvlInfo();

		return lvlInfo.LvlState;
	}
}
