global using ReservedWords = Java_to_CSharp.JavaLanguage;
using System.Collections.Generic;

namespace Java_to_CSharp
{
	// JavaLanguage is the _g1899-_g1930 slice of JavaLibraryConversion; these are the fields its code uses by their JavaLibraryConversion names.
	internal static partial class JavaLanguage
	{
		private static Dictionary<string, string> Copyright_LorriVik_g1926 => global::JavaLibraryConversion.Copyright_LorriVik_g1926;
		private static Dictionary<string, string> _g1927 => global::JavaLibraryConversion._g1927;
		private const string _g1867 = global::JavaLibraryConversion._g1867, _g1868 = global::JavaLibraryConversion._g1868, _g1869 = global::JavaLibraryConversion._g1869;
		private const string _g1870 = global::JavaLibraryConversion._g1870, Copyright_LorriVik_g1871 = global::JavaLibraryConversion.Copyright_LorriVik_g1871, _g1872 = global::JavaLibraryConversion._g1872;

		// .NET collection types that take one type argument, which a raw Java use leaves out
		private static readonly string[] _g1904 = { "System.Collections.Generic.List", "System.Collections.Generic.IList", "System.Collections.Generic.ICollection", "System.Collections.Generic.IComparer", "System.Collections.Generic.IEnumerable", "System.Collections.Generic.IEnumerator", "System.Collections.Generic.Stack" };
		private static readonly List<KnownMethod> _g1917 = new List<KnownMethod>();

		static JavaLanguage()
		{
			InitializeKnownMethods();
		}

		// ReservedWords' name for EscapeKeyword: true when the name is a target keyword, with its escaped form
		// (VB's "@end" as the marker stage 2's final pass writes as "[end]").
		internal static bool TryGetEscapedName(string name, out string escapedName)
		{
			escapedName = EscapeKeyword(name);
			bool escaped = escapedName.Length > 0 && escapedName != name;
			if (escaped && App.IsVB)
				escapedName = global::JavaParser.EscapedNameMarker + name;
			return escaped;
		}
	}
}
