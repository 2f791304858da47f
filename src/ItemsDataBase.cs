/*
 * Reads the Items XML text asset from Resources into a dictionary of Item keyed by item_id, with
 * each item's title, cover image, iTunes link for the given region and its subitem children.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ItemsDataBase
{
	private Dictionary<string, Item> items = new Dictionary<string, Item>();
	
	public Dictionary<string, Item> Items 
	{
		get
		{
			return items;
		}
	}
	
	/// <summary>
	/// The region forms the link attribute name, so "us" reads itunes_link_us; an empty region is
	/// only logged and loading goes on with "itunes_link_".
	/// </summary>
	public void LoadFromFile(string region)
	{
		if(region == null || region == string.Empty)
		{
			Debug.LogError("No region specified for iTunes links on items");
		}
		
		TextAsset xml = Resources.Load ("Items") as TextAsset;
		string itemsString = System.Text.UTF8Encoding.UTF8.GetString(System.Text.UTF8Encoding.UTF8.GetBytes(xml.text));
		
		var doc = new XmlDocument();
		// With no resolver, external DTDs and entities in the XML are not fetched.
		doc.XmlResolver = null;
		doc.LoadXml(itemsString);
		
		XmlNodeList nodes = doc.GetElementsByTagName("itemlist");
		// Only the first itemlist element is read.
		XmlNodeList itemList = ((XmlElement)nodes[0]).GetElementsByTagName("item");
		
		foreach(XmlNode itemNode in itemList)
		{
			Item item = new Item();
			item.id = itemNode.Attributes["item_id"].InnerText;
			item.title = itemNode.Attributes["title"].InnerText;
			
			string env = "itunes_link_" + region;
			
			item.iTunesLink = itemNode.Attributes[env].InnerText;
			
			item.image = itemNode.Attributes["cover_image"].InnerText;
			item.subItems = new List<SubItem>();
			
			XmlNodeList subItemList = itemNode.SelectNodes("subitem");
			
			foreach(XmlNode subItemNode in subItemList)
			{
				SubItem subitem = new SubItem();
				subitem.title = subItemNode.Attributes["title"].InnerText;
				subitem.description = subItemNode.Attributes["description"].InnerText;
				item.subItems.Add(subitem);
			}
			
			// Dictionary.Add throws on a duplicate item_id, including when this method is called
			// twice.
			items.Add(item.id, item);
		}
	}
}
