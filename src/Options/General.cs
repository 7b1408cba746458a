namespace Options
{
	// The names the conversion code reads DotNetTargetOptions (DotNetTargetOptions.cs) by; one key per option.
	internal static class General
	{
		public static string DefaultNamespace => DotNetTargetOptions.DefaultNamespaceIfPackageMissing;
		public static bool ConvertFunctionalInterfaces => DotNetTargetOptions.FunctionalInterfacesToDelegates;
		public static bool UseImportsForPackages => DotNetTargetOptions.AddImportsStatementsToMinimizeNamespaceReferences;
		public static bool MakeMembersPublic => DotNetTargetOptions.PromoteTypesToPublic;
		public static bool CollapseTrivialProperties => DotNetTargetOptions.ConvertToAutoPropertiesIfPossible;
		public static bool ConvertEnumsToClasses => DotNetTargetOptions.ConvertComplexEnumsToClasses;

		private const string ConvertUnsignedShiftKey = "convert_unsigned_shift";
		public static bool ConvertUnsignedShift => TorbeLio.GetBooleanSetting(ConvertUnsignedShiftKey, true);
	}

	internal static class current
	{
		private const string RestrictToUserTypesKey = "restrict_to_user_types";
	}

	internal static class Instance
	{
		public static bool MakeDateTimeNullable { get => DotNetTargetOptions.UseNullableDateTime; set => DotNetTargetOptions.UseNullableDateTime = value; }
		public static bool MakeDecimalNullable { get => DotNetTargetOptions.UseNullableDecimal; set => DotNetTargetOptions.UseNullableDecimal = value; }
		public static bool MakeGuidNullable { get => DotNetTargetOptions.UseNullableGuid; set => DotNetTargetOptions.UseNullableGuid = value; }
		public static bool MakeBigIntegerNullable { get => DotNetTargetOptions.UseNullableBigInteger; set => DotNetTargetOptions.UseNullableBigInteger = value; }
		public static bool UseStringComparisonOrdinal { get => DotNetTargetOptions.UseStringComparisonOrdinalForStringMethods; set => DotNetTargetOptions.UseStringComparisonOrdinalForStringMethods = value; }
		public static bool HashMapGetToStrict { get => DotNetTargetOptions.ConvertHashMapGetToStrictEquivalent; set => DotNetTargetOptions.ConvertHashMapGetToStrictEquivalent = value; }
		public static bool ConvertAccAndMut { get => DotNetTargetOptions.MethodsToProperties; set => DotNetTargetOptions.MethodsToProperties = value; }
		public static bool ConvertAccAndMutWithIs { get => DotNetTargetOptions.MethodsToPropertiesIncludeIs; set => DotNetTargetOptions.MethodsToPropertiesIncludeIs = value; }
		public static bool ConvertToAutoProps { get => DotNetTargetOptions.ConvertToAutoPropertiesIfPossible; set => DotNetTargetOptions.ConvertToAutoPropertiesIfPossible = value; }
	}

	internal static class Default
	{
		public static bool UseNullableTypeForBigDecimals => DotNetTargetOptions.UseNullableDecimal;
		public static bool UseNullableTypeForBigIntegers => DotNetTargetOptions.UseNullableBigInteger;
		public static bool UseNullableTypeForDateTime => DotNetTargetOptions.UseNullableDateTime;
		public static bool UseNullableTypeForUUIDs => DotNetTargetOptions.UseNullableGuid;
	}

	internal static class Enums
	{
		public static bool ConvertNullableCasts => DotNetTargetOptions.EnumTypesToNullableTypes;
		public static bool UseInnerEnumValue => DotNetTargetOptions.ConvertComplexEnumsToClasses;
	}

	internal static class Conversion
	{
		// the public field that a getter only returns becomes an automatic property (Util.ConvertFieldDeclaration)
		public static bool GettersToProperties => DotNetTargetOptions.ConvertToAutoPropertiesIfPossible;
		public static bool IsGettersToProperties => DotNetTargetOptions.MethodsToPropertiesIncludeIs;
		public static bool NullableValueTypes => DotNetTargetOptions.EnumTypesToNullableTypes;
		public static bool NullableOnlyBoxed => DotNetTargetOptions.ConvertComplexEnumsToClasses;

		private const string FriendInRestrictedTypesKey = "friend_in_restricted_types";
		public static bool FriendInRestrictedTypes => TorbeLio.GetBooleanSetting(FriendInRestrictedTypesKey, false);

		private const string NonPublicAsPrivateKey = "non_public_as_private";
		public static bool NonPublicAsPrivate => TorbeLio.GetBooleanSetting(NonPublicAsPrivateKey, false);

		private const string AllMembersPrivateKey = "all_members_private";
		public static bool AllMembersPrivate => TorbeLio.GetBooleanSetting(AllMembersPrivateKey, false);
	}
}
