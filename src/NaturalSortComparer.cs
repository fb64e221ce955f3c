/*
 * Orders strings so that runs of digits compare by numeric value, putting "file9" before "file10".
 * Compare removes spaces, splits each string into text and digit parts, and caches that split per
 * original string until Dispose clears the cache. It then compares the parts in order, and the
 * descending flag negates the result.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class NaturalSortComparer<T> : IComparer<string>, IDisposable
{
    private readonly bool isAscending;

    private Dictionary<string, string[]> table = new Dictionary<string, string[]>();

    public NaturalSortComparer(bool inAscendingOrder = true)
    {
        this.isAscending = inAscendingOrder;
    }

    #region IComparer<string> Members

    int IComparer<string>.Compare(string x, string y)
    {
        if (x == y)
            return 0;

        string[] x1, y1;
        if (!this.table.TryGetValue(x, out x1))
        {
            // The capturing group keeps digit runs in the output: "file10b" splits to {"file",
            // "10", "b"} and "file9" to {"file", "9", ""}. Index 1 then compares 10 with 9, so
            // "file10b" sorts later.
            x1 = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
            this.table.Add(x, x1);
        }
        if (!this.table.TryGetValue(y, out y1))
        {
            y1 = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
            this.table.Add(y, y1);
        }

        int returnVal;

        for (int i = 0; i < x1.Length && i < y1.Length; i++)
        {
            if (x1[i] != y1[i])
            {
                returnVal = PartCompare(x1[i], y1[i]);
                return isAscending ? returnVal : -returnVal;
            }
        }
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
        // The comparison is numeric only when both parts parse as int. A digit run too large for
        // int falls back to string order.
        if (!int.TryParse(left, out x))
            return left.CompareTo(right);

        if (!int.TryParse(right, out y))
            return left.CompareTo(right);

        return x.CompareTo(y);
    }
    #endregion

    #region IDisposable Members

    public void Dispose()
    {
        this.table.Clear();
        this.table = null;
    }
    #endregion
}
