// Stand-in for the UnityRandom plug-in: UnityRandom.Range with the top included, and URandom's ShuffleBagCollection.
using System.Collections.Generic;

// Draws from UnityEngine.Random, so seeding the engine's generator makes these draws repeat too.
public class UnityRandom {
	// min..max, both included (callers pass length-1 and the last attack id).
	public int Range(int min, int max) {
		if (max < min) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}
}

namespace URandom {
	// A bag of items drawn without replacement; once every item has been drawn it refills.
	public class ShuffleBagCollection<T> {
		List<T> items = new List<T>();
		int left;	// items[0..left) are the ones not drawn yet in this round

		// The number of draws left in the current round.
		public int Capacity { get { return left; } }

		public void Add(T item) { Add(item, 1); }

		// Adds count copies of item to the bag, drawable in this round.
		public void Add(T item, int count) {
			for (int i = 0; i < count; i++) {
				items.Add(item);
				int last = items.Count - 1;
				items[last] = items[left];
				items[left] = item;
				left++;
			}
		}

		public T Next() {
			if (items.Count == 0) return default(T);
			if (left == 0) left = items.Count;
			int i = UnityEngine.Random.Range(0, left);
			T item = items[i];
			left--;
			items[i] = items[left];
			items[left] = item;
			return item;
		}
	}
}
