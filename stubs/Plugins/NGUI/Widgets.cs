// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIFilledSprite, UITexture) and UIAtlas: they keep
// their state. As in NGUI, a widget's size is its localScale (pixels) times relativeSize, centred on its position.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// Size before localScale: 1 x 1 for a sprite or texture, characters by lines for a label.
	public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }
}

public class UILabel : UIWidget {
	string mText = "";

	public string text {
		get { return mText; }
		set { mText = value == null ? "" : value; }
	}

	// The text as drawn, one line per '\n'.
	public string processedText { get { return mText.Replace("\r\n", "\n"); } }

	// A glyph is taken as half the font size (localScale) wide; a line is one font size high.
	public override Vector2 relativeSize {
		get {
			string[] lines = processedText.Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}

public class UISprite : UIWidget {
	public string spriteName;

	// The art's pixel sizes are not here: snaps the scale and position to whole pixels.
	public void MakePixelPerfect() {
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(Math.Max(1f, (float)Math.Round(s.x)), Math.Max(1f, (float)Math.Round(s.y)), s.z);
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), p.z);
	}
}

public class UIFilledSprite : UISprite {
	float mFill = 1f;

	public float fillAmount {
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget {
	public Material material;
}

public class UIAtlas : MonoBehaviour {
	// The atlas that stands in for this one (GameParams points it at the SD or HD atlas).
	public UIAtlas replacement;
}
