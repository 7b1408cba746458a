namespace Options
{
	// DotNetTargetOptions (DotNetTargetOptions.cs) under its obfuscated names; members are numbered in its declaration order.
	internal static class _g2038
	{
		public static bool _g2040 { get => DotNetTargetOptions.PromoteTypesToPublic; set => DotNetTargetOptions.PromoteTypesToPublic = value; }
		public static bool _g2042 { get => DotNetTargetOptions.PromoteNonPrivateInstanceMethodsToPublic; set => DotNetTargetOptions.PromoteNonPrivateInstanceMethodsToPublic = value; }
		public static string _g2044 { get => DotNetTargetOptions.DefaultNamespaceIfPackageMissing; set => DotNetTargetOptions.DefaultNamespaceIfPackageMissing = value; }
		public static bool Copyright_LorriVik_g2046 { get => DotNetTargetOptions.FunctionalInterfacesToDelegates; set => DotNetTargetOptions.FunctionalInterfacesToDelegates = value; }
		public static bool _g2048 => DotNetTargetOptions.AddUsingStatementsToMinimizeNamespaceReferences;
		public static bool _g2050 { get => DotNetTargetOptions.AddImportsStatementsToMinimizeNamespaceReferences; set => DotNetTargetOptions.AddImportsStatementsToMinimizeNamespaceReferences = value; }
		public static bool _g2052 { get => DotNetTargetOptions.PromoteNestedClassPrivateMembersToInternal; set => DotNetTargetOptions.PromoteNestedClassPrivateMembersToInternal = value; }
		public static bool _g2054 => DotNetTargetOptions.UseStringComparisonOrdinalForStringMethods;
		public static bool _g2064 { get => DotNetTargetOptions.ConvertComplexEnumsToClasses; set => DotNetTargetOptions.ConvertComplexEnumsToClasses = value; }
		public static bool Copyright_LorriVik_g2066 { get => DotNetTargetOptions.EnumTypesToNullableTypes; set => DotNetTargetOptions.EnumTypesToNullableTypes = value; }
		public static bool _g2070 => DotNetTargetOptions.UseNullableDateTime;
	}

	// the same, numbered from _g2057
	internal static class _g2057
	{
		public static bool _g2073 => _g2038._g2054;
		public static bool _g2083 => _g2038._g2064;
		public static bool _g2085 => _g2038.Copyright_LorriVik_g2066;
	}
}
