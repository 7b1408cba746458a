global using TypeInfo = TypeSymbol;
global using TypeCategory = TypeKind;
using System.Collections.Generic;

/// <summary>
/// The names AnonymousInnerClasses, TypeTransformer and TypeDependencies use for the symbol table (types, fields, methods,
/// locals in scope) and for the type stack (the type being converted).
/// </summary>
internal class TypeRegistry
{
	public static TypeRegistry Instance { get; } = new TypeRegistry();

	public string CurrentTypePath => TypeContext.Current.FullName;

	public string GetCurrentTypeName() => TypeContext.Current.GetName();

	public List<MemberSymbol> KnownFields => TypeContext.Current.KnownFields;

	public List<string> KnownMethods => TypeContext.Current.TypeParameterNames;

	public void EnterMethod(string leadingComments) => TypeContext.Current.SetLeadingComments(leadingComments);

	public void ExitMethod() => TypeContext.Current.ResetMethod();

	public void RegisterType(string name, List<string> typeParameters, Dictionary<string, List<string>> constraints, TypeKind kind, bool isFinal, bool isStatic, bool isAnonymous,
	                         List<string> interfaces, HashSet<BaseTypeReference> extendedTypes) =>
		TypeContext.Current.Begin(name, typeParameters, constraints, kind, isFinal, isStatic, isAnonymous, interfaces, extendedTypes);

	public TypeInfo FindType(string name, int arity = -1) => SymbolTable.Current.FindType(name, arity);

	public bool TryFindType(string name, int arity, out TypeInfo type) => SymbolTable.Current.TryFindType(name, arity, out type);

	// the base class registered for the anonymous class about to be added, and that of the anonymous class being converted
	private TypeInfo pendingBaseType;
	private TypeInfo anonymousBaseType;

	/// <summary>The base class of the anonymous class that is added next: what it declares or inherits is the class's own, not the enclosing instance's.</summary>
	public void RegisterBaseType(TypeInfo baseType) => pendingBaseType = baseType;

	public void AddType(string name, TypeInfo type)
	{
		TypeInfo declared = SymbolTable.Current.DeclareType(name, type.FullName, type.Arity, type.Kind, type.Modifiers ?? new List<string>(), type.IsNested, App.CurrentFileName ?? "");
		anonymousBaseType = pendingBaseType;
		pendingBaseType = null;
		// the anonymous class inherits its base class's members (its methods then override them)
		if (anonymousBaseType != null)
		{
			declared.BaseType = new BaseTypeReference(anonymousBaseType.Name, anonymousBaseType.FullName, anonymousBaseType.Name, "");
			SymbolTable.Current.AddInheritedMembers(declared.FullName);
		}
	}

	private bool IsInheritedByAnonymousClass(string memberName) =>
		anonymousBaseType != null && (anonymousBaseType.Members.Exists(member => member.Name == memberName) || anonymousBaseType.BaseClassMembers.Exists(member => member.Name == memberName));

	public void LoadTypeMembers(string qualifiedName, string name, List<string> typeArguments, string containingClassName, int arity, List<string> importedNamespaces, string package) =>
		SymbolTable.Current.AddInheritedMembers(qualifiedName);

	public void AddField(string name, bool stillPublic, bool isPublic, string className, string vbType, bool isConstant, bool isStatic, string genericSuffix, string arraySuffix,
	                     string javaType, string propertyName) =>
		SymbolTable.Current.RegisterField(name, stillPublic, isPublic, className, vbType, isConstant, isStatic, genericSuffix, arraySuffix, javaType, propertyName);

	public void AddMethod(string header, string name, string className, bool excludeFromIndex, bool isStatic, bool keepConstructor, bool isFinal) =>
		SymbolTable.Current._g3832(header, name, className, excludeFromIndex, isStatic, keepConstructor, isFinal);

