/*
 * Array helpers, written as extension methods, that the configure tables use for lookups and small
 * edits. None of them throws on a null or empty array. Lookups return default(T), false or -1 in
 * that case, and building methods return a fresh array.
 */
using System;
using System.Collections.Generic;

public static class StaticConfigureExtension
{
	/// <summary>
	/// Returns the first match by scanning from index 0. For reference types the result is null
	/// when nothing matches, the array is null or empty, or match is null, so callers must check
	/// it.
	/// </summary>
	public static T Find<T>(this T[] arr, Predicate<T> match)
	{
		if (arr == null || arr.Length == 0 || match == null) {
			return default(T);
		}
		for (int i=0; i<arr.Length; ++i) {
			if (match(arr[i])) {
				return arr[i];
			}
		}
		return default(T);
	}

	/// <summary>
	/// Always returns a new array, empty rather than null when there are no matches.
	/// </summary>
	public static T[] FindAll<T>(this T[] arr, Predicate<T> match)
	{
		var array = new List<T>();
		if (arr == null || arr.Length == 0 || match == null) {
			return array.ToArray();
		}
		for (int i=0; i<arr.Length; ++i) {
			if (match(arr[i])) {
				array.Add(arr[i]);
			}
		}
		return array.ToArray();
	}

	/// <summary>
	/// Compares with the element's own Equals, not a comparer.
	/// </summary>
	public static bool Exists<T>(this T[] arr, T x)
	{
		if (arr == null || arr.Length == 0) {
			return false;
		}
		for (int i=0; i<arr.Length; ++i) {
			if (arr[i].Equals(x)) {
				return true;
			}
		}
		return false;
	}

	public static bool Exists<T>(this T[] arr, Predicate<T> match)
	{
		if (arr == null || arr.Length == 0 || match == null) {
			return false;
		}
		for (int i=0; i<arr.Length; ++i) {
			if (match(arr[i])) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Clips at the array end: for a 5-element array, start 3 and length 10 give the elements at 3
	/// and 4. A zero or negative length, or a start past the end, gives an empty array.
	/// </summary>
	public static T[] SubArray<T>(this T[] arr, int startIndex, int length)
	{
		var array = new List<T>();
		if (arr == null || arr.Length == 0 || startIndex < 0) {
			return array.ToArray();
		}

		for (int i=0; i<length; ++i) {
			var index = startIndex + i;
			if (index >= arr.Length) {
				break;
			}
			array.Add(arr[index]);
		}

		return array.ToArray();
	}

	/// <summary>
	/// The input array is never modified; a new array one element longer comes back.
	/// </summary>
	public static T[] Push<T>(this T[] arr, T val)
	{
		if (arr == null) {
			return new T[]{val};
		}

		var list = new List<T>(arr);
		list.Add(val);
		return list.ToArray();
	}

	public static T[] Concat<T>(this T[] arr, T[] arrToConcat)
	{
		if (arrToConcat == null || arrToConcat.Length < 1) {
			// Returns the same arr instance, which may be null, when there is nothing to append.
			return arr;
		}

		if (arr == null) {
			return new List<T>(arrToConcat).ToArray();
		}

		var list = new List<T>(arr);
		list.AddRange(arrToConcat);
		return list.ToArray();
	}

	public static int IndexOf<T>(this T[] arr, T obj)
	{
		if (arr == null || arr.Length == 0) {
			return -1;
		}

		for (int i=0; i<arr.Length; ++i) {
			if (arr[i].Equals(obj)) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Last element, or default(T) for a null or empty array.
	/// </summary>
	public static T Tail<T>(this T[] arr)
	{
		if (arr == null || arr.Length == 0) {
			return default(T);
		}
		return arr[arr.Length-1];
	}
}
