/*
 * Android start-up screen that checks the main expansion (OBB) file exists, loads it as an asset
 * bundle and then opens the next scene. OnGUI runs several times a frame, so alreadyLogged and
 * downloadForced each let it start loadLevel at most once. It starts loadLevel directly when the
 * main file is found, or after FetchOBB when it is not. loadLevel polls every half second until
 * the path exists, and downloadStarted lets only the first coroutine to reach that point do the
 * load.
 */
using UnityEngine;
using System.Collections;

public class DownloadObbExample2 : MonoBehaviour
{
	private string expPath;
	
	private string logtxt = "";
	
	private bool alreadyLogged = false;
	
	private bool downloadStarted = false;
	private bool downloadForced = false;
	
	public Texture2D background;
	
	public GUISkin mySkin;
	
	public Camera uiCamera;
	
	private string nextScene = "SpecialSplash" ;
	
	private void log(string t)
	{
		logtxt = logtxt + t + "\n";
	}
	
	protected IEnumerator loadLevel()
	{
		string mainPath;
		do
		{
			yield return new WaitForSeconds(0.5f);
			
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		
			log("waiting mainPath " + mainPath);
		
		} while(mainPath == null);
	
		if(downloadStarted == false)
		{
			log("space "+Caching.maximumAvailableDiskSpace);
		
			downloadStarted = true;
			
			string uri = "file://" + mainPath;
		
			log("downloading "+uri);
			
			WWW www = WWW.LoadFromCacheOrDownload(uri, 5);
			
			yield return www;
			
			yield return new WaitForSeconds(5);
			
			log("er "+www.error);
			log("a "+www);
			log("b "+www.isDone);
			log("c "+www.progress);
			log("d "+www.url);
			AssetBundle bundle = www.assetBundle;
			log("aaaabundle "+bundle);
		
			// A failed load has no bundle, so its name is logged only when there is one.
			if (bundle != null)
				log("bundle "+bundle.name);
		
			if (www.error != null)
			{
				log("wwww error "+www.error);
			}
			else
			{
				log("LoadLevel "+nextScene);
				Application.LoadLevel(nextScene);
			}
		}
	}
	
	void OnGUI()
	{
		// When no camera is assigned, one is found from this object's layer.
		if(uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
		
		GUI.DrawTexture(uiCamera.pixelRect, background);
	 
		if(!GooglePlayDownloader.RunningOnAndroid())
	    {
	    	GUI.Label(new Rect(10, 10, Screen.width-10, 20), "Use GooglePlayDownloader only on Android device!");
	    	return;
	    }
	
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		// A null path leaves only the message on screen, and no load is started.
		if(expPath == null)
		{
			GUI.Label(new Rect(10, 10, Screen.width-10, 20), "External storage is not available!");
	    }
		else
		{
			System.String mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			
			System.String patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
			
			if(!alreadyLogged)
			{
				alreadyLogged = true;
			
				log("a");
				log("expPath = " + expPath);
				log("Main = " + mainPath);
				log("b");
			
				if(mainPath != null)
				{
					StartCoroutine(loadLevel());
				}
			}
					
			if(mainPath == null)
			{
				if(!downloadForced)
				{			
					downloadForced = true;
			
					GooglePlayDownloader.FetchOBB();
			
					StartCoroutine(loadLevel());
				}
			}
		}
	}
}
