// Stands in for the maker's Java-compatibility runtime, java.util.Vector and Vector<T>: a growable list
// (on .NET List) with Java's Vector method names. Vector<T> is a Vector, as a typed Vector is cast to the plain one.
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
	public class Vector
	{
		private readonly IList items_;

		public Vector()
			: this(new List<object>())
		{
		}

		protected Vector(IList items)
		{
			items_ = items;
		}

		public int Size()
		{
			return items_.Count;
		}

		public object ElementAt(int index)
		{
			return items_[index];
		}

		public void AddElement(object obj)
		{
			items_.Add(obj);
		}

		public void Add(object obj)
		{
			items_.Add(obj);
		}

		public object FirstElement()
		{
			return items_[0];
		}

		// Removes the first element equal to obj, if any.
		public void RemoveElement(object obj)
		{
			items_.Remove(obj);
		}

		public void RemoveElementAt(int index)
		{
			items_.RemoveAt(index);
		}

		public void RemoveAllElements()
		{
			items_.Clear();
		}

		public void Clear()
		{
			items_.Clear();
		}
	}

	public class Vector<T> : Vector
	{
		private readonly List<T> list_;

		public Vector()
			: this(new List<T>())
		{
		}

		private Vector(List<T> list)
			: base(list)
		{
			list_ = list;
		}

		public new T ElementAt(int index)
		{
			return list_[index];
		}

		public void AddElement(T obj)
		{
			list_.Add(obj);
		}

		public void Add(T obj)
		{
			list_.Add(obj);
		}

		// Java's add(index, element): inserts at index.
		public void Add(int index, T obj)
		{
			list_.Insert(index, obj);
		}

		public void InsertElementAt(T obj, int index)
		{
			list_.Insert(index, obj);
		}

		public T LastElement()
		{
			return list_[list_.Count - 1];
		}
	}
}
