using System.Collections.Generic;

public class JRanking
{
    private List<int> values;

    public void initialize()
    {
        values = new List<int>();
    }

    public void addValue(int value)
    {
        values.Add(value);
    }

    /// <summary>
    /// 0 for the highest value added: the count of values above it.
    /// </summary>
    public int getRanking(int value)
    {
        int rank = 0;
        foreach (int other in values)
        {
            if (other > value)
            {
                rank++;
            }
        }
        return rank;
    }
}
