// Stand-in for the Unity engine's rendering objects: Renderer (MeshRenderer), Material, Shader,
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

		// Reading material(s) makes copies that belong to this renderer only, as in Unity; no material is set
		// here, so they are copies of the default diffuse one.
		public Material material { get { return Own()[0]; } }
		public Material[] materials { get { return (Material[])Own().Clone(); } }
		Material[] Own() {
			Material[] o;
			if (!own.TryGetValue(this, out o) || o != mats) {
				Material[] m = mats != null ? (Material[])mats.Clone() : new Material[] { new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } };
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
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Shader shader { get; set; }

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f); }
	}

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		Color[] Pixels { get { if (pixels == null || pixels.Length != width * height) pixels = new Color[Math.Max(width * height, 0)]; return pixels; } }
		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color;
		}
		public Color GetPixel(int x, int y) {
			if (width <= 0 || height <= 0) return new Color(0f, 0f, 0f, 0f);
			return Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		}
		// In Unity, Apply uploads the pixels to the graphics card; here nothing reads them but GetPixel, so there is nothing to upload.
		public void Apply() {}
	}
}
