using UnityEngine;
using System;

public class SpecialTealPurchaseManager : MonoBehaviour
{
	public UILabel purchasePrice;
	
	// Use this for initialization
	void Start ()
	{
		string base64EncodedPublicKey;		
		base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";		
		// Billing must be initialised before any purchase or restore call on this screen.
		IABAndroid.init(base64EncodedPublicKey);

		purchasePrice.text = String.Empty;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void Press_ButtonBack()
	{
		Application.LoadLevel("SpecialMenu");
	}
	
	public void Press_ButtonPurchase()
	{
		// This product id must match the one checked in purchaseSucceededEvent.
		IABAndroid.purchaseProduct("com.raldania.sgapp.tealc");
	}
	
	public void Press_ButtonRestore()
	{
		//restore all previously acquired transactions that have not been disposed
		IABAndroid.restoreTransactions();
	}
	
	public void Press_ButtonTrailer()
	{
		FlurryAndroid.logEvent("Trailer started");
		// Trailer
		IABAndroid.purchaseProduct("android.test.purchased");
		string strGameDemo = "TR_Trailer.mp4";
		
		Handheld.PlayFullScreenMovie(strGameDemo, Color.black, FullScreenMovieControlMode.Hidden);
	}

	/// <summary>
	/// Subscribing and unsubscribing are paired so the static events never call a disabled or
	/// destroyed component.
	/// </summary>
	private void OnEnable()
	{
		// Listens to all the PurchaseSucceeded events.  
		// The string parameters are the productId and the developerPayload if it was set.
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
	}
	
	
	private void OnDisable()
	{
		// Remove all event handlers
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
	}

	/// <summary>
	/// A cancelled purchase leaves all stored state unchanged.
	/// </summary>
	void purchaseCancelledEvent( string productId, string developerPayload )
	{
	}
	
	void purchaseSucceededEvent( string productId, string developerPayload )
	{
		if (string.Compare(productId, "com.raldania.sgapp.tealc") == 0)
		{
			// Saved explicitly before the scene change so the flag persists even if the app exits
			// right away.
			PlayerPrefs.SetInt("isTealPurchased",1);
			PlayerPrefs.Save();
			Application.LoadLevel("MainMenu");
		}
	}
}
