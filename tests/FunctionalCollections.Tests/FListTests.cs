/*
 * Checks FList with xUnit facts: building lists by collection expression, Create, CreateRange and
 * the Empty marker, walking them by Head, Tail and foreach, and comparing them by Equals, ==, !=
 * and hash codes. Each fact builds its own lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FunctionalCollections.Tests;

public class FListTests
{
    [Fact]
    public void CollectionExpressionsBuildListsInOrder()
    {
        FList<int> xs = [1, 2, 3];
        FList<int> none = [];

        Assert.Equal([1, 2, 3], xs);
        Assert.True(none.IsEmpty);
    }

    [Fact]
    public void CreateMakesOneElementList()
    {
        FList<string> xs = FList.Create("a");

        Assert.Equal("a", xs.Head);
        Assert.True(xs.Tail.IsEmpty);
    }

    [Fact]
    public void CreateRangeTakesAnySequenceInOrder()
    {
        FList<int> xs = [1, 2, 3];

        // Assert.Same expects CreateRange to return an FList argument itself rather than a copy.
        Assert.Same(xs, FList.CreateRange<int>(xs));
        Assert.Equal([1, 2, 3], FList.CreateRange(new List<int> { 1, 2, 3 }));
        // A filtered sequence has no count up front, and dropping 2 from 1..3 leaves [1, 3].
        Assert.Equal([1, 3], FList.CreateRange(Enumerable.Range(1, 3).Where(i => i != 2)));
        Assert.Throws<ArgumentNullException>(() => FList.CreateRange((IEnumerable<int>)null!));
    }

    [Fact]
    public void EmptyMarkerConvertsToEmptyList()
    {
        // Assigning the FList.Empty marker must yield the shared FList<int>.Empty instance.
        FList<int> e = FList.Empty;

        Assert.Same(FList<int>.Empty, e);
        Assert.True(e.IsEmpty);
    }

    [Fact]
    public void WalksHeadTailAndForeachAndRejectsNullHead()
    {
        FList<int> xs = [1, 2, 3];
        var seen = new List<int>();
        foreach (int x in xs)
        {
            seen.Add(x);
        }

        Assert.Equal(1, xs.Head);
        Assert.Equal(2, xs.Tail.Head);
        Assert.True(xs.Tail.Tail.Tail.IsEmpty);
        Assert.Equal([1, 2, 3], seen);
        // Head is expected to throw on a null element instead of returning null.
        Assert.Throws<InvalidOperationException>(() => FList.Create<string?>(null).Head);
    }

    [Fact]
    public void EqualListsBuiltDifferentlyAreEqual()
    {
        FList<int> a = [1, 2, 3];
        FList<int> b = FList.CreateRange(Enumerable.Range(1, 3).Select(i => i));

        Assert.True(a.Equals(b));
        Assert.True(a == b);
        Assert.Equal(a.GetHashCode(), b.GetHashCode());

        // Million-element lists check that Equals and GetHashCode also hold on long lists.
        FList<int> longA = FList.CreateRange(Enumerable.Range(0, 1_000_000));
        FList<int> longB = FList.CreateRange(Enumerable.Range(0, 1_000_000));
        Assert.True(longA.Equals(longB));
        Assert.Equal(longA.GetHashCode(), longB.GetHashCode());
    }

    [Fact]
    public void ListsDifferingInElementOrLengthAreNotEqual()
    {
        FList<int> xs = [1, 2, 3];
        FList<int> zero = [0];

        Assert.True(xs != [1, 9, 3]);
        Assert.True(xs != [1, 2]);
        // Both operand orders are checked, so either side may be the empty one.
        Assert.True(FList<int>.Empty != zero);
        Assert.True(zero != FList<int>.Empty);
        Assert.False(xs.Equals((object)"x"));

        // A null FList variable must compare equal to null and unequal to a real list.
        FList<int>? none = null;
        Assert.True(none == null);
        Assert.False(none != null);
        Assert.False(none == xs);
    }

    [Fact]
    public void ToStringShowsEmptyOrHead()
    {
        Assert.Equal("Empty", FList<int>.Empty.ToString());
        Assert.Equal("Head=1", FList.Create(1).ToString());
    }
}
