namespace JavaToVBConverter
{
	// Java modifiers in a declaration header become the target's.
	internal static class ModifierConverter
	{
		// public, private and protected (Java's protected also opens the package: "Protected Friend");
		// a declaration with none is package-private (Friend). Members (not types) also get static as Shared.
		public static void ConvertModifiers(ref string header, bool isTypeDeclaration)
		{
			string trimmed = header.TrimStart();
			string indent = header.Substring(0, header.Length - trimmed.Length);
			bool hasAccess = false;
			if (JavaSource.IndexOfWordInCodeLine(trimmed, "protected", 0, true) > -1)
			{
				trimmed = JavaSource.ReplaceWordsInLine(trimmed, "protected", TargetKeywords.Protected + " " + TargetKeywords.Internal, false, true);
				hasAccess = true;
			}
			foreach (var (java, target) in new[] { ("public", TargetKeywords.Public), ("private", TargetKeywords.Private) })
			{
				if (JavaSource.IndexOfWordInCodeLine(trimmed, java, 0, true) > -1)
				{
					trimmed = JavaSource.ReplaceWordsInLine(trimmed, java, target, false, true);
					hasAccess = true;
				}
			}
			if (!isTypeDeclaration)
				trimmed = JavaSource.ReplaceWordsInLine(trimmed, "static", TargetKeywords.Static, false, true);
			if (!hasAccess)
				trimmed = TargetKeywords.Internal + " " + trimmed;
			header = indent + trimmed;
		}

		// The type named in a Javadoc link target ("Type#member(...)") becomes its .NET name.
		public static void ConvertLinkTarget(ref string target, bool convertParameterTypes)
		{
			int end = 0;
			while (end < target.Length && (char.IsLetterOrDigit(target[end]) || target[end] == '_' || target[end] == '.' || target[end] == '$'))
				end++;
			if (convertParameterTypes)
			{
				int open = target.IndexOf('(', end);
				int close = open == -1 ? -1 : target.IndexOf(')', open);
				if (close > open + 1)
				{
					string[] parameters = target.Substring(open + 1, close - open - 1).Split(',');
					for (int i = 0; i < parameters.Length; i++)
						parameters[i] = global::_g3857._g3863(parameters[i].Trim());
					target = target.Substring(0, open + 1) + string.Join(", ", parameters) + target.Substring(close);
				}
			}
			if (end > 0)
				target = global::_g3857._g3863(target.Substring(0, end)) + target.Substring(end);
		}
	}
}
