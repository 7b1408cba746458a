// The prefixes of Java accessor method names.
internal static class JavaAccessors
{
	public const string Get = "get";
	public const string Set = "set";
}
