/*
 * Coroutine that downloads a text file from url and, if the request succeeds and the trimmed text
 * is an absolute http or https address, opens it; otherwise nothing happens.
 */
using UnityEngine;
using System;
using System.Collections;

public class OpenTeaserUrl
{
	public string url = "http://teaser.example/teaser_url.txt";
	
	public IEnumerator LaunchVideo()
	{
		WWW www = new WWW(url);
		yield return www;
		if(www.error== null)
		{
			string link = www.text.Trim();
			Uri uri;
			if(Uri.TryCreate(link, UriKind.Absolute, out uri) &&
			   (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
				Application.OpenURL(link);
		}
	}
}
