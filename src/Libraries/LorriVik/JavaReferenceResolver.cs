using System.Collections.Generic;

// The converted program's own types, as JavaConvertServices renames them to their idiomatic casing.
internal static class JavaReferenceResolver
{
    internal static class JavaProject
    {
        public static IEnumerable<JavaType> Types
        {
            get
            {
                foreach (TypeSymbol type in SymbolTable.Current.UserTypes)
                    yield return new JavaType(type.Name, type.Name, "", "", new JavaTypeArguments()) { QualifiedName = type.FullName };
            }
        }
    }
}

internal sealed partial class SymbolTable
{
    public IEnumerable<TypeSymbol> UserTypes
    {
        get
        {
            foreach (List<TypeSymbol> sameName in userTypes.Values)
                foreach (TypeSymbol type in sameName)
                    yield return type;
        }
    }
}

internal partial class Variable
{
    // the full name of a type of the converted program (JavaReferenceResolver)
    public string QualifiedName { get; set; } = "";
}

internal static class JavaTypeServices
{
    // Whether name is the type's full name or a qualified tail of it ("Outer.Inner" of "pkg.Outer.Inner").
    public static bool IsFullyQualifiedName(string name, string qualifiedName) => qualifiedName == name || qualifiedName.EndsWith("." + name);
}

internal static class CheckForErrors
{
    // the types renamed to their idiomatic names, in testing mode
    public static readonly List<string> ConvertedTypes = new List<string>();

    public static void RememberConvertedType(string name) => ConvertedTypes.Add(name);
}

internal static class JavaConvertServicesText
{
    public static bool AppearsToBeSetPrefixOrGetPrefix(this string name) => Java_to_CSharp.JavaLanguage.GetPropertyModifier(name) is PropertyModifier.Get or PropertyModifier.Set;
}
