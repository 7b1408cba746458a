namespace JavaToVBConverter
{
	/// <summary>
	/// Samples to be used for demonstration purposes.</summary>
	internal enum Sample
	{
		Annotations,
		AnonymousInnerClasses,
		Arrays,
		Casting,
		Collections,
		Enums,
		FileHandling,
		ForLoops,
		FunctionalInterfaces,
		GenericClasses,
		GenericMethods,
		Inheritance,
		Interfaces,
		LogicalExpressions,
		Switch,
		/// <summary>
		/// EOF is 15, one past Switch, and follows every real sample.
		/// </summary>
		EOF
	}
}
