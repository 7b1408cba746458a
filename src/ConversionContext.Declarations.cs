// The declared types of the converted code's variables, for CoreClassMethodConverter.
internal static partial class ConversionContext
{
    public static readonly DeclaredTypeSet Declarations = new DeclaredTypeSet();

    internal class DeclaredTypeSet
    {
        // The .NET type of a local or a field of the current class ("" parts when it is not declared).
        public void GetDeclaredType(string name, out string typeName, out string typeArguments, out string arraySuffix) => SymbolTable.Current.TryGetTargetExpressionType(name, out typeName, out typeArguments, out arraySuffix);
    }
}
