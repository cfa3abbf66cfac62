/*
 * Static helpers that wrap or extend System.Array and List operations. Most return a new array or
 * list, but Sort reorders the array it is given and returns that same reference, and Find and
 * Coalesce return a single element.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

class ArrayUtils {
    public static List<T> ToList<T>(IEnumerable e) {
        List<T> list = new List<T>();
        foreach (var child in e) {
            // Each element is cast to T, so an element of another type throws
            // InvalidCastException.
            list.Add((T) child);
        }
        return list;
    }

	public static T[] FindAll<T>(T[] array, Predicate<T> predicate) {
        return Array.FindAll(array, predicate);
    }

    public static T Find<T>(T[] array, Predicate<T> predicate) {
        return Array.Find(array, predicate);
    }

	public static bool HasAny<T>(T[] array, Predicate<T> predicate) {
		return Array.Exists(array, predicate);
	}

    public static T[] Sort<T>(T[] array, IComparer<T> comparer) {
        Array.Sort(array, comparer);
        return array;
    }

	public static List<K> Select<T, K>(List<T> list, Func<T, K> func) {
		var l = new List<K>(list.Count);
		foreach(T o in list) {
			K x = func(o);
			// Null results are dropped, so the output can be shorter than the input; for a
			// value-type K the check never excludes anything.
			if(x != null) {
				l.Add(x);
			}
		}
		return l;
	}

	public static K[] Select<T, K>(T[] list, Func<T, K> func) {
		return Select(new List<T>(list), func).ToArray();
	}

	/// <summary>
	/// Only the first element is returned, even when it is null; an empty array gives default(T).
	/// </summary>
	public static T Coalesce<T>(T[] array) {
		if(array.Length == 0) {
			return default(T);
		}
		return array[0];
	}

    public static T[] Unique<T>(T[] array) {
        // The result follows HashSet enumeration order, not the input order.
        var set = new HashSet<T>(array);
        T[] res = new T[set.Count];
        set.CopyTo(res);
        return res;
    }

    public static T[] Append<T>(T[] array, T obj) {
        var length = array.Length;
        var res = new T[length + 1];
        // Example: for [a, b], length is 2, res has 3 slots, a and b are copied and obj goes into
        // res[2].
        Array.Copy(array, res, length);
        res[length] = obj;
        return res;
    }

    public static T[] Concat<T>(T[] one, T[] two) {
        var arr = new T[one.Length + two.Length];
        Array.Copy(one, arr, one.Length);
        Array.Copy(two, 0, arr, one.Length, two.Length);
        return arr;
    }

    /// <summary>
    /// start + length must lie within array, otherwise Array.Copy throws.
    /// </summary>
    public static T[] Slice<T>(T[] array, int start, int length) {
        var slice = new T[length];
        Array.Copy(array, start, slice, 0, length);
        return slice;
    }
}
