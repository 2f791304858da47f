// Stand-in for the Unity engine's rendering objects: Renderer (MeshRenderer, SkinnedMeshRenderer), Material, Shader,
// Texture and Texture2D. Nothing is drawn; they hold what the game sets and reads.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Renderer : Component {
		// The material array this renderer made its own instances of (a copy by Instantiate has none yet).
		static readonly ConditionalWeakTable<Renderer, Material[]> own = new ConditionalWeakTable<Renderer, Material[]>();
		Material[] mats;

		public bool enabled { get; set; } = true;

		// With no material set, a renderer has the default diffuse one.
		public Material[] sharedMaterials {
			get {
				if (mats == null || mats.Length == 0) mats = new Material[] { new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } };
				return (Material[])mats.Clone();
			}
			set { mats = value != null ? (Material[])value.Clone() : null; }
		}
		public Material sharedMaterial {
			get { return sharedMaterials[0]; }
			set { Material[] m = sharedMaterials; m[0] = value; mats = m; }
		}
		// Reading material(s) makes copies that belong to this renderer only, as in Unity.
		public Material material {
			get { return Own()[0]; }
			set { sharedMaterial = value; own.AddOrUpdate(this, mats); }
		}
		public Material[] materials {
			get { return (Material[])Own().Clone(); }
			set { sharedMaterials = value; own.AddOrUpdate(this, mats); }
		}
		Material[] Own() {
			Material[] o;
			if (!own.TryGetValue(this, out o) || o != mats) {
				Material[] m = sharedMaterials;
				for (int i = 0; i < m.Length; i++)
					if (m[i] != null) m[i] = new Material(m[i]) { name = m[i].name + " (Instance)" };
				mats = m;
				own.AddOrUpdate(this, m);
			}
			return mats;
		}

		// A BoxCollider's world bounds when the object has one, else a unit cube at the object, scaled.
		public Bounds bounds {
			get {
				BoxCollider box = GetComponent<BoxCollider>();
				if (box != null) return box.bounds;
				Vector3 s = transform.localScale;
				for (Transform p = transform.parent; p != null; p = p.parent) s = Vector3.Scale(s, p.localScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		// Seen when enabled on an active object whose position is in front of an active camera, inside its viewport.
		public bool isVisible {
			get {
				if (!enabled || !gameObject.active) return false;
				Vector3 pos = transform.position;
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera))) {
					Camera c = o as Camera;
					if (c == null || !c.enabled || !c.gameObject.active) continue;
					Vector3 v = c.WorldToViewportPoint(pos);
					if (v.z > 0f && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f) return true;
				}
				return false;
			}
		}
	}

	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}

	public class Shader : Object {
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		Shader() {}
		// Every shader name is known here: the same name gives the same Shader.
		public static Shader Find(string name) {
			Shader s;
			if (!known.TryGetValue(name, out s) || s == null) known[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Shader shader { get; set; }

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f); }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : new Vector2(1f, 1f); }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		Color[] pixels;
		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) {}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			this.format = format;
		}

		Color[] Pixels { get { if (pixels == null || pixels.Length != width * height) pixels = new Color[Math.Max(width * height, 0)]; return pixels; } }
		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color;
		}
		public Color GetPixel(int x, int y) {
			if (width <= 0 || height <= 0) return new Color(0f, 0f, 0f, 0f);
			return Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		}
		public void SetPixels(Color[] colors) {
			if (colors == null || colors.Length != width * height) throw new ArgumentException("SetPixels: the array does not hold width*height colors");
			pixels = (Color[])colors.Clone();
		}
		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
		// In Unity, Apply uploads the pixels to the graphics card; here nothing reads them but GetPixel(s), so there is nothing to upload.
		public void Apply() {}
		public void Apply(bool updateMipmaps) {}

		// Reads the size from PNG data; other data gives Unity's 8x8 stand-in image and false.
		public bool LoadImage(byte[] data) {
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			bool png = data != null && data.Length >= 24;
			for (int i = 0; png && i < sig.Length; i++) png = data[i] == sig[i];
			width = png ? (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19] : 8;
			height = png ? (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23] : 8;
			pixels = null;
			return png;
		}
	}
}
