using System.Collections.Generic;

// AnonymousInnerClasses' names for the base-type registration and the member modifiers.
internal static partial class DeclarationAnalyzer
{
	public static void RegisterBaseTypeMembers(TypeInfo baseType, string prefix) => TypeRegistry.Instance.RegisterBaseType(baseType);
}

internal static partial class OuterClassAccess
{
	/// <summary>The leading final, abstract and native modifiers of a member come off (unless kept); removedModifiers lists them.</summary>
	public static void StripIllegalAddendums(ref string statement, bool keepFinal, bool keepAbstract, out string removedModifiers, out bool isFinal, out bool isAbstract, out bool isNative)
	{
		isFinal = false;
		isAbstract = false;
		isNative = false;
		List<string> removed = new List<string>();
		string indentation = LineText.GetIndentation(statement);
		string text = statement.TrimStart();
		int kept = 0;
		while (true)
		{
			string word = Identifiers.ReadIdentifier(text, kept);
			if (word.Length == 0 || kept + word.Length >= text.Length || text[kept + word.Length] != ' ')
				break;
			bool remove = false;
			if (word == "final")
			{
				isFinal = true;
				remove = !keepFinal;
			}
			else if (word == "abstract")
			{
				isAbstract = true;
				remove = !keepAbstract;
			}
			else if (word == "native")
			{
				isNative = true;
				remove = true;
			}
			else if (!JavaModifiers.Contains(word))
				break;
			if (remove)
			{
				removed.Add(word);
				text = text.Substring(0, kept) + text.Substring(kept + word.Length + 1).TrimStart();
			}
			else
				kept += word.Length + 1;
		}
		removedModifiers = string.Join(" ", removed);
		statement = indentation + text;
	}

	private static readonly HashSet<string> JavaModifiers = new HashSet<string> { "public", "protected", "private", "static", "synchronized", "transient", "volatile", "strictfp", "default" };
}
