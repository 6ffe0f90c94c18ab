// Stand-in for the UnityScript runtime's dynamic Array (UnityScript.Lang.Array), with the members the ported scripts use.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		private readonly ArrayList items = new ArrayList();

		public Array() { }

		public Array(params object[] values)
		{
			items.AddRange(values);
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public int length
		{
			get { return items.Count; }
		}

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public void Add(object value)
		{
			items.Add(value);
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void Clear()
		{
			items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
