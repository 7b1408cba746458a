using System.Collections.Generic;

// The symbol table's local-variable list (SymbolTable.Members.cs): Copyright_LorriVik_g2481 is the block depth a local was declared at.
internal static partial class _g354
{
    // the block at depth ends: its locals and those of the blocks inside it go out of scope
    public static void _g379(int depth, List<ImportedMember> locals)
    {
        locals.RemoveAll(local => local.Copyright_LorriVik_g2481 >= depth);
    }

    // a local declared again under the same name replaces the earlier one
    public static void _g385(string name, List<ImportedMember> locals)
    {
        locals.RemoveAll(local => local.Copyright_LorriVik_g506 == name);
    }
}
