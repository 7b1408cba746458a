using System.Collections.Generic;

/// <summary>
/// The packages and types a file imports; names qualified by them are shortened.
/// </summary>
internal static class ImportResolver
{
	private static readonly List<string> ImportedNames = new();

	public static void Reset() => ImportedNames.Clear();

	/// <summary>The imported packages and types, as written after "import".</summary>
	public static List<string> Imports => ImportedNames;

	// a package counts as imported also where one of its types is ("import java.util.function.Function;")
	public static bool IsImported(string name) => ImportedNames.Contains(name) || ImportedNames.Exists(imported => imported.StartsWith(name + ".") && imported.IndexOf('.', name.Length + 1) == -1);

	public static void AddImport(string name) => AddImport(name, out _);

	public static void AddImport(string name, out bool alreadyImported)
	{
		alreadyImported = ImportedNames.Contains(name);
		if (!alreadyImported)
			ImportedNames.Add(name);
	}

	/// <summary>"import static a.b.C.*": the type whose shared members are imported ("a.b.C"), if the name is a type.</summary>
	public static bool TryResolveStaticImport(string qualifiedName, out string typeName)
	{
		typeName = qualifiedName.Trim().TrimEnd(';').Trim();
		var simpleName = typeName.Substring(typeName.LastIndexOf('.') + 1);
		if (simpleName.Length > 0 && (char.IsUpper(simpleName[0]) || SymbolTable.Current.IsKnownType(typeName)))
			return true;
		typeName = "";
		return false;
	}

	/// <summary>Shortens names qualified by an imported package ("java.util.Foo" -> "Foo" after "import java.util.*").</summary>
	public static void ResolveTypeNames(ref string line, bool isDeclaration)
	{
		foreach (var name in ImportedNames)
			line = RemoveQualifier(line, name + ".");
	}

	/// <summary>Shortens names qualified by the namespace the code is in.</summary>
	public static void ResolveQualifiedNames(ref string line)
	{
		var namespaceName = TypeContext.Current.Namespace;
		if (namespaceName.Length > 0)
			line = RemoveQualifier(line, namespaceName + ".");
	}

	// removes the qualifier where it starts a name (not after another '.' or identifier) and a type name follows
	private static string RemoveQualifier(string line, string qualifier)
	{
		var index = -1;
		while ((index = LineText.IndexOfOutsideStrings(line, qualifier, index + 1, false, true)) > -1)
		{
			var startsName = index == 0 || !(char.IsLetterOrDigit(line[index - 1]) || line[index - 1] == '_' || line[index - 1] == '.');
			var after = index + qualifier.Length;
			var nameEnd = after;
			while (nameEnd < line.Length && LineText.IsIdentifierChar(line[nameEnd]))
				nameEnd++;
			// not a namespace inside the qualifier's ("System." of "System.Collections.Generic.List")
			if (startsName && after < line.Length && char.IsUpper(line[after]) && !JavaParser.IsDotNetNamespace(line.Substring(index, nameEnd - index)))
				line = line.Remove(index, qualifier.Length);
		}
		return line;
	}
}
