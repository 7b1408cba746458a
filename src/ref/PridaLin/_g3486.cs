public class SnippetConverter
{
    public string ConvertedCode { get; private set; } = "";

    private readonly string _code;
    private readonly bool _snippetOption;
    private readonly string _sourceName;

    public SnippetConverter(string code, bool snippetOption, string sourceName)
    {
        this._code = code;
        this._snippetOption = snippetOption;
        this._sourceName = sourceName;
    }

    public void Convert()
    {
        _g124._g125 = _g124.Copyright_LorriVik_g126;
        var code = _g1669.Copyright_LorriVik_g1676(_code, out _, true, _snippetOption, _sourceName, false);
        _g124._g125 = _g124._g127;
        if (App._g69)
            return;

        if (code.Length > 0)
        {
            var codeFlag = _g1720._g1725(code);
            _g1720.Copyright_LorriVik_g1726(code, _g1717.TypesAndStaticMembers, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            _g1720.Copyright_LorriVik_g1726(code, _g1717.BaseClasses, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            _g1720.Copyright_LorriVik_g1726(code, _g1717.Members, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            _g1720.Copyright_LorriVik_g1726(code, _g1717.BaseInterfaceMembers, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            _g1720.Copyright_LorriVik_g1726(code, _g1717.BaseClassMembers, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            code = Copyright_LorriVik_g3651._g3669(code, false, false, codeFlag, _sourceName);
            if (App._g69)
                return;

            code = Copyright_LorriVik_g3651._g3670(code, _sourceName, _snippetOption).TrimStart('\n', '\r').TrimEnd();
            if (App._g69)
                return;

            _g3617._g3628(ref code);

            ConvertedCode = code;
        }
    }
}
