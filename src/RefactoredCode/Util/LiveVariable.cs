/// <summary>A local of the enclosing method that an anonymous class body uses; the class made of it takes the local as a field.</summary>
internal class LiveVariable
{
	public string Name { get; }
	public string ContainingClassName { get; }
	public Variable Type { get; }

	public LiveVariable(string name, string containingClassName, Variable type)
	{
		Name = name;
		ContainingClassName = containingClassName;
		Type = type;
	}
}
