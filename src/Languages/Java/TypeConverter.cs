namespace JavaToVBConverter
{
	// Java type names to their .NET (VB) names (_g3958): the Java library classes that have a .NET counterpart.
	internal static partial class TypeConverter
	{
		private static readonly System.Collections.Generic.Dictionary<string, string> classNames = new System.Collections.Generic.Dictionary<string, string>();

		// the classes as stage 1 converts their Java names in a line
		public static readonly System.Collections.Generic.List<TypeConversionSet> ClassConversions = new System.Collections.Generic.List<TypeConversionSet>();

		// KnownClasses' table by full and short Java name, without the VB escapes ("java.util.@Date"); stage 1 converts the escaped names in its text
		static TypeConverter()
		{
			foreach (KnownClassInfo info in KnownClasses.AllKnownClasses)
			{
				string javaName = info.JavaClassString.Replace("@", "");
				string shortName = info.JavaClassName.Replace("@", "");
				classNames[javaName] = info.DotNetClassString;
				if (!classNames.ContainsKey(shortName))
					classNames.Add(shortName, info.DotNetClassString);
				ClassConversions.Add(new TypeConversionSet(info.JavaPackage, info.JavaClassString, info.JavaClassName, info.DotNetClassString));
			}
		}

		// A Java class's .NET name in KnownClasses' table, "" if it has none or the code omits the type; VB escapes ("java.util.@Date") are ignored.
		public static string GetDotNetClassName(string javaType)
		{
			string name = javaType.Replace("@", "");
			return !UserTypes.IsOmitted(name) && classNames.TryGetValue(name, out string converted) ? converted : "";
		}

		public static string ConvertTypeName(string javaType) => _g3958._g3964(javaType);

		// "Type<Args>[] rest": the type name, its .NET name, the type arguments, the array brackets and the rest.
		public static bool SplitDeclaration(string declaration, out string typeName, out string convertedTypeName, out string typeArguments, out string arrayBrackets, out string rest)
		{
			convertedTypeName = typeArguments = arrayBrackets = rest = "";
			typeName = NameParser.getTypeName(declaration, 0);
			if (typeName.Length == 0)
				return false;
			if (declaration.Length > typeName.Length && declaration[typeName.Length] == '?') // a nullable structure ("System.Guid?")
				typeName += "?";
			rest = declaration.Substring(typeName.Length);
			string trimmed = rest.TrimStart();
			if (trimmed.StartsWith("<") || trimmed.StartsWith("(Of "))
			{
				int open = rest.IndexOf(trimmed[0]);
				int close = trimmed[0] == '<' ? Brackets.FindClosingAngle(rest, open) : Parentheses.FindClosing(rest, open);
				if (close > -1)
				{
					typeArguments = rest.Substring(open, 1 + close - open);
					rest = rest.Substring(close + 1);
					trimmed = rest.TrimStart();
				}
			}
			if (trimmed.StartsWith("["))
			{
				int open = rest.IndexOf('[');
				int close = Brackets.IndexOfCloseBracket(rest, open);
				if (close > -1)
				{
					arrayBrackets = rest.Substring(open, 1 + close - open).Replace(" ", "");
					rest = rest.Substring(close + 1);
				}
			}
			else if (rest.Length > 0 && !char.IsWhiteSpace(rest[0]) && typeArguments.Length == 0)
				return false;
			convertedTypeName = ConvertTypeName(typeName);
			return true;
		}
	}

	internal static class TypeMapper
	{
		public static string ToVBTypeName(string javaType) => TypeConverter.ConvertTypeName(javaType);
	}
}
