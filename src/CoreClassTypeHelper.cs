// A core-class creation with an empty type argument list in a method argument ("new List<>()")
// gets the type arguments of the variable it goes to.
static class CoreClassTypeHelper
{
	public static void ReplaceTypeArgumentInCoreClassMethodArgument(ref string argument, string coreClassName, string typeArguments)
	{
		argument = argument.Replace(coreClassName + "<>", coreClassName + typeArguments).Replace(coreClassName + "(Of )", coreClassName + typeArguments);
	}
}
