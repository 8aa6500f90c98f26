using System.Collections.Generic;
using UnityEngine;

public class JRandom
{
    /// <summary>
    /// count distinct ints in [0, n) in random order; getRandoms(n, n) is a permutation.
    /// </summary>
    public int[] getRandoms(int n, int count)
    {
        List<int> left = new List<int>();
        for (int i = 0; i < n; i++)
        {
            left.Add(i);
        }
        int[] result = new int[count];
        for (int j = 0; j < count; j++)
        {
            int pick = Random.Range(0, left.Count);
            result[j] = left[pick];
            left.RemoveAt(pick);
        }
        return result;
    }
}
