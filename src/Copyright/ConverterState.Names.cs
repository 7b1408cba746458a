global using Copyright_LorriVik_g2981 = TypeInference;

// The reset names ConverterState (Copyright_LorriVik_g168.cs) calls on TypeInference (Lib/Copyright_LorriVik/g2981.cs).
internal static partial class TypeInference
{
    public static void Copyright_LorriVik_g171() => ClearCaches();
}
