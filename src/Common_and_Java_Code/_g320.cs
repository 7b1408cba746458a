// How a call to a known member is matched (what _g1909 and the method record _g3725 hand to the call matcher
// ReferenceFinder._g2133, which is not written yet). Only _g328 is read today; the other names are read from
// _g1909's use (a library method: returns a value, not a constructor, exactly its argument count). The third flag's meaning is unknown.
internal class _g320 {
    public readonly bool HasReturnType;
    public readonly bool IsConstructor;
    public readonly bool UnknownFlag;
    public readonly bool HasArguments;
    public readonly int MinArguments;
    public readonly int MaxArguments;
    // the last parameter is a Java varargs parameter
    public readonly bool _g328;
    public readonly bool IsStatic;

    public _g320(bool hasReturnType, bool isConstructor, bool unknownFlag, bool hasArguments, int minArguments, int maxArguments, bool isVariadic, bool isStatic) {
        HasReturnType = hasReturnType;
        IsConstructor = isConstructor;
        UnknownFlag = unknownFlag;
        HasArguments = hasArguments;
        MinArguments = minArguments;
        MaxArguments = maxArguments;
        _g328 = isVariadic;
        IsStatic = isStatic;
    }
}
