/*
 * Handles the purchase panel's buttons. Restore and buy raise StoreKitEventListener.IsPurchasing,
 * start an IABAndroid request, set the walk state and hide the panel. Cancel sets the walk state
 * and hides only the panel for the current device. SetObjectToActivate forwards its target to a
 * StoreKitEventListener looked up by name.
 */
using UnityEngine;

public class PurchasePanel : MonoBehaviour {
	private GameObject objectToActivate;
	private GameObject interactiveObject;

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	
	private void OnRestoreButtonClicked()
	{
		StoreKitEventListener.IsPurchasing = true;
		IABAndroid.restoreTransactions();
		GameManager.SetWalkState(0.2f);
		gameObject.SetActiveRecursively(false);
		Global.Instance.gameParams.PurchasePanel.SetActiveRecursively(false);
		
	}
	
	private void OnBuyButtonClicked()
	{
		StoreKitEventListener.IsPurchasing = true;
		
		IABAndroid.purchaseProduct("com.raldania.sgapp.gallery");
		GameManager.SetWalkState(0.2f);
		gameObject.SetActiveRecursively(false);
		Global.Instance.gameParams.PurchasePanel.SetActiveRecursively(false);
		
	}
	
	/// <summary>
	/// Unlike restore and buy, cancel leaves IsPurchasing unchanged and starts no billing call.
	/// </summary>
	private void OnCancelButtonClicked()
	{
		Debug.Log("OnCancelButtonClicked");
		GameManager.SetWalkState(0.2f);
		// Only this path chooses the panel by device; restore and buy always hide PurchasePanel.
		if(Global.Instance.gameParams.isIpad)
		{
			Global.Instance.gameParams.PurchasePanel.SetActiveRecursively(false);
		}
		else
		{
			Global.Instance.gameParams.PurchasePanelIphone.SetActiveRecursively(false);
		}
	}
	
	public void SetObjectToActivate(GameObject InteractiveObject, GameObject ObjectToActive)
	{
		objectToActivate = ObjectToActive;
		interactiveObject = InteractiveObject;
		// GameObject.Find returns null when no active object has this name, so the GetComponent
		// call needs that object present.
		StoreKitEventListener storeKitEventListener = GameObject.Find("StoreKitEventListener").GetComponent<StoreKitEventListener>();
		storeKitEventListener.ObjectToActivate = ObjectToActive;
		storeKitEventListener.gameManager = Global.instance.gameManager.gameObject;
		
	}
}
