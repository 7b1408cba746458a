
using System;
using System.Collections.Generic;

// How an argument is passed to a parameter of a user method (the method records, _g3725.cs). Java widens a char
// to an integral parameter; VB does not convert a Char to a number, so a char literal is passed through AscW.
internal sealed class ArgumentConverter
{
	private static readonly HashSet<string> IntegralTypes = new HashSet<string> { "int", "long", "short", "byte", "Integer", "Long", "Short", "Byte", "SByte", "System.Int32", "System.Int64", "System.Int16", "System.Byte", "System.SByte" };

	private readonly string parameterType;
	private readonly string parameterTypeArguments;

	// typeArguments: the call's type arguments, which stand in for the method's type parameters
	public ArgumentConverter(string parameterType, string parameterTypeArguments, string typeArguments)
	{
		this.parameterType = parameterType;
		this.parameterTypeArguments = parameterTypeArguments;
	}

	public bool TryConvert(ref string argument)
	{
		string text = argument.Trim();
		if (parameterTypeArguments.Length > 0 || !IntegralTypes.Contains(parameterType) || !LineText.IsCharLiteral(text))
			return false;
		argument = "AscW(" + text + ")";
		return true;
	}

	public bool _g3823(ref string argument) => TryConvert(ref argument);
}

internal sealed partial class ArgumentInfo
{
	// the converter for the argument a call passes to this parameter
	public ArgumentConverter _g3650(string qualifier, string typeArguments) => new ArgumentConverter(TypeName, GenericArguments, typeArguments);
}
