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
}

namespace BrataLix
{
	public class MegaBook : MonoBehaviour
	{
		public class Page
		{
		}

		public List<Page> pages = new List<Page>();
		float alpha;

		// How far the book is turned, in percent, kept within 0..100.
		public float bookalpha {
			get { return alpha; }
			set { alpha = Mathf.Clamp(value, 0f, 100f); }
		}
	}
}
