// Stand-in for NGUI's layout parts: UIPanel (clipRange), UIRoot (scales its object so one local unit is one pixel under an
// orthographic camera of size 1), UIAnchor (puts its object at a viewport point each frame), UITable (stacks its
// active children), UIGrid (lines its active children up in cells), UIScrollBar, UIDraggablePanel (moves its
// contents with a drag and keeps them inside the clip range, drives its scroll bar), UIDragPanelContents (hands its
// object's drags to that panel) and UIDragObject (moves its object on OnScroll).
using UnityEngine;

public class UIPanel : MonoBehaviour {
	// Clip rectangle in the panel's local space: centre x, centre y, width, height (0 width or height: no clipping).
	public Vector4 clipRange;
}

public class UIRoot : MonoBehaviour {
	// Screen height in pixels that the UI is laid out for; 0 means Screen.height.
	public int manualHeight;

	void Start() { Scale(); }
	void Update() { Scale(); }

	void Scale() {
		int h = manualHeight > 0 ? manualHeight : Screen.height;
		if (h <= 0) return;
		float s = 2f / h;
		transform.localScale = new Vector3(s, s, s);
	}
}

public class UIAnchor : MonoBehaviour {
	public enum Side { BottomLeft, TopLeft }

	// The camera that shows this object; when null, the camera above it, else the one for its layer.
	public Camera uiCamera;
	// The corner that relativeOffset starts from. BottomLeft makes relativeOffset a viewport position, as the
	// gallery's icons use it; TopLeft gives x 0..1 and y -1..0, as the replicators' aim uses it.
	public Side side = Side.BottomLeft;
	// Offset from the side's point, in fractions of the camera's view.
	public Vector2 relativeOffset = Vector2.zero;

	void OnEnable() { Place(); }
	void Update() { Place(); }

	// Puts the object where the camera's ray through that viewport point meets it, keeping its depth.
	void Place() {
		Camera cam = uiCamera;
		if (cam == null) cam = NGUITools.FindInParents<Camera>(gameObject);
		if (cam == null) cam = NGUITools.FindCameraForLayer(gameObject.layer);
		if (cam == null) return;
		Rect r = cam.pixelRect;
		float z = cam.WorldToViewportPoint(transform.position).z;
		if (z < cam.nearClipPlane + 0.01f) z = cam.nearClipPlane + 1f;
		float top = side == Side.TopLeft ? 1f : 0f;
		Vector3 screen = new Vector3(r.x + relativeOffset.x * r.width, r.y + (top + relativeOffset.y) * r.height, z);
		transform.position = cam.ScreenToWorldPoint(screen);
	}
}

public class UITable : MonoBehaviour {
	// Set to lay the rows out again at the end of the frame.
	public bool repositionNow;

	void Start() { repositionNow = true; }

	void LateUpdate() {
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Stacks the active children top-down in child order, left edges at 0, each right below the previous one.
	void Reposition() {
		float y = 0f;
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			if (!child.gameObject.active) continue;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child, child);
			Vector3 s = child.localScale;
			child.localPosition = new Vector3(-b.min.x * s.x, -y - b.max.y * s.y, child.localPosition.z);
			y += b.size.y * s.y;
		}
	}
}

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	// Set on Start to lay the cells out at the end of that frame (so children added in a Start are placed too).
	bool repositionNow;

	void Start() { repositionNow = true; }

	void LateUpdate() {
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// The active children in child order along x, the first at the grid's origin, each next one a cell further right.
	void Reposition() {
		int n = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (t.gameObject.active) t.localPosition = new Vector3(cellWidth * n++, 0f, t.localPosition.z);
		}
	}
}

public class UIScrollBar : MonoBehaviour {
	float mValue, mSize = 1f;

