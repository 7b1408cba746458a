/*
 * Keeps per-run records of the types a converted file depends on, plus a map from static-import
 * containers to their imported member names. CheckForUnnamedClassUsage resolves a type expression
 * either as a member of a known static-import container or as a registry or otherwise known type.
 * It keeps an UnnamedClassUsage only when that usage has unnamed methods or needs imports, and
 * RemoveUnnamedMethods and IncludeAnyImportsForUnnamedClassTypes later apply every kept usage to a
 * line. MeasureForTypeDependency adds types and their containers to TypeDependencyList without
 * duplicates; Initialize clears that list and the usages, while static imports survive until
 * ClearData.
 */
using System;
using System.Collections.Generic;

internal static class TypeDependencies
{
	/// <summary>
	/// Applies each recorded usage in insertion order, each one seeing the line as edited by the
	/// previous ones.
	/// </summary>
	public static void RemoveUnnamedMethods(ref string line, bool isDeclaration)
	{
		for (int i = 0; i < UnnamedClassUsages.Count; i++)
		{
			UnnamedClassUsages[i].RemoveUnnamedMethods(ref line, isDeclaration);
		}
	}

	public static void IncludeAnyImportsForUnnamedClassTypes(ref string line)
	{
		for (int i = 0; i < UnnamedClassUsages.Count; i++)
		{
			UnnamedClassUsages[i].IncludeImports(ref line);
		}
	}

	/// <summary>
	/// Looks up overloads by container and member name joined with a dot, or by the bare name when
	/// container is empty; returns null when the registry has none.
	/// </summary>
	private static List<string> GetMethodOverloadsWithContext(string container, int argumentCount, string name)
	{
		string qualifiedName = (container.Length > 0 ? container + "." : "") + name;

		List<string> overloads;

		if (TypeRegistry.Instance.TryGetMethodOverloads(qualifiedName, out overloads))
		{
			return overloads;
		}

		return null;
	}

