/*
 * Runs an action on each element of any sequence, as List<T>.ForEach does for lists.
 */
using System;
using System.Collections.Generic;

namespace Solnetro
{
    public static class EnumerableEx
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
