using System.Collections.Generic;

/// <summary>Where the code being converted stands, for TypeInference's type matching: its namespace, imports and enclosing types.</summary>
internal class SourceContext
{
    public static SourceContext Current { get; } = new SourceContext();

    public string CurrentNamespace => TypeContext.Current.Namespace;

    public List<string> Imports => ImportResolver.Imports;

    // the namespace code without a package statement goes to
    public string RootNamespace => Options.General.DefaultNamespace;

    /// <summary>The current namespace below the root namespace ("" when it is not below it).</summary>
    public string RelativeNamespace
    {
        get
        {
            string root = RootNamespace;
            return root.Length > 0 && CurrentNamespace.StartsWith(root + ".") ? CurrentNamespace.Substring(root.Length + 1) : "";
        }
    }

    /// <summary>Whether candidate is typeName nested in the current type or in a type enclosing it.</summary>
    public bool IsNestedTypeOf(string typeName, string candidate)
    {
        if (typeName.Length == 0)
            return false;
        string scope = TypeContext.Current.FullName;
        while (scope.Length > 0)
        {
            if (candidate == scope + "." + typeName)
                return true;
            int lastDot = scope.LastIndexOf('.');
            scope = lastDot > -1 ? scope.Substring(0, lastDot) : "";
        }
        return false;
    }
}

// TypeInference's names for the imports and for type-name forms.
internal static partial class TypeNames
{
    public static List<string> ImportedNamespaces => ImportResolver.Imports;

    /// <summary>A type name without spaces and, unless kept, without its type arguments.</summary>
    public static void Normalize(ref string typeName, bool keepTypeArguments)
    {
        typeName = typeName.Replace(" ", "");
        if (!keepTypeArguments)
            typeName = LineParsing.StripGenerics(typeName);
    }
}

namespace JavaToVBConverter
{
    // A .NET type name as System qualifies it (VB's keyword types under their System names).
    internal static class SystemTypeNames
    {
        private static readonly Dictionary<string, string> KeywordTypes = new Dictionary<string, string>
        {
            { "Boolean", "Boolean" }, { "Byte", "Byte" }, { "SByte", "SByte" }, { "Char", "Char" }, { "Short", "Int16" }, { "UShort", "UInt16" },
            { "Integer", "Int32" }, { "UInteger", "UInt32" }, { "Long", "Int64" }, { "ULong", "UInt64" }, { "Single", "Single" }, { "Double", "Double" },
            { "Decimal", "Decimal" }, { "Date", "DateTime" }, { "String", "String" }, { "Object", "Object" }
        };

        public static string Qualify(string typeName) => "System." + (KeywordTypes.TryGetValue(typeName, out string systemName) ? systemName : typeName);
    }
}
