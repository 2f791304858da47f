// Stand-in for the MegaFiers mesh-modifier plug-in: MegaStretch (its amount), MegaModifyObject (the component that
// applies an object's modifiers; switched with enabled) and BrataLix.MegaBook (a page-turning book: its pages and
// bookalpha, 0 = closed on the cover .. 100 = every page turned). No mesh is bent: they hold what the game reads and sets.
using System.Collections.Generic;
using UnityEngine;

public class MegaStretch : MonoBehaviour
{
	public float amount;
}

public class MegaModifyObject : MonoBehaviour
{
	// Number of frames the modifiers were applied on (only while enabled, as the real one works only then).
	public int framesApplied;

	void LateUpdate()
	{
		framesApplied++;
	}
}

namespace BrataLix
{
	public class MegaBook : MonoBehaviour
	{
		public class Page
		{
			public Texture front, back;
		}

		public List<Page> pages = new List<Page>();
		float alpha;

		// How far the book is turned, in percent, kept within 0..100.
		public float bookalpha {
			get { return alpha; }
			set { alpha = Mathf.Clamp(value, 0f, 100f); }
		}

		public int NumPages {
			get { return pages.Count; }
		}

		// The turn in pages (fractional) and the page being turned now.
		public float Flip {
			get { return alpha * 0.01f * pages.Count; }
		}

		public int page {
			get { return System.Math.Min((int)Flip, System.Math.Max(pages.Count - 1, 0)); }
		}
	}
}
