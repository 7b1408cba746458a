/*
 * Exposes the .NET-target conversion switches as static properties that keep no state of their
 * own: every getter and setter calls TorbeLio with the private key constant declared just before
 * the property, so nothing is cached in this class. Each getter passes a default along with its
 * key; eleven of the seventeen Boolean switches pass false and six pass true.
 * DefaultNamespaceIfPackageMissing is the one string setting. Only
 * UseStringComparisonOrdinalForStringMethods does more than forward, moving a value from an older
 * key to the current one whenever that older key is still present.
 */
using System;

namespace Options
{
	internal static class DotNetTargetOptions
	{
		/// <summary>
		/// Key strings are the names under which TorbeLio saves each value, so changing one means
		/// values saved under the old text are no longer found under the new key.
		/// </summary>
		private const string PromoteTypesToPublicKey = "promote_types_to_public";
		public static bool PromoteTypesToPublic
		{
			get
			{
				return TorbeLio.GetBooleanSetting(PromoteTypesToPublicKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(PromoteTypesToPublicKey, value);
			}
		}
	
		private const string PromoteNonPrivateInstanceMethodsToPublicKey = "promote_non_private_instance_methods_to_public";
		public static bool PromoteNonPrivateInstanceMethodsToPublic
		{
			get
			{
				return TorbeLio.GetBooleanSetting(PromoteNonPrivateInstanceMethodsToPublicKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(PromoteNonPrivateInstanceMethodsToPublicKey, value);
			}
		}
	
		private const string DefaultNamespaceIfPackageMissingKey = "default_namespace_if_package_missing";
		/// <summary>
		/// Stored as text through GetStringSetting and SetStringSetting rather than the Boolean
		/// pair; the setter passes value through unchanged, without the trimming that IgnoreImports
		/// applies in JavaSourceOptions.
		/// </summary>
		public static string DefaultNamespaceIfPackageMissing
		{
			get
			{
				return TorbeLio.GetStringSetting(DefaultNamespaceIfPackageMissingKey, "");
			}
			set
			{
				TorbeLio.SetStringSetting(DefaultNamespaceIfPackageMissingKey, value);
			}
		}
	
		private const string FunctionalInterfacesToDelegatesKey = "functional_interfaces_to_delegates";
		/// <summary>
		/// One of the six Boolean switches in this class whose getter passes true as the default.
		/// </summary>
		public static bool FunctionalInterfacesToDelegates
		{
			get
			{
				return TorbeLio.GetBooleanSetting(FunctionalInterfacesToDelegatesKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(FunctionalInterfacesToDelegatesKey, value);
			}
		}
	
		/// <summary>
		/// This using-statement switch and the Imports-statement switch below have separate keys;
		/// neither setter changes the other, so any combination can be stored.
		/// </summary>
		private const string AddUsingStatementsToMinimizeNamespaceReferencesKey = "add_using_statements_to_minimize_namespace_references";
		public static bool AddUsingStatementsToMinimizeNamespaceReferences
		{
			get
			{
				return TorbeLio.GetBooleanSetting(AddUsingStatementsToMinimizeNamespaceReferencesKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(AddUsingStatementsToMinimizeNamespaceReferencesKey, value);
			}
		}
	
		private const string AddImportsStatementsToMinimizeNamespaceReferencesKey = "add_imports_statements_to_minimize_namespace_references";
		public static bool AddImportsStatementsToMinimizeNamespaceReferences
		{
			get
			{
				return TorbeLio.GetBooleanSetting(AddImportsStatementsToMinimizeNamespaceReferencesKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(AddImportsStatementsToMinimizeNamespaceReferencesKey, value);
			}
		}
	
		private const string PromoteNestedClassPrivateMembersToInternalKey = "promote_nested_class_private_members_to_internal";
		public static bool PromoteNestedClassPrivateMembersToInternal
		{
			get
			{
				return TorbeLio.GetBooleanSetting(PromoteNestedClassPrivateMembersToInternalKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(PromoteNestedClassPrivateMembersToInternalKey, value);
			}
		}
	
		private const string UseStringComparisonOrdinalForStringMethodsKey = "use_stringcomparison.ordinal_for_string_methods";
		public static bool UseStringComparisonOrdinalForStringMethods
		{
			get
			{
				// Don't set the default until "use_stringcomparison.ordinal" is no longer used.  It is only used for
				// temporary backwards compatibility reasons.
				string tempSetting = TorbeLio.GetStringSetting("use_stringcomparison.ordinal", "missing");
				// The older value is read as text with "missing" as the sentinel, so a stored
				// value that is literally "missing" is treated as absent and left in place.
				if (tempSetting != "missing")
				{
					TorbeLio.RemoveSetting("use_stringcomparison.ordinal");
					// The old key is removed before the text is parsed; Convert.ToBoolean accepts
					// only "True" or "False" text, ignoring case, and throws FormatException for
					// anything else, which at this point happens after the removal. A parsed value
					// is written under the new key.
					TorbeLio.SetBooleanSetting(UseStringComparisonOrdinalForStringMethodsKey, Convert.ToBoolean(tempSetting));
				}

				// After a migration this read returns the migrated value rather than the true
				// passed as the default.
				return TorbeLio.GetBooleanSetting(UseStringComparisonOrdinalForStringMethodsKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UseStringComparisonOrdinalForStringMethodsKey, value);
			}
		}

		private const string ConvertHashMapGetToStrictEquivalentKey = "convert_hashmap_get_to_strict_equivalent";
		public static bool ConvertHashMapGetToStrictEquivalent
		{
			get
			{
				return TorbeLio.GetBooleanSetting(ConvertHashMapGetToStrictEquivalentKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(ConvertHashMapGetToStrictEquivalentKey, value);
			}
		}
	
		private const string MethodsToPropertiesKey = "methods_to_properties";
		public static bool MethodsToProperties
		{
			get
			{
				return TorbeLio.GetBooleanSetting(MethodsToPropertiesKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(MethodsToPropertiesKey, value);
			}
		}
	
		/// <summary>
		/// Separate key from MethodsToProperties; setting one does not change the other.
		/// </summary>
		private const string MethodsToPropertiesIncludeIsKey = "methods_to_properties_include_is";
		public static bool MethodsToPropertiesIncludeIs
		{
			get
			{
				return TorbeLio.GetBooleanSetting(MethodsToPropertiesIncludeIsKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(MethodsToPropertiesIncludeIsKey, value);
			}
		}
	
		private const string ConvertToAutoPropertiesIfPossibleKey = "convert_to_auto_properties_if_possible";
		public static bool ConvertToAutoPropertiesIfPossible
		{
			get
			{
				return TorbeLio.GetBooleanSetting(ConvertToAutoPropertiesIfPossibleKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(ConvertToAutoPropertiesIfPossibleKey, value);
			}
		}
	
		private const string ConvertComplexEnumsToClassesKey = "convert_complex_enums_to_classes";
		public static bool ConvertComplexEnumsToClasses
		{
			get
			{
				return TorbeLio.GetBooleanSetting(ConvertComplexEnumsToClassesKey, true);
			}
			set
			{
				TorbeLio.SetBooleanSetting(ConvertComplexEnumsToClassesKey, value);
			}
		}
	
		/// <summary>
		/// The nullable switches for enums, decimal, DateTime, BigInteger and Guid each use their
		/// own key, and all pass false as the default.
		/// </summary>
		private const string EnumTypesToNullableTypesKey = "enum_types_to_nullable_types";
		public static bool EnumTypesToNullableTypes
		{
			get
			{
				return TorbeLio.GetBooleanSetting(EnumTypesToNullableTypesKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(EnumTypesToNullableTypesKey, value);
			}
		}
	
		private const string UseNullableDecimalKey = "use_nullable_decimal";
		public static bool UseNullableDecimal
		{
			get
			{
				return TorbeLio.GetBooleanSetting(UseNullableDecimalKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UseNullableDecimalKey, value);
			}
		}
	
		private const string UseNullableDateTimeKey = "use_nullable_datetime";
		public static bool UseNullableDateTime
		{
			get
			{
				return TorbeLio.GetBooleanSetting(UseNullableDateTimeKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UseNullableDateTimeKey, value);
			}
		}
	
		private const string UseNullableBigIntegerKey = "use_nullable_biginteger";
		public static bool UseNullableBigInteger
		{
			get
			{
				return TorbeLio.GetBooleanSetting(UseNullableBigIntegerKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UseNullableBigIntegerKey, value);
			}
		}
	
		private const string UseNullableGuidKey = "use_nullable_guid";
		public static bool UseNullableGuid
		{
			get
			{
				return TorbeLio.GetBooleanSetting(UseNullableGuidKey, false);
			}
			set
			{
				TorbeLio.SetBooleanSetting(UseNullableGuidKey, value);
			}
		}
	}
}
