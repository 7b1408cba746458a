using System.Collections.Generic;

// The symbol table's per-conversion records (GlobalMethods is its other version): the fields and methods of
// the user types, by declaring class and by name, and the locals in scope.
internal abstract class _g1824
{
    // locals and parameters in scope, innermost last
    protected readonly List<ImportedMember> Copyright_LorriVik_g2606 = new List<ImportedMember>();

    // fields by declaring class
    protected readonly Dictionary<string, List<ImportedMember>> _g2607 = new Dictionary<string, List<ImportedMember>>();

    // instance fields by name
    protected readonly Dictionary<string, List<ImportedMember>> _g2608 = new Dictionary<string, List<ImportedMember>>();

    // methods and properties by name
    protected readonly Dictionary<string, List<_g3725>> _g2609 = new Dictionary<string, List<_g3725>>();

    // methods and properties by declaring class
    protected readonly Dictionary<string, List<_g3725>> _g2470 = new Dictionary<string, List<_g3725>>();

    protected void Copyright_LorriVik_g1826()
    {
        Copyright_LorriVik_g2606.Clear();
        _g2607.Clear();
        _g2608.Clear();
        _g2609.Clear();
        _g2470.Clear();
    }
}
