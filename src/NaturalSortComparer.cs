/*
 * Compares strings so that digit runs compare by number, putting item2 before item10, and can
 * reverse the order. Each string is split once into text and digit parts, and the result is cached
 * until Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class NaturalSortComparer<T> : IComparer<string>, IDisposable  
{
    private readonly bool isAscending;
    private Dictionary<String, String[]> table = new Dictionary<string, string[]>();

    public NaturalSortComparer(bool inAscendingOrder = true)
    {
        this.isAscending = inAscendingOrder;
    }
    int IComparer<string>.Compare(string x, string y)
    {
        if (x == y)
            return 0;

        string[] x1, y1;
        if (!this.table.TryGetValue(x, out x1))
        {
            // Spaces are removed and the capture group keeps the digit runs, e.g. "a 12b" splits
            // into "a", "12", "b".
            x1 = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
            table.Add(x, x1);
        }
        if (!this.table.TryGetValue(y, out y1))
        {
            y1 = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
            table.Add(y, y1);
        }

        int returnVal;

        for (int i = 0; i < x1.Length && i < y1.Length; i++)
        {
            if (x1[i] != y1[i])
            {
                returnVal = PartCompare(x1[i], y1[i]);
                if (returnVal != 0)
                    return isAscending ? returnVal : -returnVal; 
            }
        }
        // All shared parts are equal, so in ascending order the string with more parts sorts
        // first.
        if (y1.Length > x1.Length)
        {
            returnVal = 1;
        }
        else if (x1.Length > y1.Length)
        {
            returnVal = -1;
        }
        else
        {
            returnVal = 0;
        }

        return isAscending ? returnVal : -returnVal;
    }

    private static int PartCompare(string left, string right)
    {
        int x, y;
        // Numbers are compared only when both parts parse as int; otherwise, including digit runs
        // too large for int, the culture-aware string comparison decides.
        if (!int.TryParse(left, out x))
            return left.CompareTo(right);

        if (!int.TryParse(right, out y))
            return left.CompareTo(right);

        return x.CompareTo(y);
    }

    public void Dispose()
    {
        this.table.Clear();
        this.table = null;
    }
}
