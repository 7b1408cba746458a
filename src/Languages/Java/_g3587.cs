// The obfuscated callers' names for ModifierConverter.
internal static class _g3587
{
	public static void _g3597(ref string header, bool isTypeDeclaration) => JavaToVBConverter.ModifierConverter.ConvertModifiers(ref header, isTypeDeclaration);
	public static void _g3607(ref string target, bool convertParameterTypes) => JavaToVBConverter.ModifierConverter.ConvertLinkTarget(ref target, convertParameterTypes);
}