	/// <summary>
	/// For `Outer.Inner&lt;T&gt;` where Outer is a registered static-import container listing
	/// Inner, staticImportContainer becomes Outer and the type is looked up as `Outer.Inner` with
	/// one type argument. A dotted name whose container is a static-import container but lacks the
	/// member returns false without the general lookup. Other names not starting with System count
	/// as known if the registry finds them or, with no type arguments, TypeInference knows them.
	/// Returns true for any known type even when no usage is kept.
	/// </summary>
	public static bool CheckForUnnamedClassUsage(string typeExpression, out string staticImportContainer)
	{
		staticImportContainer = "";

		string typeName;
		string typeArguments;
		CodeLines.SplitTypeAndArguments(typeExpression, out typeName, out typeArguments);

		bool isStaticImportMember = false;

		int dotPosition = typeName.LastIndexOf('.');

		if (dotPosition > -1)
		{
			string container = typeName.Substring(0, dotPosition);

			if (StaticImports.ContainsKey(container))
			{
				isStaticImportMember = true;

				staticImportContainer = container;

				string memberName = typeName.Substring(dotPosition + 1);

				if (StaticImports[container].Contains(memberName))
				{
					int typeArgumentCount = typeArguments.Length > 0 ? Generics.CountTypeArguments(typeArguments) : 0;

					string qualifiedName = (container.Length > 0 ? container + "." : "") + memberName;

					List<TypeParameter> typeParameters;
					TypeInfo typeInfo = TypeRegistry.Instance.FindType(qualifiedName, typeArgumentCount);

					if (typeInfo != null)
					{
						typeParameters = typeInfo.TypeParameters;
					}
					else
					{
						typeParameters = null;
					}

					UnnamedClassUsage usage = new UnnamedClassUsage(memberName, typeArguments, typeParameters, GetMethodOverloadsWithContext(container, typeArgumentCount, memberName), container, false);

					if (usage.ContainsUnnamedMethods || usage.RequiresImports)
					{
						UnnamedClassUsages.Add(usage);
					}

					return true;
				}
			}
		}

		if (!isStaticImportMember && !StringExtensions.StartsWithOrdinal(typeName, "System"))
		{
			int argumentCount = typeArguments.Length > 0 ? Generics.CountTypeArguments(typeArguments) : 0;

			TypeInfo typeInfo;
			if (TypeRegistry.Instance.TryFindType(typeName, argumentCount, out typeInfo) || argumentCount == 0 && TypeInference.IsKnownType(typeName))
			{
				List<TypeParameter> typeParameters;
				if (typeInfo != null)
				{
					typeParameters = typeInfo.TypeParameters;
				}
				else
				{
					typeParameters = null;
				}

				UnnamedClassUsage usage = new UnnamedClassUsage(typeName, typeArguments, typeParameters, GetMethodOverloadsWithContext("", argumentCount, typeName), "", false);

				if (usage.ContainsUnnamedMethods || usage.RequiresImports)
				{
					UnnamedClassUsages.Add(usage);
				}

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// With checkOnly false, a known type is skipped entirely when its container is already listed
	/// (alreadyRecorded); otherwise its non-empty container and then the type name are added if
	/// absent. An unknown type is added once. A name that is itself a static-import container is
	/// never treated as known.
	/// </summary>
	private static void MeasureForTypeDependency(string typeName, bool checkOnly, out bool alreadyRecorded, out bool isStaticImport, out bool isKnownType, out string container)
	{
		alreadyRecorded = false;

		isStaticImport = ContainsStaticImport(typeName);

		if (isStaticImport)
		{
			isKnownType = false;
			container = "";
		}
		else
		{
			isKnownType = CheckForUnnamedClassUsage(typeName, out container);
		}

		if (!checkOnly)
		{
			if (isKnownType)
			{
				if (TypeDependencyList.Contains(container))
				{
					alreadyRecorded = true;
					return;
				}

				if (container.Length > 0)
				{
					TypeDependencyList.Add(container);
				}

				if (!TypeDependencyList.Contains(typeName))
				{
					TypeDependencyList.Add(typeName);
				}
			}
			else
			{
				if (TypeDependencyList.Contains(typeName))
				{
					alreadyRecorded = true;
					return;
				}

				TypeDependencyList.Add(typeName);
			}
		}
	}

	public static void MeasureForTypeDependency(string typeName)
	{
		bool alreadyRecorded;
		bool isStaticImport;
		bool isKnownType;
		string container;
		MeasureForTypeDependency(typeName, false, out alreadyRecorded, out isStaticImport, out isKnownType, out container);
	}

	public static void MeasureForTypeDependency(string typeName, out bool isKnownType)
	{
		bool alreadyRecorded;
		bool isStaticImport;
		string container;
		MeasureForTypeDependency(typeName, false, out alreadyRecorded, out isStaticImport, out isKnownType, out container);
	}

	public static void Initialize()
	{
		TypeDependencyList.Clear();
		UnnamedClassUsages.Clear();
	}

	public static void ClearData()
	{
		StaticImports.Clear();
	}

	/// <summary>
	/// For a C++ target the name's `::` separators become dots, so `A::B` matches a container
	/// stored as `A.B`.
	/// </summary>
	public static bool ContainsStaticImport(string name)
	{
		if (App.TargetIsCpp)
		{
			return StaticImports.ContainsKey(name.Replace("::", "."));
		}

		return StaticImports.ContainsKey(name);
	}

	/// <summary>
	/// Returns the first container, in dictionary enumeration order, that lists the member, or an
	/// empty string; if several containers import the same member name only one is reported.
	/// </summary>
	public static string GetStaticImportContainer(string member)
	{
		foreach (KeyValuePair<string, StaticImportMembers> staticImport in StaticImports)
		{
			if (staticImport.Value.Contains(member))
			{
				return staticImport.Key;
			}
		}

		return "";
	}

	/// <summary>
	/// Null or empty containers are ignored; the member set is created on first use and repeated
	/// members are stored once.
	/// </summary>
	public static void AddStaticImportFieldOrMethodSignature(string container, string member)
	{
		if (container == null || container.Length == 0)
		{
			return;
		}

		if (!StaticImports.ContainsKey(container))
		{
			StaticImports.Add(container, new StaticImportMembers());
		}

		StaticImports[container].Add(member);
	}

	public static bool ContainsTypeDependency(string typeName)
	{
		return TypeDependencyList.Contains(typeName);
	}

	/// <summary>
	/// Exposes the list object itself, so callers see later additions and any change they make
	/// alters the recorded dependencies.
	/// </summary>
	public static List<string> TypeDependency
	{
		get
		{
			return TypeDependencyList;
		}
	}

	private static readonly Dictionary<string, StaticImportMembers> StaticImports = new Dictionary<string, StaticImportMembers>();
	private static readonly List<string> TypeDependencyList = new List<string>();
	private static readonly List<UnnamedClassUsage> UnnamedClassUsages = new List<UnnamedClassUsage>();

	/// <summary>
	/// Set of member names imported from one container.
	/// </summary>
	private class StaticImportMembers
	{
		public void Add(string member)
		{
			if (!Members.Contains(member))
			{
				Members.Add(member);
			}
		}

		public bool Contains(string member)
		{
			return Members.Contains(member);
		}

		private readonly HashSet<string> Members = new HashSet<string>();
	}
}
//--------------------------------------------------------------------------------------------

internal class TypeNameAndParameterCount
{
	/// <summary>
	/// Pairs a type name with its generic parameter count; both fields are set only by the
	/// constructor.
	/// </summary>
	public readonly string Name;
	public readonly int TypeParameterCount;

	public TypeNameAndParameterCount(string name, int typeParameterCount)
	{
		Name = name;
		TypeParameterCount = typeParameterCount;
	}
}
