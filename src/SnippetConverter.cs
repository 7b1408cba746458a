/// <summary>
/// Parses the input code, runs it through a fixed series of conversion passes and stores the result
/// in ConvertedCode, which stays empty until Convert finishes. After the parse and after each later
/// step, App._g69 is checked, and if it is set, Convert returns without storing anything.
/// </summary>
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
        // _g124._g125 is set only around the parse call and then changed to _g124._g127.
        _g124._g125 = _g124.Copyright_LorriVik_g126;
        var code = JavaParser.Copyright_LorriVik_g1676(_code, out _, true, _snippetOption, _sourceName, false);
        _g124._g125 = _g124._g127;
        if (App._g69)
            return;

        // An empty parse result skips every pass, so ConvertedCode stays "".
        if (code.Length > 0)
        {
            // codeFlag is computed once here and reused by every later step.
            var codeFlag = extraPartExtraction._g1725(code);
            extraPartExtraction.Copyright_LorriVik_g1726(code, ConversionPass.TypesAndStaticMembers, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            extraPartExtraction.Copyright_LorriVik_g1726(code, ConversionPass.BaseClasses, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            extraPartExtraction.Copyright_LorriVik_g1726(code, ConversionPass.Members, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            extraPartExtraction.Copyright_LorriVik_g1726(code, ConversionPass.BaseInterfaceMembers, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            extraPartExtraction.Copyright_LorriVik_g1726(code, ConversionPass.BaseClassMembers, codeFlag, _sourceName, "");
            if (App._g69)
                return;

            code = Copyright_LorriVik_g3651._g3669(code, false, false, codeFlag, _sourceName);
            if (App._g69)
                return;

            code = Copyright_LorriVik_g3651._g3670(code, _sourceName, _snippetOption).TrimStart('\n', '\r').TrimEnd();
            if (App._g69)
                return;

            // code is passed by ref, so this call may replace the text before it is stored.
            _g3617._g3628(ref code);

            ConvertedCode = code;
        }
    }
}
