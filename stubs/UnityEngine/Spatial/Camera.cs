// Stand-in for the Unity engine's Camera: perspective (vertical fieldOfView) and orthographic projections over a
// viewport rect of the 1024x768 screen, for rays from screen or viewport points and for points between spaces.
// Nothing is drawn. The view follows the transform's position and rotation (its scale does not matter).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		float aspect_;

		public float aspect { get { return aspect_ > 0f ? aspect_ : pixelWidth / pixelHeight; } set { aspect_ = value; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return rect.width * Screen.width; } }
		public float pixelHeight { get { return rect.height * Screen.height; } }

		// The enabled cameras of active scene objects, lowest depth first; main is the first tagged "MainCamera".
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera))) {
					Camera c = o as Camera;
					if (c != null && c.enabled && c.gameObject.active && !Engine.IsAsset(c)) list.Add(c);
				}
				Camera[] all = list.ToArray();
				Array.Sort(all, (a, b) => a.depth.CompareTo(b.depth));
				return all;
			}
		}
		public static Camera main {
			get {
				foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		// Half the view's height at distance z along the forward axis.
		float HalfHeight(float z) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			float h = HalfHeight(v.z);
			return transform.position + transform.rotation * new Vector3((2f * v.x - 1f) * h * aspect, (2f * v.y - 1f) * h, v.z);
		}
		// z is the distance in front of the camera along its forward axis.
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}
		// From the near plane: outward from the eye, or straight ahead for an orthographic camera.
		public Ray ViewportPointToRay(Vector3 v) {
			Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.rotation * Vector3.forward : ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
		}

		public Vector3 ScreenToViewportPoint(Vector3 s) {
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) {
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
	}
}