	// 0 at the start (top or left) of the contents, 1 at the end.
	public float scrollValue {
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	// The visible part of the contents (1: everything shows).
	public float barSize {
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}

public class UIDraggablePanel : MonoBehaviour {
	// The scroll bar that this panel keeps up to date with its contents.
	public UIScrollBar verticalScrollBar;
	// The axes that a drag moves the contents along and that keep them inside the clip range: (1, 0, 0) is a strip.
	public Vector3 scale = Vector3.one;

	// Moves the contents with a drag of delta screen pixels (as the camera that draws them sees it), then keeps them
	// inside the clip range.
	public void Drag(Vector2 delta) {
		Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
		if (cam == null || transform.parent == null) return;
		float z = cam.WorldToViewportPoint(transform.position).z;
		Vector3 from = transform.parent.InverseTransformPoint(cam.ScreenToWorldPoint(new Vector3(0f, 0f, z)));
		Vector3 to = transform.parent.InverseTransformPoint(cam.ScreenToWorldPoint(new Vector3(delta.x, delta.y, z)));
		MoveRelative(Vector3.Scale(to - from, scale));
		RestrictWithinBounds(true);
	}

	// The contents' rectangle in the panel's local space.
	Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	// Moves the contents back inside the clip range: contents larger than the view must cover it, smaller ones
	// must lie inside it. Returns whether it moved. The stand-in always moves at once.
	public bool RestrictWithinBounds(bool instant) {
		UIPanel p = GetComponent<UIPanel>();
		if (p == null || p.clipRange.z <= 0f || p.clipRange.w <= 0f) return false;
		Bounds b = bounds;
		Vector4 c = p.clipRange;
		float dx = scale.x == 0f ? 0f : Constrain(b.min.x, b.max.x, c.x - c.z * 0.5f, c.x + c.z * 0.5f, false);
		float dy = scale.y == 0f ? 0f : Constrain(b.min.y, b.max.y, c.y - c.w * 0.5f, c.y + c.w * 0.5f, true);
		if (dx == 0f && dy == 0f) return false;
		MoveRelative(new Vector3(dx, dy, 0f));
		return true;
	}

	// Offset that brings [min,max] into place against the view [vMin,vMax]; short contents keep to the top or left.
	static float Constrain(float min, float max, float vMin, float vMax, bool top) {
		if (max - min >= vMax - vMin) {
			if (min > vMin) return vMin - min;
			if (max < vMax) return vMax - max;
			return 0f;
		}
		return top ? vMax - max : vMin - min;
	}

	// Moves the contents; the clip range moves back, so the view stays where it is on screen.
	void MoveRelative(Vector3 relative) {
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) {
			Vector4 c = p.clipRange;
			c.x -= relative.x;
			c.y -= relative.y;
			p.clipRange = c;
		}
		UpdateScrollbars();
	}

	void LateUpdate() { UpdateScrollbars(); }

	// The bar shows the part of the contents in view and how far down it is.
	void UpdateScrollbars() {
		UIPanel p = GetComponent<UIPanel>();
		if (p == null || verticalScrollBar == null) return;
		Bounds b = bounds;
		Vector4 c = p.clipRange;
		float content = b.size.y, view = c.w;
		if (view <= 0f || content <= view) {
			verticalScrollBar.barSize = 1f;
			verticalScrollBar.scrollValue = 0f;
			return;
		}
		verticalScrollBar.barSize = view / content;
		verticalScrollBar.scrollValue = (b.max.y - (c.y + c.w * 0.5f)) / (content - view);
	}
}

public class UIDragPanelContents : MonoBehaviour {
	void OnDrag(Vector2 delta) {
		UIDraggablePanel panel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (enabled && panel != null) panel.Drag(delta);
	}
}

public class UIDragObject : MonoBehaviour {
	// Local movement of its object per unit of scroll; a negative delta (scrolling down the page) moves along it.
	public Vector3 scrollMomentum = Vector3.zero;

	void OnScroll(float delta) {
		transform.localPosition = transform.localPosition - scrollMomentum * delta;
	}
}
