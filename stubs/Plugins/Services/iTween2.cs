// Stand-in for iTween2, the game's renamed copy of the iTween plug-in: the same calls (Hash, MoveUpdate, ShakePosition,
// CameraFadeFrom... inherited from the iTween stand-in, whose components do the work), plus a fade over a plain-colour texture.
using UnityEngine;

public class iTween2 : iTween
{
	// A one-pixel texture of that colour for CameraFadeAdd.
	public static Texture2D CameraTexture(Color color)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0, 0, color);
		texture.Apply();
		return texture;
	}

	public static GameObject CameraFadeAdd(Texture2D texture)
	{
		return AddFade(texture, texture != null ? texture.GetPixel(0, 0) : Color.black);
	}
}
