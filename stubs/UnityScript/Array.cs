// Stand-in for the UnityScript/Boo runtime: UnityScript.Lang.Array, the untyped growable list of UnityScript.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>
	/// Keeps values in a List&lt;object&gt;; length and Count both report its size.
	/// </summary>
	public class Array : IEnumerable
	{
		internal readonly List<object> items = new List<object>();

		public void Add(object value)
		{
			items.Add(value);
		}

		public int length
		{
			get { return items.Count; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
