
using System.Collections.Generic;
using System.Text.RegularExpressions;

// The call matcher (CallMatcher.TryMatch, ReferenceFinder.TryResolveReference in the readable copies).
internal static class ReferenceFinder
{
    // Does the name at index in code refer to this member? It must be a whole word, qualified as the scope allows
    // (local: unqualified; class level: unqualified, Me/MyBase/MyClass or the class; global: qualified, a shared member by its class),
    // and, when strict, called with an argument count the options allow. qualifier and argumentText return the text
    // before the name's dot and inside its parentheses; start and end span the whole reference (end exclusive).
    // The meaning of arguments, argumentTypes, context, origin, parameters, flag1 and flag2 is not known; they are not read.
    public static bool _g2133(string code, string name, int index, SearchScope scope, bool isShared, string className, int arguments, string argumentTypes, out string qualifier, out string argumentText, string context, out int start, out int end, _g320 options, bool strict, CodeOrigin origin, List<ArgumentInfo> parameters, bool flag1, bool flag2)
    {
        qualifier = "";
        argumentText = "";
        start = index;
        end = index;
        if (index < 0 || index + name.Length > code.Length || string.CompareOrdinal(code, index, name, 0, name.Length) != 0)
        {
            return false;
        }
        int nameEnd = index + name.Length;
        if (nameEnd < code.Length && IsIdentifierChar(code[nameEnd]) || index > 0 && IsIdentifierChar(code[index - 1]))
        {
            return false;
        }
        if (index > 0 && code[index - 1] == '.')
        {
            // names and dots, and the brackets of a call, an indexer or a cast ("DirectCast(o, Animal).", "list(0).")
            qualifier = ExpressionParser.GetOperandBefore(code, index - 1, OperandOptions.UnaryOps);
            start = index - 1 - qualifier.Length;
        }
        string simpleClassName = className == null ? "" : className.Substring(className.LastIndexOf('.') + 1);
        bool byClass = qualifier.Length > 0 && (qualifier == className || qualifier == simpleClassName);
        bool byOwnInstance = qualifier == "Me" || qualifier == "MyBase" || qualifier == "MyClass";
        if (name.IndexOf('.') > -1 && qualifier.Length > 0)
        {
            return false;
        }
        if (scope == SearchScope.Global)
        {
            if (qualifier.Length == 0 || byOwnInstance || isShared && !byClass)
            {
                return false;
            }
            // a member of one of the source's classes: an instance of a known type is the class's only if the type is the class or derives from it
            if (!byClass && SymbolTable.Current.FindType(simpleClassName) is TypeSymbol memberClass && TypeInference.TryGetExpressionType(qualifier, out string qualifierType, out _, out string arraySuffix) &&
                (arraySuffix.Length > 0 || !SymbolTable.Current.InheritsFrom(LineParsing.StripGenerics(qualifierType), -1, simpleClassName, memberClass.Arity)))
            {
                return false;
            }
        }
        else if (qualifier.Length > 0 && (scope == SearchScope.Local || !byOwnInstance && !(isShared && byClass)))
        {
            return false;
        }
        int count = 0;
        end = nameEnd;
        int open = nameEnd;
        while (open < code.Length && code[open] == ' ')
        {
            open++;
        }
        if (open < code.Length && code[open] == '(')
        {
            int close = Parentheses.FindClosing(code, open);
            if (close < 0)
            {
                return false;
            }
            argumentText = code.Substring(open + 1, close - open - 1);
            count = argumentText.Trim().Length == 0 ? 0 : LineText.SplitTopLevel(argumentText, ',', true).Length;
            end = close + 1;
        }
        if (strict && options != null)
        {
            if (count < options.MinArguments || !options._g328 && count > options.MaxArguments)
            {
                return false;
            }
        }
        return true;
    }

    private static bool IsIdentifierChar(char c) => char.IsLetterOrDigit(c) || c == '_';

    // ImportedMember's form (ImportedMember.cs, a field or local): the qualifier comes back as explicitInterface.
    // An unqualified name that a local in scope declares is the local, not a field of the class.
    public static bool IsReference(string code, string name, int index, SearchScope scope, bool isShared, string className, int arguments, string argumentTypes, out string explicitInterface, string context, out int start, out int end, bool strict, CodeOrigin origin, bool flag)
    {
        return _g2133(code, name, index, scope, isShared, className, arguments, argumentTypes, out explicitInterface, out _, context, out start, out end, null, strict, origin, null, flag, false)
            && !(scope == SearchScope.ClassLevel && explicitInterface.Length == 0 && SymbolTable._g3689.IsLocal(name))
            && !IsTypePosition(code, index);
    }

    // A type stands after As and Of, after a comma of an (Of ...) list and as a cast's type ("Friend E As E", "Map(Of K, E)",
    // "CType(x, E)"): a field named like a type parameter is not referred to there.
    private static bool IsTypePosition(string code, int index)
    {
        string before = code.Substring(0, index).TrimEnd();
        if (before.EndsWith(" As") || before.EndsWith("(Of"))
            return true;
        int open = before.EndsWith(",") ? Brackets.FindEnclosingOpening(code, index, BracketType.Round) : -1;
        return open > -1 && (code.Substring(open + 1).StartsWith("Of ") || Regex.IsMatch(code.Substring(0, open), @"\b(CType|DirectCast|TryCast)\s*$"));
    }
}