	/// <summary>The methods of that name ("Type.method") the type declares, as "name(parameter types)".</summary>
	public bool TryGetMethodOverloads(string qualifiedName, out List<string> overloads)
	{
		overloads = null;
		int lastDot = qualifiedName.LastIndexOf('.');
		TypeInfo type = lastDot > 0 ? FindType(qualifiedName.Substring(0, lastDot)) : TypeContext.Current.Depth > 0 ? FindType(TypeContext.Current.FullName) : null;
		if (type == null)
			return false;
		string methodName = qualifiedName.Substring(lastDot + 1);
		foreach (MemberSymbol member in type.Members)
		{
			if (member.Kind != MemberKind.Method || member.Name != methodName)
				continue;
			overloads ??= new List<string>();
			overloads.Add(methodName + "(" + string.Join(", ", member.Parameters.ConvertAll(parameter => parameter.TypeName + parameter.GenericArguments + parameter.ArraySuffix)) + ")");
		}
		return overloads != null;
	}

	/// <summary>
	/// The locals in scope that the statements (from firstIndex on) use: an anonymous class made a nested class gets them as fields.
	/// A name the statements declare themselves (a parameter or local of the class's methods) hides the local.
	/// </summary>
	public bool FindLiveVariables(List<string> statements, int firstIndex, List<LiveVariable> liveVariables)
	{
		foreach (ImportedMember local in SymbolTable.Current.LocalsInScope)
		{
			if (local.Mapping == null || liveVariables.Exists(variable => variable.Name == local.Name))
				continue;
			bool used = false;
			bool declared = false;
			for (int i = firstIndex; i < statements.Count && !declared; i++)
			{
				for (int index = LineText.IndexOfWord(statements[i], local.Name, 0, true); index > -1 && !declared; index = LineText.IndexOfWord(statements[i], local.Name, index + 1, true))
				{
					if (IsDeclaredAt(statements[i], index))
						declared = true;
					else if (!Identifiers.FollowsDot(statements[i], index))
						used = true;
				}
			}
			if (used && !declared)
				liveVariables.Add(new LiveVariable(local.Name, TypeContext.Current.GetName(), local.Mapping));
		}
		return liveVariables.Count > 0;
	}

	/// <summary>
	/// References to the enclosing instance go through its field: "Outer.this" and the bare instance members of the enclosing type.
	/// Inside the body of an anonymous class being made a nested class, the current type is an enclosing type too.
	/// </summary>
	public void ChangeToOuterClassGetter(ref string line, bool insideNewClass)
	{
		List<string> enclosingNames = new List<string>(TypeContext.Current.EnclosingNames);
		if (insideNewClass)
			enclosingNames.Add(TypeContext.Current.GetName());
		if (enclosingNames.Count == 0)
			return;
		foreach (string typeName in enclosingNames)
			line = LineText.ReplaceWord(line, typeName + ".this", OuterClassAccess.OuterInstanceName, false, true);

		string fullName = TypeContext.Current.FullName;
		TypeInfo enclosingType = insideNewClass ? FindType(fullName) : TypeContext.Current.IsInnerClass ? FindType(fullName.Substring(0, fullName.LastIndexOf('.'))) : null;
		if (enclosingType == null)
			return;
		foreach (MemberSymbol member in enclosingType.Members)
		{
			if (member.IsStatic || member.IsConstructor || insideNewClass && IsInheritedByAnonymousClass(member.Name))
				continue;
			int index = -1;
			while ((index = LineText.IndexOfWord(line, member.Name, index + 1, true)) > -1)
			{
				if (Identifiers.FollowsDot(line, index) || IsDeclaredAt(line, index))
					continue;
				line = line.Insert(index, OuterClassAccess.OuterInstanceName + ".");
				index += OuterClassAccess.OuterInstanceName.Length + 1;
			}
		}
	}

