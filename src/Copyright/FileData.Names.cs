
// FileData under the names of the obfuscated folder job (member numbers follow the declaration order)
internal partial class FileData
{
	public System.Text.Encoding _g498 => FileEncoding;
	public string _g499 => FullPath;
	public string _g500 => FileName;
	public string Copyright_LorriVik_g501 => RelativePath;
	public string _g502 => Converted;
	public void _g503(string converted) => UpdateConverted(converted);
}
