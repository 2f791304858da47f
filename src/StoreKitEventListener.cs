using UnityEngine;

/// <summary>
/// Listens to the store's answers for the art gallery purchase. PurchasePanel hands it the door to
/// activate and the GameManager object; IsPurchasing is cleared on every answer.
/// </summary>
public class StoreKitEventListener : MonoBehaviour
{
	public static bool IsPurchasing = false;
	
	public GameObject ObjectToActivate;
	public GameObject gameManager;
	
	const string productId = "com.raldania.sgapp.gallery";
	
	void OnEnable()
	{
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
	}
	
	void OnDisable()
	{
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
	}
	
	void purchaseCancelledEvent(string id, string developerPayload)
	{
		IsPurchasing = false;
	}
	
	void purchaseSucceededEvent(string id, string developerPayload)
	{
		IsPurchasing = false;
		if (id != productId)
			return;
		
		if (ObjectToActivate != null)
			ObjectToActivate.SetActiveRecursively(true);
		if (gameManager != null)
			gameManager.SendMessage("DoPurchase");
	}
}