	/// <summary>
	/// Stage 2 in an inner class: a bare call of an instance method of an enclosing type goes through the outer instance, once per level
	/// ("compute()" -> "outerInstance.compute()"), unless a nearer type (the class itself or its bases included) has a method of that name.
	/// </summary>
	public void QualifyOuterMethodCalls(ref string line)
	{
		string fullName = TypeContext.Current.FullName;
		TypeInfo type = FindType(fullName);
		HashSet<string> nearerNames = new HashSet<string>();
		string qualifier = "";
		while (type != null && type.IsInnerClass && fullName.LastIndexOf('.') > 0)
		{
			type.Members.ForEach(member => nearerNames.Add(member.Name));
			type.BaseClassMembers.ForEach(member => nearerNames.Add(member.Name));
			fullName = fullName.Substring(0, fullName.LastIndexOf('.'));
			type = FindType(fullName);
			qualifier += OuterClassAccess.OuterInstanceName + ".";
			foreach (MemberSymbol member in type == null ? new List<MemberSymbol>() : type.Members)
			{
				if (member.Kind != MemberKind.Method || member.IsStatic || member.IsConstructor || nearerNames.Contains(member.Name))
					continue;
				int index = -1;
				while ((index = LineText.IndexOfWord(line, member.Name, index + 1, true)) > -1)
				{
					if (!Identifiers.FollowsDot(line, index) && LineText.NextNonSpaceChar(line, index + member.Name.Length) == '(')
					{
						line = line.Insert(index, qualifier);
						index += qualifier.Length;
					}
				}
			}
		}
	}

	private static readonly HashSet<string> ExpressionKeywords = new HashSet<string> { "return", "throw", "else", "case", "assert", "yield", "do" };

	// the name is declared here ("void run(", "List<T> items"): a member of the class being written, not of the enclosing one
	private static bool IsDeclaredAt(string line, int index)
	{
		int i = index - 1;
		while (i >= 0 && line[i] == ' ')
			i--;
		if (i < 0)
			return false;
		if (line[i] == ']')
			return true;
		if (line[i] == '>')
			return ClosesTypeArguments(line, i);
		return Identifiers.IsIdentifierChar(line[i]) && !ExpressionKeywords.Contains(Identifiers.IdentifierBefore(line, i));
	}

	// the '>' at end closes a type argument list ("List<T>"), not a comparison or a lambda arrow
	private static bool ClosesTypeArguments(string line, int end)
	{
		int depth = 0;
		for (int j = end; j >= 0; j--)
		{
			char c = line[j];
			if (c == '>')
				depth++;
			else if (c == '<' && --depth == 0)
				return j > 0 && Identifiers.IsIdentifierChar(line[j - 1]);
			else if (c != '<' && !Identifiers.IsIdentifierChar(c) && c != ' ' && c != ',' && c != '.' && c != '?' && c != '[' && c != ']')
				return false;
		}
		return false;
	}

	/// <summary>Bare uses of statically imported members are qualified by their type ("max(" -> "Math.max(").</summary>
	public void ApplyStaticImports(ref string line, bool insideNewClass)
	{
		for (int i = 0; i < line.Length; i++)
		{
			if (line[i] == '"' || line[i] == '\'')
			{
				int end = line[i] == '"' ? LineText.FindStringLiteralEnd(line, i) : LineText.FindCharLiteralEnd(line, i);
				if (end == -1)
					return;
				i = end;
				continue;
			}
			if (!Identifiers.IsIdentifierStart(line[i]) || i > 0 && Identifiers.IsIdentifierChar(line[i - 1]))
				continue;
			string word = Identifiers.ReadIdentifier(line, i);
			string container = Identifiers.FollowsDot(line, i) ? "" : TypeDependencies.GetStaticImportContainer(word);
			if (container.Length > 0)
			{
				line = line.Insert(i, container + ".");
				i += container.Length + 1;
			}
			i += word.Length - 1;
		}
	}
}

internal sealed partial class SymbolTable
{
	// the locals and parameters in scope, innermost last
	public List<ImportedMember> LocalsInScope => Copyright_LorriVik_g2606;
}
