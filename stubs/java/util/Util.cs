// Stands in for java.util (Vector, Random) and the decompiler's array helper JTool, over .NET.
using System;
using System.Collections.Generic;

namespace java.util
{
	public class Vector<T>
	{
		private readonly List<T> list_ = new List<T>();

		public int Size()
		{
			return list_.Count;
		}

		public T ElementAt(int i)
		{
			return list_[i];
		}

		public T FirstElement()
		{
			return list_[0];
		}

		public T LastElement()
		{
			return list_[list_.Count - 1];
		}

		public int IndexOf(T o)
		{
			return list_.IndexOf(o);
		}

		public void AddElement(T o)
		{
			list_.Add(o);
		}

		public void InsertElementAt(T o, int i)
		{
			list_.Insert(i, o);
		}

		public void SetElementAt(T o, int i)
		{
			list_[i] = o;
		}

		public void RemoveElement(T o)
		{
			list_.Remove(o);
		}

		public void RemoveElementAt(int i)
		{
			list_.RemoveAt(i);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}
	}

	public class Vector : Vector<object>
	{
	}

	public class JRandom
	{
		private readonly Random random_ = new Random();

		// any int, negative ones too
		public int NextInt()
		{
			return (int)(uint)random_.NextInt64(0x100000000L);
		}
	}

	public class JTool
	{
		// new T[d0][d1]...: jagged array with the given sizes, deeper levels null
		public static T MakeArray<T>(params int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static Array Make(Type t, int[] dims, int level)
		{
			Type e = t.GetElementType();
			Array a = Array.CreateInstance(e, dims[level]);
			if(level + 1 < dims.Length)
			{
				for(int i = 0; i < dims[level]; i++)
				{
					a.SetValue(Make(e, dims, level + 1), i);
				}
			}
			return a;
		}
	}
}
