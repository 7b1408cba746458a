global using ClassContext = TypeContext;
using System.Collections.Generic;

// AnonymousInnerClasses' names for the type stack; it writes Java, so type parameters are "<T>".
internal partial class TypeContext
{
	public static TypeContext Instance => Current;

	/// <summary>The names of the types down to the current one, joined with '.' (no namespace).</summary>
	public string CurrentClassPath => string.Join(".", frames.ConvertAll(frame => frame.Name));

	public string CurrentPackage => Namespace;

	public List<string> ImportedNamespaces => ImportResolver.Imports;

	public string CurrentTypeParameters => ClassTypeParameters.Count == 0 ? "" : "<" + string.Join(", ", ClassTypeParameters) + ">";

	public string GetCurrentClassName() => GetName();

	public void EnterClass(string name, List<string> typeParameters, List<string> interfaces, ClassType kind) =>
		Begin(name, typeParameters, null, kind, false, false, false, interfaces, null);

	public void ExitClass() => End();
}
