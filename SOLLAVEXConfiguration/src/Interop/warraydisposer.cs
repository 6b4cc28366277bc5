/*
 * Holds an array of disposable objects and disposes whichever of them are still held when Dispose
 * runs. Callers narrow what it holds: a filter drops items and disposes them at once,
 * ExcludeFromDispose drops items by reference without disposing them, and the
 * ExtractFirstOrDefault overloads hand out one item and dispose the rest. Value, the indexer,
 * Length and enumeration all read the current array, which these calls replace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SOLLAVEX.Configuration.Interop
{
	class WArrayDisposer<T> : IArrayDisposer<T> where T : IDisposable
	{
		private T[] _arr;

		/// <summary>
		/// Keeps the items for which filter returns true and disposes the others at once, in array
		/// order.
		/// </summary>
		public WArrayDisposer(T[] arr, Func<T, bool> filter)
		{
			List<T> resList = new List<T>();

			foreach (var wp in arr)
			{
				if (filter(wp))
				{
					resList.Add(wp);
				}
				else
				{
					wp.Dispose();
				}
			}

			_arr = resList.ToArray();
		}

		/// <summary>
		/// Stores the caller's array itself, not a copy.
		/// </summary>
		public WArrayDisposer(T[] arr)
		{
			_arr = arr;
		}

		public void Dispose()
		{
			foreach (var item in _arr)
			{
				item.Dispose();
			}
		}

		public T[] Value
		{
			get
			{
				return _arr;
			}
		}
		
		public static WArrayDisposer<T> create(T[] arr)
		{
			return new WArrayDisposer<T>(arr);
		}

		#region IEnumerable implementation
		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)_arr).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _arr.GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Compares by reference, so an item whose type overrides Equals is never matched against a
		/// different object that only compares equal.
		/// </summary>
		private class RefComparer<U> : IEqualityComparer<U>
		{
			public bool Equals(U x, U y)
			{
				return (Object)x == (Object)y;
			}

			public int GetHashCode(U obj)
			{
				if ((Object)obj == null)
				{
					return 0;
				}

				return obj.GetHashCode();
			}
		}
		#region iterator implementation

		public T this[int idx]
		{
			get
			{
				return _arr[idx];
			}
		}

		public int Length
		{
			get
			{
				return _arr.Length;
			}
		}

		public void ExcludeFromDispose(T t)
		{
			if (t != null)
				ExcludeFromDispose(new T[] { t });
		}

		/// <summary>
		/// Except also collapses repeated references in the held array to one, so such an item is
		/// disposed only once later.
		/// </summary>
		public void ExcludeFromDispose(IEnumerable<T> objs)
		{
			_arr = _arr.Except(objs, new RefComparer<T>()).ToArray();
		}

		/// <summary>
		/// Replaces the held array and returns this same instance, not a new disposer.
		/// </summary>
		public IArrayDisposer<T> Extract(Func<T, bool> filter)
		{
			List<T> resList = new List<T>();

			foreach (var wp in _arr)
			{
				if (filter(wp))
				{
					resList.Add(wp);
				}
				else
				{
					wp.Dispose();
				}
			}

			_arr = resList.ToArray();

			return this;
		}

		/// <summary>
		/// Disposes every item after the first and returns the first; the array is then emptied, so
		/// a later Dispose disposes nothing more.
		/// </summary>
		public T ExtractFirstOrDefault()
		{
			if (_arr.Any())
			{
				T first = _arr[0];

				for (int i = 1; i < _arr.Length; i++)
				{
					_arr[i].Dispose();
				}

				_arr = new T[0];

				return first;
			}
			else
			{
				return default(T);
			}
		}

		/// <summary>
		/// If several items match, the first match is returned; all other items are disposed.
		/// </summary>
		public T ExtractFirstOrDefault(Func<T, bool> filter)
		{
			T res = default(T);
			bool found = false;

			foreach (var wp in _arr)
			{
				if (!found && filter(wp))
				{
					res = wp;
					found = true;
				}
				else
				{
					wp.Dispose();
				}
			}

			_arr = new T[0];

			return res;
		}
		#endregion
	}
}
