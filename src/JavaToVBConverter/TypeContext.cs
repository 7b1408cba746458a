global using ClassType = TypeKind;
global using ProgramContext = TypeContext;
global using CollectionInterface = KnownJavaInterface;
using System.Collections.Generic;

/// <summary>
/// The stack of type frames (classes, interfaces, enums) the converter is inside, innermost last.
/// </summary>
internal partial class TypeContext
{
	public static TypeContext Current { get; } = new();
	public static TypeContext _g3689 => Current;

	private class Frame
	{
		public string Name;
		public ClassType Kind;
		public List<string> TypeParameters;
		public bool IsFinal;
		public bool IsStatic;
		public bool IsAnonymous;
		public List<string> InterfaceNames = new();
		public List<BaseTypeReference> Interfaces = new();
		public string BaseTypeName = "";
		public string BaseGenericSuffix = "";
		public List<string> BaseTypeArguments = new();
		public HashSet<CollectionInterface> ImplementedCollections = new();
		public HashSet<CollectionInterface> ExplicitCollections = new();
		public Dictionary<CollectionInterface, string> CollectionTypeArguments = new();
	}

	// base classes whose collection interfaces a subclass inherits (it overrides, it does not implement them explicitly)
	private static readonly Dictionary<string, string> CollectionBaseClasses = new()
	{
		{"AbstractCollection", "Collection"}, {"AbstractList", "List"}, {"ArrayList", "List"}, {"LinkedList", "List"}, {"Vector", "List"},
		{"AbstractSet", "Collection"}, {"HashSet", "Collection"}, {"TreeSet", "Collection"},
		{"AbstractMap", "Map"}, {"HashMap", "Map"}, {"TreeMap", "Map"}, {"LinkedHashMap", "Map"}, {"Hashtable", "Map"}
	};

	private readonly List<Frame> frames = new();
	private readonly List<string> methodTypeParameters = new();
	private string namespaceName = "";
	private string leadingComments = "";

	private Frame Top => frames.Count == 0 ? null : frames[frames.Count - 1];

	public void Reset()
	{
		frames.Clear();
		methodTypeParameters.Clear();
		namespaceName = "";
		leadingComments = "";
		PendingRename = "";
	}

	public void Begin(string name, List<string> typeParameters, Dictionary<string, List<string>> constraints, ClassType kind, bool isFinal, bool isStatic,
	                  bool isAnonymous, List<string> interfaces, HashSet<BaseTypeReference> extendedTypes)
	{
		var frame = new Frame
		{
			Name = name, Kind = kind, TypeParameters = typeParameters ?? new List<string>(), IsFinal = isFinal, IsStatic = isStatic, IsAnonymous = isAnonymous
		};
		frames.Add(frame);
		SetInterfaces(interfaces);
	}

	public void End()
	{
		if (frames.Count > 0)
			frames.RemoveAt(frames.Count - 1);
		methodTypeParameters.Clear();
	}

	public void SetNamespace(string name) => namespaceName = name;

	public string Namespace => namespaceName;

	public void SetBaseType(string name, string genericSuffix)
	{
		if (Top == null)
			return;
		Top.BaseTypeName = name ?? "";
		Top.BaseGenericSuffix = genericSuffix ?? "";
		if (Top.BaseTypeName.Length > 0 && CollectionBaseClasses.TryGetValue(LastName(Top.BaseTypeName), out var interfaceName))
			AddCollectionInterfaces(interfaceName, Top.BaseGenericSuffix, false);
	}

	public void SetBaseTypeArguments(string name, List<string> arguments)
	{
		if (Top != null && Top.BaseTypeName == name)
			Top.BaseTypeArguments = arguments ?? new List<string>();
	}

	public void SetInterfaces(List<string> interfaces)
	{
		if (Top == null || interfaces == null)
			return;
		Top.InterfaceNames = new List<string>(interfaces);
		Top.Interfaces.Clear();
		foreach (var text in interfaces)
		{
			LineParsing.SplitGenericType(text.Trim(), out var name, out var genericSuffix);
			Top.Interfaces.Add(new BaseTypeReference(LastName(name), name, name, genericSuffix));
			AddCollectionInterfaces(LastName(name), genericSuffix, true);
			// stage 1 has given a Java library interface its .NET name ("System.Collections.Generic.IComparer" for Comparator)
			foreach (var known in KnownClasses.AllKnownClasses)
			{
				if (known.DotNetClassString == name)
					AddCollectionInterfaces(known.JavaClassString, genericSuffix, true);
			}
		}
	}

	private void AddCollectionInterfaces(string name, string genericSuffix, bool isExplicit)
	{
		foreach (var collectionInterface in JavaLibraryConversion._g1939(name))
		{
			Top.ImplementedCollections.Add(collectionInterface);
			if (isExplicit)
				Top.ExplicitCollections.Add(collectionInterface);
			if (!Top.CollectionTypeArguments.ContainsKey(collectionInterface) || isExplicit)
				Top.CollectionTypeArguments[collectionInterface] = collectionInterface == CollectionInterface.Closeable ? "" : genericSuffix;
		}
	}

	private static string LastName(string qualifiedName) => qualifiedName.Substring(qualifiedName.LastIndexOf('.') + 1);

	public string GetName() => Top == null ? "" : Top.Name;
	public string CurrentTypeName() => GetName();

	public ClassType Kind => Top == null ? ClassType.ClassType : Top.Kind;

	/// <summary>Number of open type frames.</summary>
	public int Depth => frames.Count;

