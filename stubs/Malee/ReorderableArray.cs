// Stand-in for Malee's ReorderableArray<T> (an outside editor library that draws reorderable lists in the
// Unity Inspector): here only the list itself, which the host or a test fills through `array`.
using System;
using System.Collections.Generic;

namespace Malee
{
	[Serializable]
	public class ReorderableArray<T>
	{
		/// <summary>The entries, in order (what the Inspector would hold).</summary>
		public List<T> array = new List<T>();

		public T this[int index]
		{
			get { return array[index]; }
			set { array[index] = value; }
		}

		public int Length
		{
			get { return array.Count; }
		}
	}
}
