/*
 * Adds a ForEach extension that runs an action on each element of any sequence, in enumeration
 * order.
 */
using System;
using System.Collections.Generic;

namespace ValsaVik.Shared.Extensions
{
    static class IEnumerableExtensisons
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // Runs at once, not lazily; an exception thrown by the action stops the loop and
            // propagates to the caller.
            foreach (T element in source)
                action(element);
        }
    }
}
