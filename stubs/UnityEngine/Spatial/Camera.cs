// Stand-in for the Unity engine's Camera: perspective (vertical fieldOfView) and orthographic projections over the
// whole 1024x768 screen, for rays from screen or viewport points and for points between spaces.
// Nothing is drawn. The view follows the transform's position and rotation (its scale does not matter).
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;

		// The view covers the whole screen.
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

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
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
	}
}
