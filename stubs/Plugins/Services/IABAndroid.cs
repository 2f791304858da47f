// Stand-in for the Prime31 Google Play billing plug-in (IABAndroid, IABAndroidManager): billing cannot be had here, so
// every purchase and restore answers NOT purchased, a frame or two later, through IABAndroidManager.purchaseCancelledEvent
// (productId, developerPayload ""), reported as "purchase: PRODUCT cancelled" ("purchase: restore cancelled", productId "").
// Only a test's own code may set IABAndroid.testAnswerPurchased (false by default; nothing in the game or scenes sets it):
// while it is true a purchase answers purchaseSucceededEvent and "purchase: PRODUCT purchased" instead.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class IABAndroid
{
	public static bool testAnswerPurchased = false;

	// The key is reported as "purchase: init KEY"; there is no service to check it against.
	public static void init(string key)
	{
		Engine.Report("purchase: init " + key);
	}

	public static void purchaseProduct(string productId)
	{
		IABAndroidManager.Queue(productId, testAnswerPurchased);
	}

	public static void restoreTransactions()
	{
		IABAndroidManager.Queue(string.Empty, false);
	}
}

// The billing events, delivered by the manager object (one placed in a scene or prefab, else a hidden "IABAndroidManager"
// made on demand; either keeps its root object across loads, as the plug-in's manager does) on the first frame that
// starts after the request.
public class IABAndroidManager : MonoBehaviour
{
	public static event System.Action<string, string> purchaseSucceededEvent;
	public static event System.Action<string, string> purchaseCancelledEvent;

	class Answer { public string id; public bool purchased, due; }
	static IABAndroidManager instance;
	readonly List<Answer> pending = new List<Answer>();

	void Awake()
	{
		if (instance == null) instance = this;
		DontDestroyOnLoad(gameObject);
	}

	internal static void Queue(string productId, bool purchased)
	{
		if (instance == null) {
			GameObject go = new GameObject("IABAndroidManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<IABAndroidManager>();
		}
		instance.pending.Add(new Answer { id = productId, purchased = purchased });
	}

	// An answer is given at the first Update that finds it already waiting since an earlier one: always a later frame.
	void Update()
	{
		List<Answer> ready = pending.FindAll(a => a.due);
		pending.RemoveAll(a => a.due);
		foreach (Answer a in pending) a.due = true;
		foreach (Answer a in ready) {
			if (a.purchased) {
				Engine.Report("purchase: " + a.id + " purchased");
				if (purchaseSucceededEvent != null) purchaseSucceededEvent(a.id, "");
			} else {
				Engine.Report("purchase: " + (a.id.Length == 0 ? "restore" : a.id) + " cancelled");
				if (purchaseCancelledEvent != null) purchaseCancelledEvent(a.id, "");
			}
		}
	}
}
