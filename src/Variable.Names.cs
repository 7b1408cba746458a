global using JavaType = Variable;
global using JavaTypeArguments = ConversionObject;

// ConversionUtility's (Methods14.cs) name for a Variable's member conversion.
internal partial class Variable
{
	public void tryConvertVariableDeclaration(ref string line, string context, ref int start, ref int end, string castExpression) => Replace(ref line, context, ref start, ref end, castExpression);
}
