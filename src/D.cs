using UnityEngine;

/// <summary>
/// Short debug logging: the values go out on one line, separated by spaces.
/// </summary>
public static class D
{
    public static void Log(params object[] values)
    {
        var parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            parts[i] = values[i] == null ? "null" : values[i].ToString();
        }

        Debug.Log(string.Join(" ", parts));
    }
}
