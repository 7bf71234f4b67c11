/*
 * The shared Shuffle helper: a Fisher-Yates shuffle in place that hands back the caller's list.
 */
using System;
using System.Collections.Generic;

namespace Veldevo.Library.Collections
{
    public static partial class IListExtensions
    {
        private static TList ShuffleInternal<TList, T>(TList list) where TList : IList<T>
        {
            for (var index = list.Count - 1; index > 0; index--)
            {
                var swapIndex = Random.Shared.Next(index + 1);
                (list[index], list[swapIndex]) = (list[swapIndex], list[index]);
            }
            return list;
        }
    }
}
