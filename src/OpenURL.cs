using UnityEngine;

public class OpenURL : MonoBehaviour {
   
	
	/// <summary>
	/// Link to open.
	/// </summary>
	public string url = string.Empty;
	
	/// <summary>
	/// Link to the specified URL.
	/// </summary>
		
	public void OpenLink ()
	{
		// Each URL is recorded only once in the click table, always with the value "itunesClick".
		if(url!=null)
		{
			
			if(!GameManager.socialNetworkClick.ContainsKey(url))	
				GameManager.socialNetworkClick.Add(url,"itunesClick");
			
			Application.OpenURL(url);
		}
		
	}
}
