/*
 * Builds one list from a collection expression and one from the even numbers of 1..6, prints them,
 * then compares lists with ==.
 */
using System;
using System.Linq;
using FunctionalCollections;

FList<int> numbers = [1, 2, 3];
FList<int> evens = FList.CreateRange(Enumerable.Range(1, 6).Where(n => n % 2 == 0));

Console.WriteLine($"numbers: {numbers}, first {numbers.Head}, then {numbers.Tail}");
foreach (int n in evens)
{
    Console.WriteLine($"even: {n}");
}

FList<int> same = FList.CreateRange(new[] { 1, 2, 3 });
Console.WriteLine($"numbers == same: {numbers == same}");
Console.WriteLine($"numbers == evens: {numbers == evens}");
