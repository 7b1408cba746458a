// KnownClasses' constructor tokens and generic argument positions.
internal static partial class KnownClasses
{
	// "new Name" with the short and the full Java name marks a construction of each known class.
	private static void KnownClassesInitializeConstructorTokens()
	{
		foreach (KnownClassInfo info in knownClassInfos.Values)
		{
			KnownClassesAddClassToken("new " + info.JavaClassName, info.JavaClassString);
			KnownClassesAddClassToken("new " + info.JavaClassString, info.JavaClassString);
		}
	}

	// Constructions "new className<...>(" inside the call opening at openParenIndex leave their type arguments to inference.
	private static void KnownClassesChangeClassInstanceCreationGenericArgumentsToTypeInferenceInSecondGenericPosition(ref string text, string className, ref int startIndex, int openParenIndex)
	{
		int close = BalancedExpressionHelper.FindClosingParen(text, openParenIndex);
		string creation = "new " + className + "<";
		int position = openParenIndex;
		while (close > -1 && (position = text.IndexOf(creation, position + 1)) > -1 && position < close)
		{
			int open = position + creation.Length - 1;
			int closeAngle = Brackets.FindClosingAngle(text, open);
			if (closeAngle < 0)
				return;
			text = text.Remove(open, closeAngle + 1 - open);
			close -= closeAngle + 1 - open;
		}
	}

	// Java's explicit method type arguments ".<T>name(" follow the name in .NET: ".name<T>(" (VB: ".name(Of T)(").
	private static void KnownClassesUpdateGenericMethodPositions(ref string genericMethodsText)
	{
		int dot = -1;
		while ((dot = genericMethodsText.IndexOf(".<", dot + 1)) > -1)
		{
			int close = Brackets.FindClosingAngle(genericMethodsText, dot + 1);
			string name = close < 0 ? "" : Identifiers.IdentifierAt(genericMethodsText, close + 1);
			if (name.Length == 0 || !StringHelper.ContainsAt(genericMethodsText, close + 1 + name.Length, "(", false, false, true))
				continue;
			string typeArguments = genericMethodsText.Substring(dot + 2, close - dot - 2).Trim();
			string generic = App.IsVB ? "(Of " + typeArguments + ")" : "<" + typeArguments + ">";
			genericMethodsText = genericMethodsText.Substring(0, dot + 1) + name + generic + genericMethodsText.Substring(close + 1 + name.Length);
		}
	}

	// A known generic .NET collection written raw (no type arguments) gets Object for each of them.
	private static void KnownClassesFillMissingGenericArguments(ref string genericMethodsText)
	{
		foreach (KnownClassInfo info in knownClassInfos.Values)
		{
			string name = info.DotNetClassString;
			if (!name.StartsWith("System.Collections.Generic."))
				continue;
			bool twoArguments = name.EndsWith("Dictionary") || name.EndsWith("KeyValuePair");
			string objectType = App.IsVB ? "Object" : "object";
			string arguments = twoArguments ? objectType + ", " + objectType : objectType;
			string generic = App.IsVB ? "(Of " + arguments + ")" : "<" + arguments + ">";
			for (int index = -1; (index = StringHelper.IndexOfWord(genericMethodsText, name, index + 1, true)) > -1; )
			{
				int end = index + name.Length;
				if (!StringHelper.ContainsAt(genericMethodsText, end, "<", false, true, true) && !StringHelper.ContainsAt(genericMethodsText, end, "(Of ", false, true, true) && !StringHelper.ContainsAt(genericMethodsText, end, ".", false, false, true))
					genericMethodsText = genericMethodsText.Insert(end, generic);
			}
		}
	}
}
