// ImportedMember's (ImportedMember.cs) name for the parameter that carries an inner class's enclosing instance (_g1687.Copyright_LorriVik_g1696).
internal static partial class TypeNames
{
	public const string OuterClass = AnonymousTypes.OuterInstanceName;
}
