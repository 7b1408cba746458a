namespace JavaToVBConverter
{
	// Java type names to their .NET (VB) names: the primitives, and the Java library classes that have a .NET counterpart.
	internal static partial class TypeConverter
	{
		private static readonly System.Collections.Generic.Dictionary<string, string> primitiveTypes = new System.Collections.Generic.Dictionary<string, string>
		{
			{ "boolean", "Boolean" }, { "int", "Integer" }, { "double", "Double" }, { "char", "Char" },
			{ "byte", "SByte" }, { "short", "Short" }, { "long", "Long" }, { "float", "Single" }
		};

		// the classes KnownClasses (Language/KnownClasses.cs, another build that stays out) maps
		private static readonly string[,] classes =
		{
			{ "java.lang.Object", "Object" }, { "java.lang.String", "String" }, { "java.math.BigDecimal", "Decimal" },
			{ "java.util.Date", "System.DateTime" }, { "java.lang.Class", "System.Type" },
			{ "java.math.BigInteger", "System.Numerics.BigInteger" }, { "java.util.UUID", "System.Guid" },
			{ "java.util.Calendar", "System.DateTime" }, { "java.time.LocalDateTime", "System.DateTime" },
			{ "java.io.Closeable", "System.IDisposable" }, { "java.lang.reflect.Field", "System.Reflection.FieldInfo" },
			{ "java.lang.reflect.Method", "System.Reflection.MethodInfo" }, { "java.lang.reflect.Constructor", "System.Reflection.ConstructorInfo" },
			{ "java.util.Random", "System.Random" }, { "java.util.BitSet", "System.Collections.BitArray" },
			{ "java.lang.Cloneable", "System.ICloneable" }, { "java.lang.Comparable", "System.IComparable" },
			{ "java.util.HashMap", "System.Collections.Generic.Dictionary" }, { "java.util.Hashtable", "System.Collections.Generic.Dictionary" },
			{ "java.util.EnumMap", "System.Collections.Generic.Dictionary" }, { "java.util.Map.Entry", "System.Collections.Generic.KeyValuePair" },
			{ "java.util.ArrayList", "System.Collections.Generic.List" }, { "java.util.Vector", "System.Collections.Generic.List" },
			{ "java.util.SortedSet", "System.Collections.Generic.SortedSet" }, { "java.util.TreeSet", "System.Collections.Generic.SortedSet" },
			{ "java.util.SortedMap", "System.Collections.Generic.SortedDictionary" }, { "java.util.TreeMap", "System.Collections.Generic.SortedDictionary" },
			{ "java.util.Collection", "System.Collections.Generic.ICollection" }, { "java.util.Comparator", "System.Collections.Generic.IComparer" },
			{ "java.util.Map", "System.Collections.Generic.IDictionary" }, { "java.lang.Iterable", "System.Collections.Generic.IEnumerable" },
			{ "java.util.Iterator", "System.Collections.Generic.IEnumerator" }, { "java.util.ListIterator", "System.Collections.Generic.IEnumerator" },
			{ "java.util.List", "System.Collections.Generic.IList" }, { "java.util.Stack", "System.Collections.Generic.Stack" },
			{ "java.util.Set", "System.Collections.Generic.ISet" }, { "java.util.Enumeration", "System.Collections.IEnumerator" },
			{ "java.util.Queue", "System.Collections.Generic.LinkedList" }, { "java.util.LinkedList", "System.Collections.Generic.LinkedList" },
			{ "java.util.Deque", "System.Collections.Generic.LinkedList" }, { "java.util.ArrayDeque", "System.Collections.Generic.LinkedList" },
			{ "java.util.concurrent.CountDownLatch", "System.Threading.CountdownEvent" }, { "java.util.HashSet", "System.Collections.Generic.HashSet" },
			{ "java.util.concurrent.ConcurrentHashMap", "System.Collections.Concurrent.ConcurrentDictionary" },
			{ "java.lang.StringBuffer", "System.Text.StringBuilder" }, { "java.lang.StringBuilder", "System.Text.StringBuilder" },
			{ "java.lang.Thread", "System.Threading.Thread" }, { "java.lang.Runnable", "System.Threading.ThreadStart" },
			{ "java.util.AbstractList", "System.Collections.ObjectModel.Collection" }, { "java.lang.Throwable", "System.Exception" },
			{ "java.lang.Exception", "System.Exception" }, { "java.lang.RuntimeException", "System.Exception" }, { "java.lang.Error", "System.Exception" },
			{ "java.lang.IndexOutOfBoundsException", "System.IndexOutOfRangeException" }, { "java.lang.ArrayIndexOutOfBoundsException", "System.IndexOutOfRangeException" },
			{ "java.lang.NumberFormatException", "System.FormatException" }, { "java.lang.IllegalStateException", "System.InvalidOperationException" },
			{ "java.lang.ClassCastException", "System.InvalidCastException" }, { "java.lang.NullPointerException", "System.NullReferenceException" },
			{ "java.lang.UnsupportedOperationException", "System.NotSupportedException" }, { "java.lang.IllegalArgumentException", "System.ArgumentException" },
			{ "java.lang.OutOfMemoryError", "System.OutOfMemoryException" }, { "java.lang.NoSuchMethodError", "System.MissingMethodException" },
			{ "java.io.FileOutputStream", "System.IO.FileStream_Output" }, { "java.io.FileInputStream", "System.IO.FileStream_Input" },
			{ "java.io.ByteArrayOutputStream", "System.IO.MemoryStream_Output" }, { "java.io.ByteArrayInputStream", "System.IO.MemoryStream_Input" },
			{ "java.io.OutputStream", "System.IO.Stream_Output" }, { "java.io.InputStream", "System.IO.Stream_Input" },
			{ "java.io.BufferedWriter", "System.IO.StreamWriter_BufferedWriter" }, { "java.io.OutputStreamWriter", "System.IO.StreamWriter_OutputStreamWriter" },
			{ "java.io.FileWriter", "System.IO.StreamWriter_FileWriter" }, { "java.io.BufferedReader", "System.IO.StreamReader_BufferedReader" },
			{ "java.io.InputStreamReader", "System.IO.StreamReader_OutputStreamReader" }, { "java.io.FileReader", "System.IO.StreamReader_FileReader" }
		};

		private static readonly System.Collections.Generic.Dictionary<string, string> classNames = new System.Collections.Generic.Dictionary<string, string>();

		// the classes as stage 1 converts their Java names in a line
		public static readonly System.Collections.Generic.List<TypeConversionSet> ClassConversions = new System.Collections.Generic.List<TypeConversionSet>();

		static TypeConverter()
		{
			for (int i = 0; i < classes.GetLength(0); i++)
			{
				string javaName = classes[i, 0];
				classNames[javaName] = classes[i, 1];
				string shortName = javaName.Substring(javaName.LastIndexOf('.', javaName.LastIndexOf('.') - 1) + 1);
				shortName = char.IsUpper(shortName[0]) ? shortName : javaName.Substring(javaName.LastIndexOf('.') + 1);
				if (!classNames.ContainsKey(shortName))
					classNames.Add(shortName, classes[i, 1]);
				ClassConversions.Add(new TypeConversionSet(javaName.Substring(0, javaName.Length - shortName.Length - 1), javaName, shortName, classes[i, 1]));
			}
		}

		// A name that is neither a primitive nor a mapped class comes back as it is; VB escapes ("java.util.@Date") are ignored.
		public static string ConvertTypeName(string javaType)
		{
			string name = javaType.Replace("@", "");
			if (UserTypes.IsOmitted(name))
				return javaType;
			if (primitiveTypes.TryGetValue(name, out string converted) || classNames.TryGetValue(name, out converted))
				return converted;
			return javaType;
		}

		// The Java class stage 1 turned into this .NET name ("System.Collections.Generic.IEnumerable" -> "java.lang.Iterable"), or the name as it is.
		public static string JavaTypeName(string dotNetName)
		{
			for (int i = 0; i < classes.GetLength(0); i++)
				if (classes[i, 1] == dotNetName)
					return classes[i, 0];
			return dotNetName;
		}

		// "Type<Args>[] rest": the type name, its .NET name, the type arguments, the array brackets and the rest.
		public static bool SplitDeclaration(string declaration, out string typeName, out string convertedTypeName, out string typeArguments, out string arrayBrackets, out string rest)
		{
			convertedTypeName = typeArguments = arrayBrackets = rest = "";
			typeName = NameParser.getTypeName(declaration, 0);
			if (typeName.Length == 0)
				return false;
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
