/*
 * A catalogue item: id, title, store link, image and its sub-items.
 */
using System.Collections.Generic;

public class Item
{
	public string id;
	public string title;
	public string iTunesLink;
	public string image;
	public List<SubItem> subItems;
}
