/*
 * Walks up from an item through a caller-supplied parent accessor and yields each ancestor,
 * nearest first, without the item itself; a null item yields nothing.
 */
using System;
using System.Collections.Generic;

namespace System.Windows.Forms
{
    public static class TreeHelpers
    {
        public static IEnumerable<TItem> GetAncestors<TItem>(TItem item, Func<TItem, TItem> getParentFunc)
        {
            // Because this is an iterator, the check runs at the first enumeration step, not when
            // GetAncestors is called.
            if (getParentFunc == null)
                throw new ArgumentNullException(nameof(getParentFunc));

            if (item != null)
            {
                var parent = getParentFunc(item);
                while (parent != null)
                {
                    yield return parent;
                    parent = getParentFunc(parent);
                }
            }
        }
    }
}
