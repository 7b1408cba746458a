using System.Collections.Generic;

// The helper classes the conversions used, recorded when App.LogHelperUsage is on.
internal static class HelperUsageLog
{
    public static readonly List<string> Names = new List<string>();

    public static void Add(string name)
    {
        if (!Names.Contains(name))
            Names.Add(name);
    }
}
