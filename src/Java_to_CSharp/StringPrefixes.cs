namespace Java_to_CSharp
{
	// The .NET members that the library conversions put where Java had a String value (System.lineSeparator(),
	// Paths.get("").toAbsolutePath().toString()): String member calls that follow them still need converting.
	internal static class StringPrefixes
	{
		public static readonly string[] All = { "System.Environment.NewLine", "System.Environment.CurrentDirectory" };
	}
}
