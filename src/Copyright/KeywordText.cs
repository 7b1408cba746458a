/// <summary>
/// Defines the many least-common Keyword values.
/// </summary>
internal static class KeywordText
{
	/// <summary>
	/// These are static readonly fields, not const, so they can't be used as case labels or
	/// attribute arguments. All values are lower case, so a case-sensitive comparison won't match
	/// spellings such as "If" or "Else".
	/// </summary>
	public static readonly string Abstract = "abstract";

	public static readonly string Add = "add";

	public static readonly string As = "as";

	public static readonly string Assert = "assert";

	public static readonly string Auto = "auto";

	public static readonly string Base = "base";

	public static readonly string Break = "break";

	public static readonly string Case = "case";

	public static readonly string Catch = "catch";

	public static readonly string Class = "class";

	public static readonly string Const = "const";

	public static readonly string Continue = "continue";

	public static readonly string Default = "default";

	public static readonly string Delegate = "delegate";

	public static readonly string Do = "do";

	public static readonly string Else = "else";

	/// <summary>
	/// The only two-word entry, with exactly one space. Text with other spacing or a line break
	/// between the words won't equal it.
	/// </summary>
	public static readonly string ElseIf = "else if";

	public static readonly string Enum = "enum";

	public static readonly string Event = "event";

	public static readonly string Explicit = "explicit";

	/// <summary>
	/// The list is not limited to C#: extends, implements, instanceof, throws and super are Java
	/// words, and typedef, union and nullptr are C++ words.
	/// </summary>
	public static readonly string Extends = "extends";

	public static readonly string Extern = "extern";

	public static readonly string False = "false";

	public static readonly string Final = "final";

	public static readonly string Finally = "finally";

	public static readonly string Fixed = "fixed";

	public static readonly string For = "for";

	public static readonly string Foreach = "foreach";

	public static readonly string From = "from";

	/// <summary>
	/// get, set, add, remove, value, var, where and from are contextual in C# and can also be
	/// ordinary identifiers, so an equal token isn't always a keyword.
	/// </summary>
	public static readonly string Get = "get";

	public static readonly string Goto = "goto";

	public static readonly string If = "if";

	public static readonly string Implements = "implements";

	public static readonly string Import = "import";

	public static readonly string In = "in";

	public static readonly string Instanceof = "instanceof";

	public static readonly string Interface = "interface";

	public static readonly string Internal = "internal";

	public static readonly string Is = "is";

	public static readonly string Lock = "lock";

	public static readonly string Namespace = "namespace";

	public static readonly string Native = "native";

	public static readonly string New = "new";

	public static readonly string Null = "null";

	public static readonly string Nullptr = "nullptr";

	public static readonly string Operator = "operator";

	public static readonly string Out = "out";

	public static readonly string Override = "override";

	public static readonly string Package = "package";

	public static readonly string Params = "params";

	public static readonly string Partial = "partial";

	public static readonly string Private = "private";

	public static readonly string Property = "property";

	public static readonly string Protected = "protected";

	public static readonly string Public = "public";

	public static readonly string Readonly = "readonly";

	public static readonly string Ref = "ref";

	public static readonly string Remove = "remove";

	public static readonly string Return = "return";

	public static readonly string Sealed = "sealed";

	public static readonly string Set = "set";

	public static readonly string Static = "static";

	public static readonly string Struct = "struct";

	public static readonly string Super = "super";

	public static readonly string Switch = "switch";

	public static readonly string Synchronized = "synchronized";

	public static readonly string This = "this";

	public static readonly string Throw = "throw";

	public static readonly string Throws = "throws";

	public static readonly string True = "true";

	public static readonly string Try = "try";

	public static readonly string Typedef = "typedef";

	public static readonly string Union = "union";

	public static readonly string Using = "using";

	public static readonly string Value = "value";

	public static readonly string Var = "var";

	public static readonly string Virtual = "virtual";

	public static readonly string Void = "void";

	public static readonly string Where = "where";

	public static readonly string While = "while";
}
