// Stand-in for the UnityScript runtime helpers (UnityScript.Lang.UnityRuntimeServices) that decompiled foreach loops call.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		/// <summary>An enumerator over a list that remembers its position, so that Update can write the loop value back.</summary>
		private class ListEnumerator : IEnumerator
		{
			public readonly IList list;
			public int index = -1;

			public ListEnumerator(IList list) { this.list = list; }
			public object Current { get { return list[index]; } }
			public bool MoveNext() { index++; return index < list.Count; }
			public void Reset() { index = -1; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return new ArrayList().GetEnumerator();
			IList list = obj as IList;
			if (list != null) return new ListEnumerator(list);
			return ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			ListEnumerator le = e as ListEnumerator;
			if (le == null || le.list.IsReadOnly || le.index < 0 || le.index >= le.list.Count) return;
			if (!Equals(le.list[le.index], newValue)) le.list[le.index] = newValue;
		}
	}
}
