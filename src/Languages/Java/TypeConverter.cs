namespace JavaToVBConverter
{
	// Java type names to their .NET (VB) names (_g3958): the Java library classes that have a .NET counterpart.
	internal static partial class TypeConverter
	{
		// the classes as stage 1 converts their Java names in a line
		public static readonly System.Collections.Generic.List<TypeConversionSet> ClassConversions = new System.Collections.Generic.List<TypeConversionSet>();

		static TypeConverter()
		{
			foreach (KnownClassInfo info in KnownClasses.AllKnownClasses)
				ClassConversions.Add(new TypeConversionSet(info.JavaPackage, info.JavaClassString, info.JavaClassName, info.DotNetClassString));
		}

		// A Java class's .NET name in KnownClasses' table, "" if it has none or the code omits the type; the table escapes
		// the names that are VB keywords ("java.util.@Date"), found with or without the escape.
		public static string GetDotNetClassName(string javaType)
		{
			string name = javaType.Replace("@", "");
			if (UserTypes.IsOmitted(name))
				return "";
			string converted = KnownClasses.KnownClassesGetDotNetName(name);
			return converted.Length > 0 ? converted : KnownClasses.KnownClassesGetDotNetName(name.Insert(name.LastIndexOf('.') + 1, "@"));
		}

		public static string ConvertTypeName(string javaType) => _g3958._g3964(javaType);

		// "Type<Args>[] rest": the type name, its .NET name, the type arguments, the array brackets and the rest.
		public static bool SplitDeclaration(string declaration, out string typeName, out string convertedTypeName, out string typeArguments, out string arrayBrackets, out string rest) => _g3958._g3963(declaration, out typeName, out convertedTypeName, out typeArguments, out arrayBrackets, out rest);
	}

}
