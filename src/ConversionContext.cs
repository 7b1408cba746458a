// What the code being converted declares, as the library conversions ask about it.
internal static partial class ConversionContext
{
    public static readonly DeclaredNameSet DeclaredNames = new DeclaredNameSet();

    internal class DeclaredNameSet
    {
        // Does a type of the converted code declare a member of this name?
        public bool IsDeclared(string name) => SymbolTable.Current._g2658(name);
    }
}
