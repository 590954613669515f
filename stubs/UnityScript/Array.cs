// Stand-in for UnityScript's runtime: UnityScript.Lang.Array, the JavaScript-style growable list of
// objects. Written for this port from how the game's scripts use it; not the original.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	// A CollectionBase, because the scripts cast it to CollectionBase for Clear/RemoveAt.
	public class Array : CollectionBase
	{
		public Array() { }

		// new Array(a, b) and new Array(new object[] { a, b }) both hold the items a and b.
		public Array(params object[] items)
		{
			if (items != null) InnerList.AddRange(items);
		}

		// new Array(int[] or Vector2[] ...) holds that array's items.
		public Array(System.Array items)
		{
			if (items != null) foreach (object item in items) InnerList.Add(item);
		}

		public static implicit operator Array(System.Array items) => items == null ? null : new Array(items);

		public int length => InnerList.Count;

		// Reading past the end gives null (JavaScript's undefined); writing past the end grows the
		// list with nulls, so rows can be filled by index from an empty Array.
		public object this[int index]
		{
			get => index >= InnerList.Count ? null : InnerList[index];
			set
			{
				while (InnerList.Count <= index) InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public int Push(object value) => InnerList.Add(value) + 1;

		public void Add(object value) => InnerList.Add(value);

		// Ascending: numbers by value whatever their type, strings ordinal, else their own order.
		public void Sort() => InnerList.Sort(new ItemComparer());

		// CollectionBase refuses nulls by default; this list holds them.
		protected override void OnValidate(object value) { }

		class ItemComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				if (Boo.Lang.Runtime.RuntimeServices.IsNumber(x) && Boo.Lang.Runtime.RuntimeServices.IsNumber(y))
					return Convert.ToDouble(x).CompareTo(Convert.ToDouble(y));
				if (x is string sx && y is string sy) return string.CompareOrdinal(sx, sy);
				return Comparer.Default.Compare(x, y);
			}
		}
	}
}
