/*
 * Builds a menu at start for the "season1" entry of the item database. It instantiates the root
 * menu prefab, then fills in its title, link button and image. It then adds one row under the
 * table for each sub-item. When there is a single sub-item, that row starts checked and cannot be
 * clicked.
 */
using UnityEngine;

public class MenuItems : MonoBehaviour 
{
	public const int ItemPadding = 30;
	public GameObject RootMenu;
	public GameObject SubItem;

	// Use this for initialization
	void Start () 
	{
		Item item = GameManager.itemsDataBase.Items["season1"];
		GameObject go = (GameObject)Instantiate(this.RootMenu, Vector3.zero, Quaternion.identity);
			
		MenuItemLocator locator = go.GetComponent<MenuItemLocator>();
		locator.Title.text = item.title;
		// An empty link hides the button rather than giving it an empty url.
		if(item.iTunesLink == string.Empty)
		{
			NGUITools.SetActive(locator.iTunes.gameObject, false);
		}
		else
		{
			locator.iTunes.url = item.iTunesLink;
		}
		
		// The copy keeps the texture change off the source material.
		Material mat = new Material(locator.Image.material);
		Texture2D tex = (Texture2D)Resources.Load("Images/" + item.image, typeof(Texture2D));
		mat.SetTexture("_MainTex", tex);
		locator.Image.material = mat;
		int c = 0;
		bool isFirst = true;
		foreach(SubItem i in item.subItems)
		{
			GameObject sub = NGUITools.AddChild(locator.Table.gameObject, this.SubItem);
			// Rows get suffixes in order, for example " 0" and " 1".
			sub.name += " " + c++;
			MenuSubItemLocator subLocator = sub.GetComponent<MenuSubItemLocator>();
			subLocator.Title.text = i.title;
			subLocator.Description.text = i.description;
			
			UICheckbox checkbox = sub.GetComponent<UICheckbox>();

			if(item.subItems.Count == 1)
			{
				checkbox.startsChecked = isFirst;
				sub.GetComponent<BoxCollider>().enabled = false;
				sub.GetComponentInChildren<UISprite>().enabled = false;
			}
			// All rows share one radio root, so checking one row unchecks the others.
			checkbox.radioButtonRoot = locator.Table.transform;
			sub.transform.parent = locator.Table.transform;
			NGUITools.SetActive(subLocator.Tween, false);
		}
	}
}
