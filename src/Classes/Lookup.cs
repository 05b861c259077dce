using System;
using System.Collections.Generic;

namespace Zalrator.ExtendedCSharpItems.Classes
{
    /// <summary>
    /// Gives the string by which the lookup sorts and matches an item.
    /// </summary>
    public delegate string LookupSortKeyHandler(object item);

    /// <summary>
    /// Implements a classic lookup algorithm.
    /// For string representation of items, the SortKey event must be handled.
    /// </summary>
    public class Lookup
    {
        /// <summary>
        /// Items are kept in case-insensitive order of their SortKey strings; lookup and search
        /// rely on that order, so Sort must run after any Add with sort = false.
        /// </summary>
        private List<object> list = new List<object>();
        private string sSearcher = string.Empty;
        /// <summary>
        /// Index of the current match, or -1 when nothing is typed; new keys search from here
        /// forward, backspace searches from 0 up to here.
        /// </summary>
        private int iSearcher = -1;
        private LookupSortKeyHandler sortKeyHandler;

        public event LookupSortKeyHandler SortKey
        {
            // Sort, lookup and search all call this handler, so at least one subscriber must exist
            // before any of them run.
            add { sortKeyHandler += value; }
            remove { sortKeyHandler -= value; }
        }

        /// <summary>
        /// Clears the lookup.
        /// </summary>
        public void Clear()
        {
            list.Clear();
            Restart();
        }

        /// <summary>
        /// Adds the element to the lookup. If you want mass random add, version with sort = false.
        /// </summary>
        /// <param name="item">item to add</param>
        /// <param name="sort">sort the lookup now. (set to true if mass add is not required)</param>
        public void Add(object item, bool sort)
        {
            list.Add(item);
            if (sort)
                Sort();
        }

        /// <summary>
        /// Removes the first equal item from the lookup.
        /// </summary>
        /// <param name="item">item to remove</param>
        public void Remove(object item)
        {
            // Remove works only on a sorted list; an unsorted list can miss the item and then
            // nothing is removed.
            int i = search(item);
            if (i < 0)
                return;
            list.RemoveAt(i);
            // The current match moves down with the items after the removed one; when the match
            // itself is removed, the lookup starts again.
            if (i < iSearcher)
                iSearcher--;
            else if (i == iSearcher)
                Restart();
        }

        /// <summary>
        /// After random adding, the lookup must be sorted.
        /// </summary>
        public void Sort()
        {
            // Without a handler the comparer would call a null delegate, so the check fails early
            // with a clear message.
            if (sortKeyHandler == null)
                throw new NotImplementedException("SortKey event must be implemented.");
            list.Sort(comparer);
            // Added items can move the current match, so it is found again by the typed prefix.
            if (iSearcher >= 0)
                iSearcher = lookup(sSearcher, 0, list.Count - 1);
        }

        /// <summary>
        /// Restarts the lookup.
        /// </summary>
        public void Restart()
        {
            sSearcher = string.Empty;
            iSearcher = -1;
        }

        /// <summary>
        /// Takes a key and matches it to the lookup.
        /// Returns null if no match is found, otherwise returns a matching object in the range of [0 ... current match].
        /// </summary>
        /// <param name="ch">matching character</param>
        public object Process(char ch)
        {
            int H;
            if (ch == '\b')
            {
                //backspace
                if (iSearcher < 0)
                    return null;

                // Reached only with iSearcher >= 0, which is set only together with a non-empty
                // sSearcher, so the removal never hits an empty string.
                sSearcher = sSearcher.Remove(sSearcher.Length - 1);
                if (sSearcher.Length == 0)
                {
                    iSearcher = -1;
                    // Deleting the last typed character returns to the top of the list; this
                    // throws if the list is empty.
                    return list[0];
                }
                // The shorter prefix matches at least the previous match, so the first match lies
                // within [0, iSearcher].
                H = lookup(sSearcher, 0, iSearcher);
                return list[H];
            }
            else
            {
                //key char
                sSearcher += ch;
                // Sorted order means a longer prefix can only match at or after the current match,
                // so the search starts there.
                if (iSearcher < 0)
                    H = 0;
                else
                    H = iSearcher;
                H = lookup(sSearcher, H, list.Count - 1);
                if (H < 0)
                {
                    // A key with no match is dropped, so the typed prefix and the current match
                    // stay as before.
                    sSearcher = sSearcher.Remove(sSearcher.Length - 1);
                    return null;
                }
                iSearcher = H;
                return list[iSearcher];
            }
        }

        private int comparer(object x, object y)
        {
            string s1 = sortKeyHandler(x);
            string s2 = sortKeyHandler(y);
            // The third argument makes the order case-insensitive, matching the comparisons in
            // lookup and search.
            return string.Compare(s1, s2, true);
        }

        /// <summary>
        /// Finds the lowest index in [L, R] whose key starts with s, ignoring case, or -1. Only the
        /// first s.Length characters are compared, so a key shorter than s sorts before it.
        /// </summary>
        private int lookup(string s, int L, int R)
        {
            int k = s.Length;
            int M;
            string x;
            while (L < R)
            {
                M = (L + R) / 2;

                x = sortKeyHandler(list[M]);

                switch (Math.Sign(string.Compare(s, 0, x, 0, k, true)))
                {
                    case 1: L = M + 1; break;
                    // On a match R stays at M to keep the leftmost match; M rounds down, so L < R
                    // always shrinks the range.
                    case 0: R = M; break;
                    case -1: R = M - 1; break;
                }
            }

            // With an empty list R is -1, and the final check guards that index.
            if (R >= 0)
            {
                x = sortKeyHandler(list[R]);
                if (string.Compare(s, 0, x, 0, k, true) == 0)
                    return R;
            }

            return -1;
        }

        /// <summary>
        /// Binary search by key, then a scan of neighbours with the same key, since several items
        /// can share a key but only Equals identifies the item.
        /// </summary>
        private int search(object o)
        {
            string s = sortKeyHandler(o);
            int L = 0;
            int R = list.Count - 1;
            int M;
            string m;
            int st;
            while (L <= R)
            {
                M = (L + R) >> 1;
                m = sortKeyHandler(list[M]);
                st = string.Compare(m, s, true);
                if (st == 0)
                {
                    if (o.Equals(list[M]))
                        return M;
                    else
                    {
                        //left search
                        L = M - 1;
                        while (L >= 0)
                        {
                            if (string.Compare(s, sortKeyHandler(list[L]), true) != 0)
                                break;
                            if (o.Equals(list[L]))
                                return L;
                            L--;
                        }
                        //right search
                        R = M + 1;
                        while (R < list.Count)
                        {
                            if (string.Compare(s, sortKeyHandler(list[R]), true) != 0)
                                break;
                            if (o.Equals(list[R]))
                                return R;
                            R++;
                        }
                        return -1;
                    }
                }
                if (st < 0)
                    L = M + 1;
                else
                    R = M - 1;
            }
            return -1;
        }
    }
}