	/// <summary>How deep the current type is nested in namespace blocks: a package's block indents each line it converts
	/// by one more unit than the lines still waiting, so members inserted from a converted line's indentation drop one.</summary>
	public int NestingLevel => namespaceName.Length > 0 ? 1 : 0;

	/// <summary>Namespace and type names down to the current type, joined with '.'.</summary>
	public string FullName
	{
		get
		{
			var parts = new List<string>();
			if (namespaceName.Length > 0)
				parts.Add(namespaceName);
			foreach (var frame in frames)
				parts.Add(frame.Name);
			return string.Join(".", parts);
		}
	}

	/// <summary>The enclosing types, innermost first: the n-th is reached through n outer instances.</summary>
	public List<string> EnclosingNames
	{
		get
		{
			var names = new List<string>();
			for (var i = frames.Count - 2; i >= 0; i--)
				names.Add(frames[i].Name);
			return names;
		}
	}

	public int GenericParameterCount => Top == null ? 0 : Top.TypeParameters.Count;
	public List<string> ClassTypeParameters => Top == null ? new List<string>() : Top.TypeParameters;
	public List<string> MethodTypeParameters => methodTypeParameters;

	public void AddGenericParameter(string name)
	{
		if (!methodTypeParameters.Contains(name))
			methodTypeParameters.Add(name);
		if (Top != null && Top.TypeParameters.Contains(name))
			PendingRename = name + "=" + name + "1";
	}

	/// <summary>The implemented interface names (with type arguments) of the current type; method headers get their Implements clauses from them.</summary>
	public List<string> TypeParameterNames => Top == null ? new List<string>() : Top.InterfaceNames;

	public List<BaseTypeReference> Interfaces => Top?.Interfaces;
	public HashSet<CollectionInterface> ImplementedCollections => Top == null ? new HashSet<CollectionInterface>() : Top.ImplementedCollections;
	public HashSet<CollectionInterface> ExplicitCollections => Top == null ? new HashSet<CollectionInterface>() : Top.ExplicitCollections;
	public Dictionary<CollectionInterface, string> CollectionTypeArguments => Top == null ? new Dictionary<CollectionInterface, string>() : Top.CollectionTypeArguments;

	public string BaseTypeName => Top == null ? "" : Top.BaseTypeName;
	public List<string> BaseTypeArguments => Top == null ? new List<string>() : Top.BaseTypeArguments;

	/// <summary>The members of the base classes, nearest first, as the symbol passes found them.</summary>
	public List<MemberSymbol> BaseClassMembers => SymbolTable.Current.FindType(FullName, GenericParameterCount)?.BaseClassMembers;

	/// <summary>The fields of the base classes (a field of the same name is Shadows).</summary>
	public List<MemberSymbol> KnownFields => BaseClassMembers?.FindAll(member => member.Kind == MemberKind.PrivateField || member.Kind == MemberKind.NonPrivateField);

	/// <summary>The nearest enclosing type that is private or protected ("" if none): members of types inside it are Friend at most.</summary>
	public string RestrictedOuterType
	{
		get
		{
			for (var depth = frames.Count - 1; depth > 0; depth--)
			{
				var name = namespaceName;
				for (var i = 0; i < depth; i++)
					name = name.Length == 0 ? frames[i].Name : name + "." + frames[i].Name;
				var type = SymbolTable.Current.FindType(name);
				if (type != null && (type.Modifiers.Contains("private") || type.Modifiers.Contains("protected")))
					return frames[depth - 1].Name;
			}
			return "";
		}
	}

	public bool IsAnonymousClass => Top != null && Top.IsAnonymous;

	/// <summary>A non-static type nested in another type: its instances need the enclosing instance.</summary>
	public bool IsInnerClass => frames.Count > 1 && !Top.IsStatic && Top.Kind == ClassType.ClassType && frames[frames.Count - 2].Kind == ClassType.ClassType;

	/// <summary>Java 'final' classes (NotInheritable); anonymous classes are final too.</summary>
	public bool IsFinalClass => Top != null && (Top.IsFinal || Top.IsAnonymous);

	public string OuterTypeName => frames.Count > 1 ? frames[frames.Count - 2].Name : "";

	public string OuterTypeGenericSuffix => frames.Count > 1 ? GenericParameters.Format(frames[frames.Count - 2].TypeParameters) : "";

	/// <summary>A method type parameter named like a type parameter of its class is renamed in the method ("T" -> "T1"), as "old=new"; "" if none.</summary>
	public string PendingRename { get; private set; } = "";

	public void SetLeadingComments(string comments) => leadingComments = comments ?? "";

	public void ResetMethod()
	{
		methodTypeParameters.Clear();
		PendingRename = "";
		leadingComments = "";
	}

	// names of the obfuscated copy (symbol table, instance initializers)
	public string _g2407 => GetName();
	public string _g2399 => FullName;
	public List<string> Copyright_LorriVik_g2406 => EnclosingNames;
	public string _g2427 => OuterTypeName;
	public string Copyright_LorriVik_g3706 => BaseTypeName;
	public List<string> _g2388 => ClassTypeParameters;
	public List<string> _g2378 => MethodTypeParameters;
	// the namespace qualifier of the current type's names ("pkg." or "")
	public string Copyright_LorriVik_g2401 => namespaceName.Length > 0 ? namespaceName + "." : "";
	// the current type as code outside it names it: its enclosing types and its own name ("Outer.Inner")
	public string _g2398() => string.Join(".", frames.ConvertAll(frame => frame.Name));
	// ImportedMember's name for the base type (its members are qualified like the class's own)
	public string ModuleName => BaseTypeName;
}
