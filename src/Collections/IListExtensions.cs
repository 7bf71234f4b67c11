/*
 * List helpers: Shuffle overloads for arrays, lists and ILists that forward to one shared generic
 * helper and return the caller's own collection type, plus a method that removes and returns the
 * last element.
 */
using Veldevo.Library.Resources;
using System;
using System.Collections.Generic;

namespace Veldevo.Library.Collections
{
    public static partial class IListExtensions
    {
        public static T[] Shuffle<T>(this T[] arr)
        {
            return ShuffleInternal<T[], T>(arr);
        }

        public static List<T> Shuffle<T>(this List<T> list)
        {
            return ShuffleInternal<List<T>, T>(list);
        }

        public static IList<T> Shuffle<T>(this IList<T> list)
        {
            return ShuffleInternal<IList<T>, T>(list);
        }

        public static T TakeAndRemoveLast<T>(this IList<T> list)
        {
            // An empty list throws ArgumentOutOfRangeException before index -1 is used.
            if(list.Count == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(list), ErrorMessages.ListCannotBeEmpty);
            }
            // Works from the end of the list, so [a, b, c] returns c and leaves [a, b] in place.
            var element = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            return element;
        }
    }
}
