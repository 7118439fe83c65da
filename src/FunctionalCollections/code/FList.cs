using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FunctionalCollections;

public static class FList
{
    public static Empty Empty => Empty.Instance;
    public static FList<T> Create<T>(T element) => FList<T>.Empty.Cons(element);

    public static FList<T> CreateRange<T>(ReadOnlySpan<T> values)
    {
        if (values.Length == 0)
        {
            return FList<T>.Empty;
        }

        FList<T> result = FList<T>.Empty;

        // Iterate backwards and prepend to build the list in order
        for (int i = values.Length - 1; i >= 0; i--)
        {
            result = result.Cons(values[i]);
        }

        return result;
    }

    public static FList<T> CreateRange<T>(IEnumerable<T> values)
    {
        ArgumentNullException.ThrowIfNull(values);

        // fast path, we can just return the result
        if (values is FList<T> fsList)
        {
            // Lists are immutable, so the same instance is returned as is.
            return fsList;
        }

        // fast path, we have a list we can iterate over directly by index and reverse
        if (values is IList<T> list)
        {
            FList<T> result = FList<T>.Empty;

            // Iterate backwards and prepend to build the list in order
            for (int i = list.Count - 1; i >= 0; i--)
            {
                result = result.Cons(list[i]);
            }

            return result;
        }

        // fast path, we have a list we can iterate over directly by index and reverse
        if (values is IReadOnlyList<T> roList)
        {
            FList<T> result = FList<T>.Empty;

            // Iterate backwards and prepend to build the list in order
            for (int i = roList.Count - 1; i >= 0; i--)
            {
                result = result.Cons(roList[i]);
            }

            return result;
        }

        // buffer, guess we have a simple enumerable

        List<T> valuesList = [.. values];
        FList<T> fList = FList<T>.Empty;

        // Iterate backwards and prepend to build the list in order
        for (int i = valuesList.Count - 1; i >= 0; i--)
        {
            fList = fList.Cons(valuesList[i]);
        }

        return fList;
    }
}

/// <summary>
/// Collection expressions build through the ReadOnlySpan overload of CreateRange.
/// </summary>
[CollectionBuilder(typeof(FList), nameof(FList.CreateRange))]
public sealed class FList<T> : IEquatable<FList<T>>, IEnumerable<T>
{
    private static readonly Lazy<FList<T>> _empty = new(() => new FList<T>());

    private readonly FList<T> _tail;

    internal readonly T _head;

    /// <summary>
    /// Throws whenever the stored head is null, which for reference types includes the empty list.
    /// </summary>
    public T Head => _head ?? throw new InvalidOperationException("First element is null. Use SafeHead properties for safe access.");

    public FList<T> Tail => _tail;

    public bool IsEmpty { get; }

    private FList(T head, FList<T> tail)
    {
        _head = head;
        // Every list ends in the one shared Empty instance, which the final reference check in
        // Equals relies on.
        _tail = tail.IsEmpty ? Empty : tail;
        IsEmpty = false;
    }

    private FList()
    {
        IsEmpty = true;
        _head = default!;
        _tail = null!;
    }

    internal static FList<T> Cons(T head, FList<T> tail) => tail.IsEmpty ? new FList<T>(head, Empty) : new FList<T>(head, tail);

    internal FList<T> Cons(T element) => Cons(element, this);

    public static FList<T> Empty => _empty.Value;

    public IEnumerator<T> GetEnumerator()
    {
        // The empty list's null tail is never followed, since the loop stops on IsEmpty.
        FList<T> current = this;
        while (!current.IsEmpty)
        {
            yield return current._head;
            current = current._tail;
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public bool Equals(FList<T>? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (IsEmpty && other.IsEmpty)
        {
            return true;
        }

        FList<T> current = this;

        // Walk both lists in a loop, so long lists don't overflow the stack
        while (!current.IsEmpty && !other.IsEmpty && !ReferenceEquals(current, other))
        {
            if (!EqualityComparer<T>.Default.Equals(current._head, other._head))
            {
                return false;
            }

            current = current._tail;
            other = other._tail;
        }

        // Both walks end on the shared Empty when lengths match, or meet early on a shared tail; a
        // length mismatch leaves one list non-empty and returns false.
        return ReferenceEquals(current, other);
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || (obj is FList<T> other && Equals(other));
    }

    public override int GetHashCode()
    {
        HashCode hash = new();

        // Hashes the elements in order, so lists that Equals treats as equal hash alike.
        foreach (T element in this)
        {
            hash.Add(element);
        }

        return hash.ToHashCode();
    }

    /// <summary>
    /// Static object.Equals handles null operands before calling the virtual Equals.
    /// </summary>
    public static bool operator ==(FList<T>? @this, FList<T>? other) => Equals(@this, other);
    public static bool operator !=(FList<T>? @this, FList<T>? other) => !(@this == other);
    /// <summary>
    /// Allows assigning FList.Empty directly to an FList of any element type.
    /// </summary>
    public static implicit operator FList<T>(Empty _) => Empty;

    public override string ToString()
    {
        return IsEmpty ? "Empty" : $"{nameof(Head)}={Head}";
    }
}
