/*
 * Represents one member, with an owner name, parameters, an optional callback Variable and an
 * optional replacement name, and rewrites references to it inside code text. The public entry
 * points find each reference with ReferenceFinder._g2133, and UpdateAllCalls loops to cover every
 * one. Each hit goes through UpdateCall, which in order rewrites callback arguments, converts
 * argument text per parameter, resolves the qualifier, may insert an import prefix, applies the
 * replacement name or a "Me"/module qualifier, and then applies library conversions. _g3749 and
 * _g3750 rebuild the parameter list and the callback variable from parallel name and declaration
 * lists.
 */
using System.Collections.Generic;
class _g3725 : Copyright_LorriVik_g2446
{
    /// <summary>
    /// The three readonly flags are fixed in the constructor, from firstOption, secondOption and
    /// isAbstract.
    /// </summary>
    public readonly bool Copyright_LorriVik_g3726;
    public readonly bool _g3727;
    public readonly bool _g3728;
    /// <summary>
    /// Built in the constructor only when an inherited flag is set, and replaced by _g3750;
    /// otherwise null, which _g2450 reports.
    /// </summary>
    public Variable _g3729
        {
            get;
            private set
            ;
        }
    /// <summary>
    /// Set together with the replacement name through the public setter used by the constructor.
    /// </summary>
    public NameConflictKind _g3730
        {
            get;
            private set
            ;
        }
    public string Copyright_LorriVik_g3731
        {
            get;
            private set
            ;
        }
    /// <summary>
    /// Owner name; _g3733 records whether it was non-empty at construction, and _g3737 clears both.
    /// </summary>
    public string _g3732
        {
            get;
            private set
            ;
        }
    public bool _g3733
        {
            get;
            private set
            ;
        }
    /// <summary>
    /// Set only by _g3738; nothing in this class resets it.
    /// </summary>
    public bool _g3734
        {
            get;
            private set
            ;
        }
    public string _g3735
        {
            get;
            private set
            ;
        }
    /// <summary>
    /// Forwards the member data to the base, passing false for two base flags, then fills the
    /// fields of this type.
    /// </summary>
    public _g3725(string name, string ownerName, string parameterList, string returnType, bool isShared, bool isAbstract, string callbackSuffix, string callbackType, string callbackName, bool isOverride, bool isOverloaded, bool isConstructor, int startIndex, int endIndex, List<ArgumentInfo> parameters, bool hasParamArray, string callbackModifier, NameConflictKind replacement, string replacementName, bool firstOption, bool secondOption):
    base(name, isConstructor, isShared, false, parameterList, returnType, isOverride, isOverloaded, false, startIndex, endIndex, parameters, hasParamArray)
    {
        _g3735 = App._g2.Trim();
        _g3728 = isAbstract;
        _g3732 = ownerName;
        _g3733 = _g3732.Length > 0;
        Copyright_LorriVik_g3736(replacement, replacementName);
        Copyright_LorriVik_g3726 = firstOption;
        _g3727 = secondOption;
        // The callback Variable is built from the callback modifier, suffix, type and name;
        // without the inherited flag it stays null.
        if (Copyright_LorriVik_g321)
        {
            _g3729 = new Variable(callbackModifier, callbackSuffix, callbackType, callbackName, new ConversionObject(callbackSuffix, callbackType));
        }
    }
    /// <summary>
    /// Gives the base _g197 this type through an explicit cast, which throws InvalidCastException
    /// if the base returns another type.
    /// </summary>
    public _g3725 _g197
        {
            get
            {
                return (_g3725)base._g197;
            }
        }
    public override bool _g2450
        {
            get
            {
                return _g3729 != null;
            }
        }
    /// <summary>
    /// Both overrides forward to the callback variable, so they require _g2450 to be true.
    /// </summary>
    public override bool _g2350(string code, bool includeModifiers, out string modifier, out string dataType, out string name, bool ignoreCase = false)
    {
        return _g3729._g2350(code, includeModifiers, out modifier, out dataType, out name, ignoreCase);
    }
    public override bool Copyright_LorriVik_g2441(string code, out string modifier, out string dataType, out string name, bool ignoreCase = false)
    {
        return _g3729.Copyright_LorriVik_g2441(code, out modifier, out dataType, out name, ignoreCase);
    }
    public void Copyright_LorriVik_g3736(NameConflictKind replacement, string replacementName)
    {
        _g3730 = replacement;
        Copyright_LorriVik_g3731 = replacementName;
    }
    public void _g3737()
    {
        _g3733 = false;
        _g3732 = "";
    }
    public void _g3738()
    {
        _g3734 = true;
    }
    /// <summary>
    /// _g3739 and _g3740 refresh inherited fields from the shared TypeContext._g3689 instance.
    /// </summary>
    public void _g3739()
    {
        Copyright_LorriVik_g836 = TypeContext._g3689._g2398();
    }
    public void _g3740()
    {
        _g1910 = TypeContext._g3689._g2407;
    }
    /// <summary>
    /// Rewrites one global-scope reference at index, only when _g322 is false and an inherited
    /// string is non-empty. True means ReferenceFinder found the reference and UpdateCall rewrote
    /// it, possibly moving index past inserted text.
    /// </summary>
    public bool Copyright_LorriVik_g3741(ref string code, string context, ref int index, bool strict, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        string args;
        string body;
        int i;
        int count;
        if (!_g322 &&
            Copyright_LorriVik_g836.Length > 0 &&
            ReferenceFinder._g2133(code, Copyright_LorriVik_g506, index, SearchScope.Global, _g324, _g1910, _g2440, _g2439, out args, out body, context, out i, out count, _g1915, strict, CodeOrigin.UserCode, _g2449, _g2447, _g2448) &&
            UpdateCall(ref code, Copyright_LorriVik_g506, args, body, context, SearchScope.Global, state, false, 0, ref i, ref index, ref count))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// A quick scan from position 0 avoids the full loop when the name does not occur at all.
    /// </summary>
    public void _g3742(ref string code, string context, bool strict, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        if (_g2525.Copyright_LorriVik_g2571(code, Copyright_LorriVik_g506, 0, false, true) > -1)
        {
            UpdateAllCalls(ref code, Copyright_LorriVik_g506, SearchScope.ClassLevel, context, strict, state, false, 0);
        }
    }
    /// <summary>
    /// Skipped when _g322 is set or the symbol table's _g2658 matches the name. Module members get
    /// one class-level pass. Other members get a global pass when _g2437 is set, then a class-level
    /// pass with qualifyWithImport true, gated by a different search helper.
    /// </summary>
    public void _g3743(ref string code, string globalContext, string classContext, int indent, bool strict, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        if (_g322)
        {
            return;
        }
        if (SymbolTable._g3689._g2658(Copyright_LorriVik_g506))
        {
            return;
        }
        if (_g324) // Is the class a module?
        {
            if (_g2525.Copyright_LorriVik_g2571(code, Copyright_LorriVik_g506, 0, false, true) > -1)
            {
                UpdateAllCalls(ref code, Copyright_LorriVik_g506, SearchScope.ClassLevel, classContext, strict, state, false, indent);
            }
        }
        else
        {
            if (_g2437 && _g2525.Copyright_LorriVik_g2571(code, Copyright_LorriVik_g506, 0, false, true) > -1)
            {
                UpdateAllCalls(ref code, Copyright_LorriVik_g506, SearchScope.Global, globalContext, strict, state, false, 0);
            }
            if (_g2525._g2572(code, Copyright_LorriVik_g506, 0, true) > -1)
            {
                UpdateAllCalls(ref code, Copyright_LorriVik_g506, SearchScope.ClassLevel, classContext, strict, state, true, indent);
            }
        }
    }
    /// <summary>
    /// Handles a "Me.New" constructor chain call at index, searched at class level.
    /// </summary>
    public bool _g3744(ref string code, int index, string context, bool strict, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        string args;
        string body;
        int i;
        int count;
        if (ReferenceFinder._g2133(code, "Me.New", index, SearchScope.ClassLevel, _g324, _g1910, _g2440, _g2439, out args, out body, context, out i, out count, _g1915, strict, CodeOrigin.UserCode, _g2449, _g2447, _g2448) &&
            UpdateCall(ref code, "Me.New", args, body, context, SearchScope.ClassLevel, state, false, 0, ref i, ref index, ref count))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// "MyBase.New" is handled only when _g1910 equals baseClassName.
    /// </summary>
    public bool _g3745(ref string code, ref int index, string baseClassName, string context, bool strict, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        string args;
        string body;
        int i;
        int count;
        if (_g1910 == baseClassName &&
            ReferenceFinder._g2133(code, "MyBase.New", index, SearchScope.ClassLevel, _g324, _g1910, _g2440, _g2439, out args, out body, context, out i, out count, _g1915, strict, CodeOrigin.UserCode, _g2449, _g2447, _g2448) &&
            UpdateCall(ref code, "MyBase.New", args, body, context, SearchScope.ClassLevel, state, false, 0, ref i, ref index, ref count))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Gated the opposite way to the single-reference method above: it needs _g322 true. The name
    /// is first located from startIndex, and that position (or -1) becomes the search start.
    /// </summary>
    public bool Copyright_LorriVik_g3746(ref string code, string memberName, int startIndex, string context, bool strict, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        if (_g322 && Copyright_LorriVik_g836.Length > 0)
        {
            int i1 = _g2525.Copyright_LorriVik_g2571(code, memberName, startIndex, false, true);
            string args1;
            string body1;
            int i;
            int count;
            if (ReferenceFinder._g2133(code, memberName, i1, SearchScope.ClassLevel, _g324, _g1910, _g2440, _g2439, out args1, out body1, context, out i, out count, _g1915, strict, CodeOrigin.UserCode, _g2449, _g2447, _g2448) &&
                UpdateCall(ref code, memberName, args1, body1, context, SearchScope.ClassLevel, state, false, 0, ref i, ref i1, ref count))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Each search resumes one past start. UpdateCall moves start past text it inserts, so inserted
    /// qualifiers are not rescanned. Setting App._g69 stops the loop at the next hit.
    /// </summary>
    private void UpdateAllCalls(ref string code, string memberName, SearchScope scope, string context, bool strict, JavaToVBConverter.ConversionPasses.ConversionState state, bool qualifyWithImport, int indent)
    {
        int start = -1;
        while ((start = _g2525.Copyright_LorriVik_g2571(code, memberName, start + 1, false, true)) > -1)
        {
            if (App._g69)
            {
                return;
            }
            string args;
            string body;
            int i;
            int count;
            if (ReferenceFinder._g2133(code, memberName, start, scope, _g324, _g1910, _g2440, _g2439, out args, out body, context, out i, out count, _g1915, strict, CodeOrigin.UserCode, _g2449, _g2447, _g2448))
            {
                UpdateCall(ref code, memberName, args, body, context, scope, state, qualifyWithImport, indent, ref i, ref start, ref count);
                // After an update, a class-level reference with no qualifier whose name still sits
                // at start is handed to the symbol table's _g3839.
                if (args.Length == 0 && scope == SearchScope.ClassLevel && start < code.Length && _g2525._g2549(code, start, memberName, false, true, true))
                {
                    SymbolTable._g3689._g3839(ref code, start, context, strict, state);
                }
            }
        }
    }
    /// <summary>
    /// Returns false only when step two cannot find the call's parenthesis; otherwise true. Callers
    /// pass ReferenceFinder's first out value as qualifier and its second as argumentText.
    /// </summary>
    private bool UpdateCall(ref string code, string memberName, string qualifier, string argumentText, string context, SearchScope scope, JavaToVBConverter.ConversionPasses.ConversionState state, bool qualifyWithImport, int indent, ref int argumentIndex, ref int index, ref int length)
    {
        if (_g3729 != null)
        {
            // With no argument text and _g1914 above zero, the arguments are taken from the code
            // at index for length.
            if (Copyright_LorriVik_g321 && argumentText.Length == 0 && _g1914 > 0)
            {
                argumentText = _g1628.Copyright_LorriVik_g1631(code, index, length, _g2449);
            }
            // Rewriting the callback may shift argumentIndex; index moves by the same amount. For
            // example, argumentIndex going from 40 to 52 moves index from 30 to 42.
            int i = argumentIndex;
            _g3729._g3819(ref code, qualifier, ref argumentIndex, ref length, argumentText);
            index = index + (argumentIndex - i);
        }
        // Arguments are converted only when a parameter list exists and the member name still sits
        // at index.
        if (_g2449 != null &&
            index < code.Length &&
            _g2525._g2549(code, index, memberName, false, true, true))
        {
            int parenIndex = _g2695._g2734(code, index, memberName, out argumentText);
            if (parenIndex == -1)
            {
                return false;
            }
            string argument = _g153._g159(code, parenIndex);
            if (argument.Length > 0)
            {
                // The argument text is split on commas, each piece is converted, and the pieces
                // are rejoined with ", ".
                string[] args = _g2525._g2570(argument, ',', false);
                string changedArguments = "";
                bool updated = false;
                for (int i = 0; i < args.Length; i++)
                {
                    if (i > 0)
                    {
                        changedArguments = changedArguments + ", ";
                    }
                    string arg = args[i].Trim();
                    // When _g1915._g328 is set, every argument from position _g327 onward uses
                    // parameter _g327's name and type. With _g327 = 2 and five arguments,
                    // arguments 2, 3 and 4 all use parameter 2. The exception is a last argument
                    // exactly at _g327 that parses with a non-empty out variable, which is left as
                    // written.
                    if (_g1915._g328)
                    {
                        bool isOut = false;
                        string methodName;
                        string objectName;
                        string outVariable;
                        if (i == _g327 && i == args.Length - 1 &&
                            Copyright_LorriVik_g2951._g2638(arg, out methodName, out objectName, out outVariable, false, false) &&
                            outVariable.Length > 0)
                        {
                            isOut = true;
                        }
                        if (i >= _g327)
                        {
                            if (!isOut)
                            {
                                ArgumentConverter arg1 = new ArgumentConverter(_g2449[_g327]._g139, _g2449[_g327].Copyright_LorriVik_g141, "");
                                if (arg1._g3823(ref arg))
                                {
                                    updated = true;
                                }
                            }
                            changedArguments = changedArguments + arg;
                            continue;
                        }
                    }
                    // Other positions ask parameter i for a converter built from qualifier and
                    // argument text; null leaves the argument as written.
                    ArgumentConverter argumentInfo = _g2449[i]._g3650(qualifier, argumentText);
                    if (argumentInfo != null && argumentInfo._g3823(ref arg))
                    {
                        updated = true;
                    }
                    changedArguments = changedArguments + arg;
                }
                // Text between the parentheses is replaced only when some argument changed, so
                // unchanged calls keep their original spacing.
                if (updated)
                {
                    int closeIndex = _g153.Copyright_LorriVik_g161(code, parenIndex);
                    if (closeIndex > -1)
                    {
                        code = _g2525.Copyright_LorriVik_g2566(code, parenIndex + 1, closeIndex - parenIndex - 1, changedArguments);
                    }
                }
            }
        }
        // When _g322 is false and the scope is class level, or an inherited string equals a
        // TypeContext value, QualifierResolver may edit the code; if it succeeds, its object name
        // becomes the qualifier.
        if (!_g322)
        {
            if (scope == SearchScope.ClassLevel ||
                Copyright_LorriVik_g836 == TypeContext._g3689.Copyright_LorriVik_g3706)
            {
                string objectName;
                if (index < code.Length &&
                    _g2525._g2549(code, index, memberName, false, true, true) &&
                    QualifierResolver._g3458(ref code, Copyright_LorriVik_g506, qualifier, ref index, _g324, state.Copyright_LorriVik_g3661, context, out objectName))
                {
                    qualifier = objectName;
                }
            }
        }
        // The prefix is built with indent and inserted before the name. index and length grow by
        // its length so they still cover the name, and the qualifier becomes the prefix without
        // its dot. A qualifier already equal to that prefix skips this step.
        if (qualifyWithImport && qualifier != _g1687.Copyright_LorriVik_g1696 && index < code.Length && _g2525._g2549(code, index, memberName, false, true, true))
        {
            string import = _g2525._g2595(indent, _g1687.Copyright_LorriVik_g1696 + ".");
            code = code.Insert(index, import);
            index = index + import.Length;
            length = length + import.Length;
            qualifier = import.TrimEnd('.');
        }
        // With a replacement name, the name is swapped for it; an unqualified call whose
        // replacement the symbol table reports gets a qualifier. Without a replacement name,
        // unqualified calls get a qualifier when symbol table checks on the name or owner name
        // match. Modules use an inherited string as the qualifier, classes use "Me".
        if (!_g322 && index < code.Length && _g2525._g2549(code, index, memberName, false, true, true))
        {
            string item = "";
            if (Copyright_LorriVik_g3731.Length > 0)
            {
                if (qualifier.Length == 0)
                {
                    if (SymbolTable._g3689._g2643(Copyright_LorriVik_g3731) ||
                        SymbolTable._g3689._g2645(Copyright_LorriVik_g506, Copyright_LorriVik_g3731))
                    {
                        if (_g324)
                        {
                            item = Copyright_LorriVik_g836;
                        }
                        else
                        {
                            item = "Me";
                        }
                    }
                }
                code = _g2525.Copyright_LorriVik_g2566(code, index, memberName.Length, Copyright_LorriVik_g3731);
            }
            else if (qualifier.Length == 0)
            {
                if (SymbolTable._g3689._g2642(Copyright_LorriVik_g506) ||
                    SymbolTable._g3689._g2644(Copyright_LorriVik_g506) ||
                    (_g3733 &&
                        (SymbolTable._g3689._g2642(_g3732) ||
                        SymbolTable._g3689._g3847(_g3732) ||
                        SymbolTable._g3689._g2644(_g3732) ||
                        SymbolTable._g3689._g3848(_g3732))))
                {
                    if (_g324)
                    {
                        item = Copyright_LorriVik_g836;
                    }
                    else
                    {
                        item = "Me";
                    }
                }
            }
            // For example, inserting "Me." moves index forward by 3, so it still points at the
            // name.
            if (item.Length > 0)
            {
                code = code.Insert(index, item + ".");
                index = index + (item + ".").Length;
            }
        }
        // Only members with an owner name get one of three library conversions, chosen by the name
        // matching a _g415 constant, "is", or another _g415 constant.
        if (_g3733)
        {
            if (_g2493._g2497(memberName, _g415._g437))
            {
                JavaLibraryConversion._g1899(ref code, index);
            }
            else if (_g2493._g2497(memberName, "is"))
            {
                JavaLibraryConversion._g1900(ref code, index);
            }
            else if (_g2493._g2497(memberName, _g415._g458))
            {
                JavaLibraryConversion.Copyright_LorriVik_g1901(ref code, index, qualifier);
            }
        }
        return true;
    }
    /// <summary>
    /// Copies each parameter through _g197. A parameter whose _g139 appears in names takes
    /// modifier, type and name from the declaration at the same position, and the first match wins.
    /// Nothing happens when there are no parameters, either list is null, or the counts differ.
    /// </summary>
    public void _g3749(List<string> names, List<string> declarations)
    {
        if (_g2449 == null || _g2449.Count == 0)
        {
            return;
        }
        if (names != null && declarations != null && names.Count == declarations.Count)
        {
            List<ArgumentInfo> arguments = new List<ArgumentInfo>();
            for (int p = 0; p < _g2449.Count; p++)
            {
                ArgumentInfo arg = _g2449[p]._g197;
                arguments.Add(arg);
                for (int pa = 0; pa < names.Count; pa++)
                {
                    if (_g2449[p]._g139 == names[pa])
                    {
                        string modifier;
                        string datatype;
                        string name;
                        _g2695.Copyright_LorriVik_g2736(declarations[pa], out modifier, out datatype, out name);
                        string vbMod;
                        // An empty data type yields an empty converted type instead of calling
                        // _g1628._g1642.
                        if (datatype.Length > 0)
                        {
                            vbMod = _g1628._g1642(datatype);
                        }
                        else
                        {
                            vbMod = "";
                        }
                        string attribs = name;
                        arg._g3649(_g3857._g3863(modifier), vbMod, attribs);
                        break;
                    }
                }
            }
            _g2449 = arguments;
        }
    }
    /// <summary>
    /// Replaces the callback variable when its _g139 equals an entry in names, using only the first
    /// match. Requires _g3729 to be non-null, and QualifierHelper may adjust the parsed type and
    /// name first.
    /// </summary>
    public void _g3750(List<string> names, List<string> declarations)
    {
        if (names != null && declarations != null && names.Count == declarations.Count)
        {
            for (int p = 0; p < names.Count; p++)
            {
                if (_g3729._g139 == names[p])
                {
                    string modifier;
                    string datatype;
                    string name;
                    _g2695.Copyright_LorriVik_g2736(declarations[p], out modifier, out datatype, out name);
                    string vbMod = _g3857._g3863(modifier);
                    QualifierHelper._g3377(ref datatype, ref name);
                    _g3729 = new Variable(modifier, vbMod, datatype, name, new ConversionObject());
                    return;
                }
            }
        }
    }
}
