// Stand-in for the UnityScript/Boo runtime: UnityScript.Lang.UnityRuntimeServices, what compiled `for (x in xs)` loops call.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// The loop's enumerator; over a list it can write the loop variable back (Update).
		public static IEnumerator GetEnumerator(object collection)
		{
			Array array = collection as Array;
			IList list = array != null ? array.items : collection as IList;
			if (list != null)
				return new ListEnumerator(list);
			IEnumerable enumerable = collection as IEnumerable;
			if (enumerable == null)
				throw new ArgumentException("Cannot iterate over " + (collection == null ? "null" : collection.GetType().ToString()) + ".");
			return enumerable.GetEnumerator();
		}

		// Stores the loop variable's new value at the current place of a list; other collections keep theirs.
		public static void Update(IEnumerator enumerator, object newValue)
		{
			ListEnumerator listEnumerator = enumerator as ListEnumerator;
			if (listEnumerator != null && !Equals(listEnumerator.Current, newValue))
				listEnumerator.list[listEnumerator.index] = newValue;
		}

		class ListEnumerator : IEnumerator
		{
			internal readonly IList list;
			internal int index = -1;

			internal ListEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current
			{
				get { return list[index]; }
			}

			public bool MoveNext()
			{
				return ++index < list.Count;
			}

			public void Reset()
			{
				index = -1;
			}
		}
	}
}
