// The snippet conversion job that the snippet controller _g3718 hands to ConversionRunner: one source text through
// Converter.Convert (isSample: a built-in sample, which the line limit exempts).
internal class _g3497 : ConversionProcessor
{
    private readonly string code;
    private readonly bool isSample;
    private readonly string fileName;

    public _g3497(string code, bool isSample, string fileName)
    {
        this.code = code;
        this.isSample = isSample;
        this.fileName = fileName;
    }

    public string Copyright_LorriVik_g3501 { get; private set; } = "";

    public override int TotalFilesCountForProgress => 1;

    public override void Process()
    {
        Copyright_LorriVik_g3501 = JavaToVBConverter.Converter.Convert(code, isSample, fileName);
    }
}
