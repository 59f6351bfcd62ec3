/*
 * Compares ints by value and hashes them with int's own hash.
 */
using System.Collections.Generic;

public class IntEqualityComparer : IEqualityComparer<int>
{
    public bool Equals(int x, int y)
    {
        return x == y;
    }

    public int GetHashCode(int obj)
    {
        return obj.GetHashCode();
    }
}
