using System.Collections.Generic;

/// <summary>
/// The single members a file imports with "import static a.b.C.member;": uses of the bare member name are qualified by the type.
/// </summary>
internal class StaticImports
{
	private readonly Dictionary<string, string> memberTypes = new();

	public IReadOnlyDictionary<string, string> MemberTypes => memberTypes;

	/// <summary>Records a single-member static import; false for other imports (wildcards are Imports of the type).</summary>
	public bool TryHandle(string line)
	{
		var text = line.Trim().TrimEnd(';').Trim();
		var staticIndex = LineText.IndexOfWord(text, JavaKeywords.Static, 0, true);
		if (staticIndex == -1 || text.EndsWith(".*"))
			return false;
		var qualifiedName = text.Substring(staticIndex + JavaKeywords.Static.Length).Trim();
		var lastDot = qualifiedName.LastIndexOf('.');
		if (lastDot < 1)
			return false;
		var typeName = qualifiedName.Substring(0, lastDot);
		var memberName = qualifiedName.Substring(lastDot + 1);
		if (memberName.Length == 0 || !char.IsUpper(typeName[typeName.LastIndexOf('.') + 1]))
			return false;
		memberTypes[memberName] = typeName;
		return true;
	}
}
