/*
 * Tests Lookup, a type-ahead search over items ordered by the string that the SortKey handler
 * returns. Process takes one key at a time and returns the first item whose key starts with the
 * typed prefix, or null when none does; a backspace shortens the prefix and Restart clears it. The
 * tests also check that removals pick the right item and that the match follows changes to the
 * list.
 */
using System;
using Xunit;
using Zalrator.ExtendedCSharpItems.Classes;

namespace Zalrator.ExtendedCSharpItems.Tests
{
    public class LookupTests
    {
        Lookup lookup = new Lookup();

        public LookupTests()
        {
            // The results below show that both sorting and matching ignore case: "Bella" sorts
            // before "boris", and 'O' matches "boris".
            lookup.SortKey += delegate(object item) { return item.ToString(); };
            foreach (string name in new[] { "Dina", "boris", "Anna", "Bella", "Daniel", "Carl" })
                lookup.Add(name, false);
            // After sorting, the order is Anna, Bella, boris, Carl, Daniel, Dina.
            lookup.Sort();
        }

        [Fact]
        public void TypedKeysFindTheFirstMatchAndBackspaceStepsBack()
        {
            Assert.Equal("Bella", lookup.Process('b'));
            Assert.Equal("boris", lookup.Process('O'));
            // No key starts with "box". The next 'r' still finds boris, so the refused 'x' is not
            // kept in the prefix.
            Assert.Null(lookup.Process('x'));
            Assert.Equal("boris", lookup.Process('r'));
            Assert.Equal("boris", lookup.Process('\b'));
            Assert.Equal("Bella", lookup.Process('\b'));
            // Backspacing to the empty prefix matches the first item, Anna; a further backspace
            // finds nothing.
            Assert.Equal("Anna", lookup.Process('\b'));
            Assert.Null(lookup.Process('\b'));

            lookup.Restart();
            Assert.Equal("Daniel", lookup.Process('d'));
        }

        class Item
        {
            public string Key;
            public override string ToString() { return Key; }
        }

        [Fact]
        public void RemoveTakesTheEqualItemAmongEqualKeys()
        {
            // The two objects have equal keys but are distinct, and Item does not override Equals.
            Item first = new Item { Key = "Carl" }, second = new Item { Key = "Carl" };
            lookup.Add(first, true);
            lookup.Add(second, true);
            // Among the items keyed "Carl", each Remove takes only the one equal to its argument,
            // so first is still there afterwards.
            lookup.Remove(second);
            lookup.Remove("Carl");
            Assert.Same(first, lookup.Process('c'));
            lookup.Remove(first);
            lookup.Restart();
            Assert.Null(lookup.Process('c'));
        }

        [Fact]
        public void TheMatchFollowsTheListWhenItChanges()
        {
            Assert.Equal("Daniel", lookup.Process('d'));
            lookup.Remove("Anna");
            Assert.Equal("Daniel", lookup.Process('a'));
            lookup.Add("Aaron", true);
            // After Anna is removed and Aaron added, the prefix is back to "d", which again
            // matches Daniel.
            Assert.Equal("Daniel", lookup.Process('\b'));

            lookup.Restart();
            Assert.Equal("Carl", lookup.Process('c'));
            lookup.Process('a');
            lookup.Remove("Carl");
            Assert.Null(lookup.Process('\b'));
            Assert.Equal("Daniel", lookup.Process('d'));
        }

        [Fact]
        public void SortWithoutSortKeyFails()
        {
            // Without a SortKey handler, Sort throws NotImplementedException.
            Assert.Throws<NotImplementedException>(() => new Lookup().Sort());
        }
    }
}
