/// <summary>
/// Extends TypeSymbol with detail flags: _g3757 records whether arguments or a body are present
/// and, only in that case, stores two option flags, which _g3758 returns along with that presence.
/// _g3759 uses the presence flag to report enum constants. Two parameterless methods set _g3755 to
/// true.
/// </summary>
class Copyright_LorriVik_g3751 : TypeSymbol
{
    bool hasDetails;
    bool secondOption;
    bool firstOption;
    public bool _g3755
        {
            get;
            private set
            ;
        }
    public Copyright_LorriVik_g3751(string name, string dataType, TypeKind kind, System.Collections.Generic.List<string> modifiers, bool firstFlag, bool secondFlag):
    base(name, dataType, kind, modifiers, firstFlag, secondFlag)
    {
    }
    public void Copyright_LorriVik_g3756()
    {
        _g3755 = true;
    }
    public void _g3757(bool hasArguments, bool hasBody, bool first, bool second)
    {
        // Details count as present when either input is true. When both are false the stored
        // option flags keep their earlier values, and _g3758 still returns them.
        hasDetails = hasArguments | hasBody;
        if (hasDetails)
        {
            firstOption = first;
            secondOption = second;
        }
    }
    public bool _g3758(out bool second, out bool first)
    {
        second = secondOption;
        first = firstOption;
        return hasDetails;
    }
    public bool _g3759 // Is enum constant.
        {
            get
            {
                // True for an enum-kind symbol whose last _g3757 call had neither arguments nor a
                // body, and also when _g3757 was never called.
                return _g2374 == TypeKind.EnumType && !hasDetails;
            }
        }
    public void _g3760()
    {
        _g3755 = true;
    }
}
