// Stand-in for the Unity engine's Transform: a parent/children tree with local position, rotation and scale;
// world values are the parent's world transform applied to the local ones.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parent_;
		internal readonly List<Transform> kids_ = new List<Transform>();
		internal Vector3 lp_ = Vector3.zero, ls_ = Vector3.one;
		internal Quaternion lr_ = Quaternion.identity;

		public Vector3 localPosition { get { return lp_; } set { lp_ = value; } }
		public Quaternion localRotation { get { return lr_; } set { lr_ = value; } }
		public Vector3 localScale { get { return ls_; } set { ls_ = value; } }
		public Vector3 localEulerAngles { get { return lr_.eulerAngles; } set { lr_ = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return (object)parent_ == null ? lp_ : parent_.TransformPoint(lp_); }
			set { lp_ = (object)parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return (object)parent_ == null ? lr_ : parent_.rotation * lr_; }
			set { lr_ = (object)parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale {
			// This stub multiplies local scales axis by axis up the parent chain and ignores every
			// rotation, so a parent scaled (2,1,1) with a child rotated 90° about z gives (2,1,1)
			// here. Unity's lossyScale is read from the world matrix, so rotations under a
			// non-uniform parent scale change its result.
			get { Vector3 s = ls_; for (Transform t = parent_; (object)t != null; t = t.parent_) s = Vector3.Scale(s, t.ls_); return s; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 m = Matrix4x4.TRS(lp_, lr_, ls_);
				return (object)parent_ == null ? m : parent_.localToWorldMatrix * m;
			}
		}

		public Vector3 TransformPoint(Vector3 p) {
			for (Transform t = this; (object)t != null; t = t.parent_) p = t.lp_ + t.lr_ * Vector3.Scale(t.ls_, p);
			return p;
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			if ((object)parent_ != null) p = parent_.InverseTransformPoint(p);
			return Unscale(Quaternion.Inverse(lr_) * (p - lp_), ls_);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		static Vector3 Unscale(Vector3 v, Vector3 s) {
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// Setting the parent keeps the world position, rotation and (as far as it can) scale.
		public Transform parent {
			get { return parent_; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p, bool worldPositionStays) {
			for (Transform t = p; (object)t != null; t = t.parent_) if (t == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			Attach(p);
			if (!worldPositionStays) return;
			position = wp;
			rotation = wr;
			ls_ = (object)parent_ == null ? ws : Unscale(ws, parent_.lossyScale);
		}
		internal void Attach(Transform p) {
			if ((object)parent_ != null) parent_.kids_.Remove(this);
			parent_ = (object)p == null || p.dead_ ? null : p;
			if ((object)parent_ != null) parent_.kids_.Add(this);
		}
		public Transform root { get { Transform t = this; while ((object)t.parent_ != null) t = t.parent_; return t; } }
		public int childCount { get { return kids_.Count; } }
		public int GetChildCount() { return kids_.Count; }
		public Transform GetChild(int index) { return kids_[index]; }
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform k in t.kids_) if (!k.dead_ && k.gameObject.name_ == part) { next = k; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return kids_.ToArray().GetEnumerator(); }
	}
}
