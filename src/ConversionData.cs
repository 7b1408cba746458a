using System.Collections.Generic;

// Variable's (Utility.cs) view of the user classes the symbol passes found: a class, and the types it extends or implements.
internal sealed class ConversionData
{
	public static readonly ConversionData Classes = new ConversionData();

	public bool TryGetClass(string name, int arity, out ClassInfo classInfo) => SymbolTable.Current.TryFindType(name, arity, out classInfo);

	// The interfaces of the class, and the interfaces those extend, as far as they are user types.
	public void CollectImplementedTypes(string name, int arity, HashSet<TypeReference> implementedTypes)
	{
		ClassInfo classInfo;
		if (!TryGetClass(name, arity, out classInfo))
		{
			return;
		}
		foreach (TypeReference implemented in classInfo.Interfaces)
		{
			if (implementedTypes.Add(implemented))
			{
				CollectImplementedTypes(implemented.Name, implemented.GenericArguments.Count, implementedTypes);
			}
		}
	}

	// The base class and the implemented types of the class.
	public void CollectRelatedTypes(string name, int arity, HashSet<TypeReference> relatedTypes)
	{
		ClassInfo classInfo;
		if (TryGetClass(name, arity, out classInfo) && classInfo.BaseType != null)
		{
			relatedTypes.Add(classInfo.BaseType);
		}
		CollectImplementedTypes(name, arity, relatedTypes);
	}
}
