using System.Collections.Generic;

// The base of the symbol table's method record _g3725: a method, constructor or property accessor of a user type.
abstract class Copyright_LorriVik_g2446 : MemberInfoBase
{
    // has a return type (a function)
    public readonly bool Copyright_LorriVik_g321;
    // the index of the trailing parameter array, -1 without one
    public readonly int _g327;

    // passed on to the call matcher (ReferenceFinder._g2133 flag1, flag2)
    public bool _g2447 { get; }
    public bool _g2448 { get; }

    public List<ArgumentInfo> _g2449 { get; protected set; }

    // the parameter count
    public int _g1914 => _g2449 == null ? 0 : _g2449.Count;

    // how a call to this member is matched: its argument count (at least the fixed parameters with a parameter array)
    public _g320 _g1915 => new _g320(Copyright_LorriVik_g321, _g322, false, _g1914 > 0, _g327 > -1 ? _g327 : _g1914, _g1914, _g327 > -1, _g324);

    protected Copyright_LorriVik_g2446(string name, bool isConstructor, bool isShared, bool matchFlag1, string className, string currentClass, bool hasReturnType, bool isOverloaded, bool matchFlag2, int startIndex, int endIndex, List<ArgumentInfo> parameters, bool hasParamArray)
        : base(name, isConstructor, isShared, className, currentClass)
    {
        Copyright_LorriVik_g321 = hasReturnType;
        _g2447 = matchFlag1;
        _g2448 = matchFlag2;
        _g2449 = parameters;
        _g327 = hasParamArray && parameters != null && parameters.Count > 0 ? parameters.Count - 1 : -1;
    }

    public new Copyright_LorriVik_g2446 _g197
    {
        get { return (Copyright_LorriVik_g2446)base._g197; }
    }

    public abstract bool _g2450 { get; }

    public abstract bool _g2350(string code, bool includeModifiers, out string modifier, out string dataType, out string name, bool ignoreCase = false);

    public abstract bool Copyright_LorriVik_g2441(string code, out string modifier, out string dataType, out string name, bool ignoreCase = false);

    public sealed override bool TryResolveMember(string text, bool isStatic, out string name, out string qualifiers, out string arguments, bool strict = false) => _g2350(text, isStatic, out name, out qualifiers, out arguments, strict);

    public sealed override bool TryResolveType(string text, out string name, out string qualifiers, out string arguments, bool strict = false) => Copyright_LorriVik_g2441(text, out name, out qualifiers, out arguments, strict);
}
