
// The reset names ConverterState (ConverterState.cs) calls on TypeInference (Lib/Copyright_LorriVik/TypeInference.cs).
internal static partial class TypeInference
{
    public static void Copyright_LorriVik_g171() => ClearCaches();
}

// The other names ConverterState resets by (classes placed by the obfuscated numbering, see the report of r5types).
// _g780: next to _g775 (JavaConvertServices): the program's type references.
internal static class _g780
{
    public static void Copyright_LorriVik_g86() => JavaConvertServices.InitializeProgramReferences();
}

// _g2047: next to _g2036 (the warnings): the queued conversion notes.
internal static class _g2047
{
    public static void Copyright_LorriVik_g86() => ConversionNotes.Reset();
}

// _g1700: the members _g1702-_g1708 (anonymous classes, lambda parameters, initializer blocks): the anonymous classes.
internal static class _g1700
{
    public static void Copyright_LorriVik_g1706() => AnonymousInnerClasses.ClearData();
}

// _g879: inside the import registry's numbers (_g875): the imports.
internal static class _g879
{
    public static void Copyright_LorriVik_g86() => ImportResolver.Reset();
}

// _g890: holds the static-import record MathSymbols (_g893-_g900): the static imports and the types they bring.
internal static class _g890
{
    public static void Copyright_LorriVik_g86() => TypeDependencies.ClearData();

    public static void Copyright_LorriVik_g901() => TypeDependencies.Initialize();
}

// _g1833: the class before the symbol table's base (_g1845 in this numbering, _g1824 in the built one), as _g1812 is: the rectangular-array helpers.
internal static class _g1833
{
    public static void Copyright_LorriVik_g86() => RectangularArrayHelper.Reset();
}

// ResetAnalyzers and ClearCaches name the expression-type caches by their holders in another build (aligned with
// expressionTypeCache.Clear and targetExpressionTypeCache.Clear); TypeInference holds those caches in this one.
internal static partial class _g2548
{
    public static void Copyright_LorriVik_g901() => TypeInference.ClearCaches();
}

internal static partial class _g2719
{
    public static void Copyright_LorriVik_g171() => TypeInference.ClearCaches();
}

internal static class _g2137
{
    public static void Copyright_LorriVik_g171() => TypeInference.ClearCaches();
}

// _g3324: reset at each parse/conversion boundary. Its twin Services (ResetTempVarCounter/ResetIndent) holds a
// temp-name counter and an indent string that this build does not keep (Indentation.Unit reads the option each
// time); the per-pass state the built pipeline keeps at that level is the region count of LineTracker.
internal static class _g3324
{
    public static void _g3342() => LineTracker.Reset();
}

// _g3504: after the snippet job _g3497: what the converted snippet needs ("var" needs Option Infer), and its numeric literals.
internal static class _g3504
{
    public static void _g3512() => SnippetAnalysis.Reset();

    public static void _g3513() => SnippetAnalysis.RequireOptionInfer();

    public static bool Copyright_LorriVik_g3561(ref string expression)
    {
        string original = expression;
        NumberUtil.FixNumericLiterals(ref expression);
        return expression != original;
    }
}
