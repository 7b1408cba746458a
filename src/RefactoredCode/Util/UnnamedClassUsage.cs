global using TypeParameter = System.String;

using System.Collections.Generic;

// A known type or static-imported member that a file uses (TypeDependencies.CheckForUnnamedClassUsage). VB reaches the members of a
// static-import container through "Imports Container", so such a use needs that import, and the container's methods, which Java
// calls by their name alone, lose the "Container." qualification.
internal class UnnamedClassUsage
{
	private readonly string _name;
	private readonly string _container;
	private readonly List<string> _methodOverloads;
	private readonly bool _isImported;

	public UnnamedClassUsage(string name, string typeArguments, List<TypeParameter> typeParameters, List<string> methodOverloads, string container, bool isImported)
	{
		_name = name;
		_container = container;
		_methodOverloads = methodOverloads;
		_isImported = isImported;
	}

	public bool ContainsUnnamedMethods
	{
		get { return _container.Length > 0 && _methodOverloads != null && _methodOverloads.Count > 0; }
	}

	public bool RequiresImports
	{
		get { return _container.Length > 0 && !_isImported; }
	}

	public void RemoveUnnamedMethods(ref string line, bool isDeclaration)
	{
		if (ContainsUnnamedMethods && !isDeclaration)
		{
			line = LineText.ReplaceWord(line, _container + "." + _name + "(", _name + "(", true, true);
		}
	}

	// line: the file's Imports lines
	public void IncludeImports(ref string line)
	{
		if (!RequiresImports)
		{
			return;
		}
		string import = "Imports " + _container;
		foreach (string importLine in LineText.SplitLines(line))
		{
			if (importLine.Trim() == import)
			{
				return;
			}
		}
		line = line.Length == 0 ? import : import + "\r\n" + line;
	}
}
