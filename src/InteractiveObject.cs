/*
 * Draws a fading marker icon over a world object while the player is near, the object is on screen
 * and nothing blocks it, and runs the matching interaction when CallInterObjMenu is called. Awake
 * sorts objects: each nested InteractiveObject becomes Children, and a parent with any becomes
 * Group. Start creates missing dummies, the icon under the 2D camera and the default distances.
 * LateUpdate sets isObjectInDistance, flips state through ActivateIcon or DeactivateIcon, and
 * fades iconAlpha toward it, switching the icon object on and off.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour
{
	/// <summary>
	/// Alpha change per second; at 1 a full fade from 0 to 1 takes one second.
	/// </summary>
	const float k_ICON_ALPHA_SPEED = 1f;
	
	public InteractiveType iType;
	
	//ANIM OBJ
	public GameObject ObjectToActivate;
	public AnimationClip ObjectAnimation;
	
	// Book
	public GameObject BookToActivate;
	public GameObject BookCameraToActivate;
	public GameObject PurchaseDoorToActivate;
	
	/// <summary>
	/// Written by Awake, not in the inspector; a parent's Awake marks each nested object as
	/// Children.
	/// </summary>
	[HideInInspector]
	public InteractiveObjType type;
	/// <summary>
	/// Fade direction: Active raises iconAlpha each frame, Inactive lowers it.
	/// </summary>
	private InteractiveObjState state;
	/// <summary>
	/// All InteractiveObjects below this one in the hierarchy, excluding itself.
	/// </summary>
	private InteractiveObject[] childrens;
	private GameObject markerIcon;
	private UISprite iconSprite;
	private UIAnchor iconAnchor;
	private float iconAlpha;
	/// <summary>
	/// Public because a Group's LateUpdate writes it on its children, whose switch has no Children
	/// case, so the group's value is what their screen and raycast checks start from.
	/// </summary>
	[HideInInspector]
	public bool isObjectInDistance;
	
	public Transform iconDummy;
	public Transform goToDummy;
	public Transform lookToDummy;
	
	public string ItemId;
	
	public MachineGameType TypeArcadeGame;
	
	private Renderer itemRenderer;
	private bool isVisibleLastFrame;
	private bool disableThisFrame;
	
	/// <summary>
	/// Values of zero or below mean "use the global default", filled in by Start.
	/// </summary>
	public float activationDistance = -1;
	public float deactivationDistance = -1;
	
	private System.Collections.Generic.List<string> randomPhrases = new System.Collections.Generic.List<string>();
	
	/// <summary>
	/// GetComponentsInChildren also returns this object's own component, so the array is sized
	/// Length - 1 and the loop skips self. With 3 components found, 2 become children and this
	/// object becomes a Group.
	/// </summary>
	void Awake()
	{
		// The first renderer on this object or below; with none, isVisibleLastFrame never turns
		// true and LateUpdate returns early every frame, so the icon never shows.
		itemRenderer = GetComponentInChildren<Renderer>();
		
		isVisibleLastFrame = false;
		
		InteractiveObject[] childObjects = GetComponentsInChildren<InteractiveObject>();
		int totalChildObjects = childObjects.Length;
		childrens = new InteractiveObject[totalChildObjects - 1];
		
		int i = 0;
		foreach( InteractiveObject obj in childObjects )
		{
			if(obj.gameObject != this.gameObject)
			{
				childrens[i] = obj;
				childrens[i].type = InteractiveObjType.Children;
				i++;
			}
		}
		
		if(i > 0)
			type = InteractiveObjType.Group;
		
		iconAlpha = 0;
	}
	
	
	/// <summary>
	/// Groups and interest points only show an icon; every other object can open a menu.
	/// </summary>
	public bool CanShowMenu
	{
		get
		{	
			if(type == InteractiveObjType.Group || iType == InteractiveType.Interestpoint)
				return false;
			else
				return true;
		}
	}
	
	public GameObject MarkerIcon
	{
		get
		{
			return markerIcon;
		}
		set
		{
			markerIcon = value;
		}
	}
	
	public Vector3 GoToDummyPos
	{
		get
		{
			if(type == InteractiveObjType.Children)
			{
				// The group is the nearest parent that holds an InteractiveObject.
				InteractiveObject parent = NGUITools.FindInParents<InteractiveObject>(transform.parent.gameObject);
				
				return parent.goToDummy.position;
			}
			else
			{
				return goToDummy.position;
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Missing dummies are created as child objects so later code always has a transform; a
		// missing go-to or look-to dummy is also logged as an error.
		if(iconDummy == null)
		{
			iconDummy = NGUITools.AddChild(gameObject).transform;
			iconDummy.name = "iconDummyPos";
		}
		
		if(goToDummy == null)
		{
			Debug.LogError("We need a -go to dummy- on this object", transform);
			
			goToDummy = NGUITools.AddChild(gameObject).transform;
			goToDummy.name = "goToDummyPos";
		}
		
		if(lookToDummy == null)
		{
			Debug.LogError("We need a -look to dummy- on this object", transform);
			
			lookToDummy = NGUITools.AddChild(gameObject).transform;
			lookToDummy.name = "lookToDummyPos";
		}
		
		// Each object owns one icon instance; SpriteExtraData on it keeps a reference back to this
		// object, which GetObj returns to whoever holds the icon.
		markerIcon = NGUITools.AddChild(Global.Instance.gameParams.camera2D.gameObject, Global.Instance.gameParams.iconPrefab);
		iconSprite = markerIcon.GetComponentInChildren<UISprite>();
		iconAnchor = markerIcon.GetComponentInChildren<UIAnchor>();
		
		SpriteExtraData sData = markerIcon.GetComponentInChildren<SpriteExtraData>();
		sData.SetObj(this);
		
		markerIcon.SetActiveRecursively(false);
		
		//Distancias
		switch(type)
		{
			case InteractiveObjType.Group:
				//Only inside groups interestPoints
				if(deactivationDistance <= 0)
					deactivationDistance = Global.Instance.gameParams.groupActivationDistance;
			
				if(activationDistance <= 0)
					activationDistance = Global.Instance.gameParams.activationDistance;
			
				break;
			
			case InteractiveObjType.Normal:
				deactivationDistance = 0;
			
				if(activationDistance <= 0)
					activationDistance = Global.Instance.gameParams.activationDistance;
				break;
		}
		
		isObjectInDistance = false;
	}
	
	/// <summary>
	/// One-shot flag consumed by the next LateUpdate.
	/// </summary>
	public void DisableThisFrame()
	{
		disableThisFrame = true;	
	}
	
	void LateUpdate()
	{
		if(disableThisFrame)
		{
			// Resetting isVisibleLastFrame means the icon returns only after the renderer is seen
			// visible again on a later frame.
			disableThisFrame = false;
			
			if(markerIcon != null)
				markerIcon.SetActiveRecursively(false);
			
			isVisibleLastFrame = false;
			
			return;
		}
		
		
		if(itemRenderer != null)
		{
			// Tracks visibility changes; losing visibility hides the icon at once instead of
			// fading it.
			if(!isVisibleLastFrame && itemRenderer.isVisible)
			{
				isVisibleLastFrame = true;
			}
			else if(isVisibleLastFrame && !itemRenderer.isVisible)
			{
				isVisibleLastFrame = false;
				
				if(markerIcon != null)
					markerIcon.SetActiveRecursively(false);
			}
		}	
		
		if(!isVisibleLastFrame)
			return;
		
		// Distance is measured from the player to this object's pivot, not to the icon dummy.
		float distance = Vector3.Distance(Global.Instance.gameParams.Player.transform.position, transform.position);
		
		switch(type)
		{
			case InteractiveObjType.Group:
				if(distance < activationDistance && distance > deactivationDistance)
				{
					isObjectInDistance = true;
					
					for(int i = 0; i < childrens.Length; i++)
					{
						childrens[i].isObjectInDistance = false;
					}
				}
				else if(distance < deactivationDistance)
				{
					isObjectInDistance = false;
					
					for(int i = 0; i < childrens.Length; i++)
					{
						childrens[i].isObjectInDistance = true;
					}
				}
				else
				{	
					isObjectInDistance = false;
					
					for(int i = 0; i < childrens.Length; i++)
					{
						childrens[i].isObjectInDistance = false;
					}
				}
				break;
			
			case InteractiveObjType.Normal:
				if(distance < activationDistance)
				{
					isObjectInDistance = true;
				}
				else
				{
					isObjectInDistance = false;
				}
				break;
		}
		
		// Viewport x and y run 0..1 across the screen and z is depth in front of the camera; x and
		// y also place the icon through its anchor offset.
		Vector3 iconPosRaw = Global.Instance.gameParams.PlayerCamera.WorldToViewportPoint(iconDummy.position);
		
		iconAnchor.relativeOffset.x = iconPosRaw.x;
		iconAnchor.relativeOffset.y = iconPosRaw.y;
		
		// Off screen or behind the camera (negative z) the icon is cut to zero alpha at once
		// rather than faded.
		if(iconPosRaw.x < 0 || iconPosRaw.y <0 || iconPosRaw.x > 1 || iconPosRaw.y > 1 || iconPosRaw.z < 0)
		{
			isObjectInDistance = false;
			iconAlpha = 0f;	
		}
		
		if(isObjectInDistance)
		{
			// The ray starts at the camera's near plane, so its length is the camera distance
			// minus nearClipPlane; any hit on globalMask means something lies between camera and
			// icon.
			Ray ray = Global.Instance.gameParams.PlayerCamera.ViewportPointToRay(iconPosRaw);
			float distanceToCamera = Vector3.Distance(iconDummy.position, Global.Instance.gameParams.PlayerCamera.transform.position);
			
			if(Physics.Raycast(ray, (distanceToCamera - Global.Instance.gameParams.PlayerCamera.nearClipPlane), GameParams.globalMask))
			{
				isObjectInDistance = false;
				iconAlpha = 0f;	
			}
		}
		
		if(isObjectInDistance)
			ActivateIcon();
		else
			DeactivateIcon();
		
		// At 60 frames per second each frame moves alpha by about 0.0167; the clamp then keeps it
		// in 0..1 so exactly 0 can be reached.
		if(state == InteractiveObjState.Inactive)
			iconAlpha -= k_ICON_ALPHA_SPEED * Time.deltaTime;
		else if(state == InteractiveObjState.Active)
			iconAlpha += k_ICON_ALPHA_SPEED * Time.deltaTime;
		
		iconAlpha = Mathf.Clamp(iconAlpha, 0, 1);
		
		// The icon object is switched on only when alpha is above 0 and off only at exactly 0, so
		// a fade-out finishes before it is hidden.
		bool markerIconActive = markerIcon.active;
		
		if(markerIconActive && iconAlpha == 0)
		{
			markerIcon.SetActiveRecursively(false);
		}
		else if(!markerIconActive && iconAlpha > 0)
		{
			markerIcon.SetActiveRecursively(true);
		}
		
		iconSprite.alpha = iconAlpha;
	}
	
	/// <summary>
	/// LateUpdate does not run while disabled, so the icon is hidden here; RandomPhrases disables
	/// this component while a phrase plays.
	/// </summary>
	void OnDisable()
	{
		if(markerIcon != null)
			markerIcon.SetActiveRecursively(false);
	}
	
	private void ActivateIcon()
	{
		if(state == InteractiveObjState.Inactive)
		{
			state = InteractiveObjState.Active;
		}
	}
	
	public void DeactivateIcon()
	{
		if(state == InteractiveObjState.Active)
		{
			state = InteractiveObjState.Inactive;
		}
	}
	
	void OnDrawGizmos()
	{
	}
	
	/// <summary>
	/// Groups never open anything; each interaction type below first sets the game's menu state,
	/// except Book and RandomTalk.
	/// </summary>
	public void CallInterObjMenu()
	{
		if(type == InteractiveObjType.Group)
			return;
		
		switch(iType)
		{
			case InteractiveType.Quiz:
				GameManager.SetMenuState();
			
				GameObject questionsPanel = null;
			
				if(Global.Instance.gameParams.isIpad)
					questionsPanel = (GameObject)Instantiate(Global.Instance.gameParams.QuizMenu, Vector3.zero, Quaternion.identity);
				else
					questionsPanel = (GameObject)Instantiate(Global.Instance.gameParams.QuizMenuIphone, Vector3.zero, Quaternion.identity);
			
				// The quiz panel gets the object and animation only when ObjectToActivate is set.
				if(ObjectToActivate != null)
					questionsPanel.GetComponent<QuestionsPanel>().SetObjectToActivate(gameObject, ObjectToActivate, ObjectAnimation);
			
				break;
			
			case InteractiveType.Item:
				GameManager.SetMenuState();
				
				// ItemId must exist in the database loaded from the Items XML, or the dictionary
				// lookup throws. Clicks are recorded once per item id; repeats are ignored.
				Item item = GameManager.itemsDataBase.Items[ItemId];
			
				if(!GameManager.itemClicked.ContainsKey(item.id))
				{
					GameManager.itemClicked.Add(item.id, "item clicked");
				}
			
				GameObject rootMenu = null;
			
				if(Global.Instance.gameParams.isIpad)
					rootMenu = (GameObject)Instantiate(Global.Instance.gameParams.RootMenu, Vector3.zero, Quaternion.identity);
				else
					rootMenu = (GameObject)Instantiate(Global.Instance.gameParams.RootMenuIphone, Vector3.zero, Quaternion.identity);
			
				MenuItemLocator menu = rootMenu.GetComponent<MenuItemLocator>();
			
				menu.Title.text = item.title;
			
				// An empty link hides the iTunes button.
				if(item.iTunesLink == string.Empty)
				{
					NGUITools.SetActive(menu.iTunes.gameObject, false);
				}
				else
				{
					menu.iTunes.url = item.iTunesLink;
				}
			
				// Copying the material lets this menu show its own cover texture without changing
				// the prefab image's shared material.
				Material material = new Material(menu.Image.material);
			
				Texture texture = (Texture)Resources.Load("Images/" + item.image, typeof(Texture2D));
				material.SetTexture("_MainTex", texture);
							
				menu.Image.material = material;
			
				// One row per subitem, its name suffixed " 0", " 1" and so on. A lone subitem
				// starts checked and loses its collider and sprite so it cannot be toggled; table
				// rows share radioButtonRoot, so they act as one radio group.
				int idx = 0;
				bool isFirst = true;
				foreach(SubItem subitem in item.subItems)
				{
					GameObject subItemObject = null;
				
					if(Global.Instance.gameParams.isIpad)
						subItemObject = NGUITools.AddChild(menu.Table.gameObject, Global.Instance.gameParams.SubItem);
					else
						subItemObject = NGUITools.AddChild(menu.Table.gameObject, Global.Instance.gameParams.SubItemIphone);
					
					subItemObject.name = subItemObject.name + " " + idx;
					
					idx++;
					
					MenuSubItemLocator subMenu = subItemObject.GetComponent<MenuSubItemLocator>();
					subMenu.Title.text = subitem.title;
					subMenu.Description.text = subitem.description;
				
					UICheckbox check = subItemObject.GetComponent<UICheckbox>();
					if(item.subItems.Count == 1)
					{
						check.startsChecked = isFirst;
					
						subItemObject.GetComponent<BoxCollider>().enabled = false;
						subItemObject.GetComponentInChildren<UISprite>().enabled = false;
					}
				
					check.radioButtonRoot = menu.Table.transform;
					
					subItemObject.transform.parent = menu.Table.transform;
					
					NGUITools.SetActive(subMenu.Tween, false);
				}
			
				break;
			
			case InteractiveType.TeaserLaunch:
				GameManager.SetMenuState();
				
				// The coroutine runs on this component; walk state is restored with 0.2 only when
				// a game manager exists.
				OpenTeaserUrl teaser = new OpenTeaserUrl();
				StartCoroutine(teaser.LaunchVideo());
				
				if(Global.Instance.gameManager != null)
				{
					GameManager.SetWalkState(0.2f);
				}
				
				break;
			
			case InteractiveType.Book:
				Camera_Clip clipCam = Global.Instance.gameParams.PlayerCamera.GetComponent<Camera_Clip>(); 		
				// "CameraFinish" is the callback name handed to the camera clip, together with the
				// book object.
				clipCam.StartClip_Obj(BookCameraToActivate.transform, "CameraFinish", BookToActivate);
			
				if(BookToActivate != null && BookToActivate.GetComponent<BookInteraction>() != null)
				{
					BookToActivate.GetComponent<BookInteraction>().enabled = true;
					BookToActivate.GetComponent<BookInteraction>().OpenCover();
										
					// The field of view is sent by message and differs per device: 43.5 on iPad,
					// 39.5 otherwise.
					if(Global.Instance.gameParams.isIpad)//Aspectratio for ipad
					{
						Global.Instance.gameParams.PlayerCamera.gameObject.SendMessage("ChangeFov", 43.5f);
					} 
					else //Aspectratio for iphone
					{
						Global.Instance.gameParams.PlayerCamera.gameObject.SendMessage("ChangeFov", 39.5f);
					}
					
				}
				break;
			
			case InteractiveType.Purchase:
				
				// Ignored while a purchase is in progress.
				if(StoreKitEventListener.IsPurchasing)
				{
					return;
				}
				
				// The door's OpenDoor disables this object once it finishes opening.
				PurchaseDoorToActivate.GetComponent<OpenDoor>().objectToDisable = gameObject;
				
				GameManager.SetMenuState2();
				
				if(Global.Instance.gameParams.isIpad)
				{
					Global.Instance.gameParams.PurchasePanel.SetActiveRecursively(true);
				
					// The panel is activated first, and its PurchasePanel is given this object and
					// the door only if that left it active.
					if(Global.Instance.gameParams.PurchasePanel != null && Global.Instance.gameParams.PurchasePanel.active)
						Global.Instance.gameParams.PurchasePanel.GetComponentInChildren<PurchasePanel>().SetObjectToActivate(
								gameObject,PurchaseDoorToActivate);
				}
				else
				{
					Global.Instance.gameParams.PurchasePanelIphone.SetActiveRecursively(true);
				
					if(Global.Instance.gameParams.PurchasePanelIphone != null && Global.Instance.gameParams.PurchasePanelIphone.active)
						Global.Instance.gameParams.PurchasePanelIphone.GetComponentInChildren<PurchasePanel>().SetObjectToActivate(
								gameObject,PurchaseDoorToActivate);
				}
		
				break;
			
			case InteractiveType.RandomTalk:
			
				// Reaches RandomPhrases.Talk when that component is on the same object.
				gameObject.SendMessage("Talk");
				break;
			
			case InteractiveType.MachineGame:
				GameManager.SetMenuState2();
				
				if(Global.Instance.gameParams.isIpad)
				{
					Global.Instance.gameParams.MinigamePanel.SetActiveRecursively(true);
					
					if(Global.Instance.gameParams.MinigamePanel != null && Global.Instance.gameParams.MinigamePanel.active)
						Global.Instance.gameParams.MinigamePanel.GetComponentInChildren<MinigamePanel>().SetGame(TypeArcadeGame);
				}
				else
				{
					Global.Instance.gameParams.MinigamePanelIphone.SetActiveRecursively(true);
				
					if(Global.Instance.gameParams.MinigamePanelIphone != null && Global.Instance.gameParams.MinigamePanelIphone.active)
						Global.Instance.gameParams.MinigamePanelIphone.GetComponentInChildren<MinigamePanel>().SetGame(TypeArcadeGame);
				}
	
				break;
			
			case InteractiveType.Facebook:
				GameManager.SetMenuState2();
				
				Global.Instance.gameParams.FacebookPanel.SetActiveRecursively(true);
				break;
		}
	}
	
	/// <summary>
	/// Only purchase objects send the character on trigger, to the group's dummy when this is a
	/// child.
	/// </summary>
	public void PlayerUseTrigger(Camera_PointAndGo player)
	{	
		if(iType == InteractiveType.Purchase)
		{
			player.SendCharToInteractive(this, GoToDummyPos);
		}
	}
}
