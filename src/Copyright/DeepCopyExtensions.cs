/// <summary>
/// Defines a general-purpose method to perform a deep-copy of a member or local variable.
/// </summary>
internal static class DeepCopyExtensions
{
	/// <summary>
	/// Returns a deep copy of this member variable or local variable.
	/// </summary>
	/// <typeparam name="T">The specific type of member variable or local variable.</typeparam>
	/// <returns>A deep copy of this member variable or local variable.</returns>
	public static System.Collections.Generic.Stack<T> DeepCopy<T>(this System.Collections.Generic.Stack<T> source, System.Func<T, T> copyFunction)
	{
		// A null source yields null, not an empty collection.
		if (source == null)
		{
			return null;
		}

		System.Collections.Generic.Stack<T> stack = new System.Collections.Generic.Stack<T>();
		if (source.Count > 0)
		{
			// ToArray lists the top first, so walking it backwards pushes the bottom first. For
			// example, pushes 1,2,3 give [3,2,1], and 1,2,3 are pushed again, keeping 3 on top.
			T[] elementArray = source.ToArray();
			for (int i = elementArray.Length - 1; i >= 0; i--)
			{
				// Without a copy function the elements are shared, so only the container is new.
				if (copyFunction == null)
				{
					stack.Push(elementArray[i]);
				}
				else
				{
					stack.Push(copyFunction(elementArray[i]));
				}
			}
		}

		return stack;
	}

	/// <summary>
	/// Returns a deep copy of this member variable or local variable.
	/// </summary>
	/// <typeparam name="T">The specific type of member variable or local variable.</typeparam>
	/// <returns>A deep copy of this member variable or local variable.</returns>
	public static System.Collections.Generic.List<T> DeepCopy<T>(this System.Collections.Generic.List<T> source, System.Func<T, T> copyFunction)
	{
		if (source == null)
		{
			return null;
		}

		// No copy function was specified:
		if (copyFunction == null)
		{
			return new System.Collections.Generic.List<T>(source);
		}

		// A copy function was specified:
		System.Collections.Generic.List<T> copyList = new System.Collections.Generic.List<T>();
		for (int i = 0; i < source.Count; i++)
		{
			copyList.Add(copyFunction(source[i]));
		}

		return copyList;
	}

	/// <summary>
	/// Returns a deep copy of this member variable or local variable.
	/// </summary>
	/// <typeparam name="T">The specific type of member variable or local variable.</typeparam>
	/// <returns>A deep copy of this member variable or local variable.</returns>
	public static System.Collections.Generic.HashSet<T> DeepCopy<T>(this System.Collections.Generic.HashSet<T> source, System.Func<T, T> copyFunction)
	{
		if (source == null)
		{
			return null;
		}

		// No copy function was specified:
		if (copyFunction == null)
		{
			// The new set uses the default equality comparer, not the source's comparer.
			return new System.Collections.Generic.HashSet<T>(source);
		}

		// A copy function was specified:
		System.Collections.Generic.HashSet<T> copyHashSet = new System.Collections.Generic.HashSet<T>();
		foreach (T item in source)
		{
			// Items that become equal after copying collapse, so the copy may have fewer items
			// than the source.
			copyHashSet.Add(copyFunction(item));
		}

		return copyHashSet;
	}

	/// <summary>
	/// Returns a copy of this member variable or local variable.
	/// </summary>
	/// <typeparam name="TKey">The type of the keys.</typeparam>
	/// <typeparam name="TValue">The type of the values.</typeparam>
	/// <returns>A copy of this member variable or local variable.</returns>
	public static System.Collections.Generic.Dictionary<TKey, TValue> DeepCopy<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> source)
	{
		if (source == null)
		{
			return null;
		}

		// Values are shared, not copied, and the default key comparer is used.
		return new System.Collections.Generic.Dictionary<TKey, TValue>(source);
	}
}
