using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The fonts chosen for the original and converted code, kept in the settings store.
/// </summary>
internal static class FontSettings
{
	private const string OriginalCodeFontKey = "original_code_font";
	private const string ConvertedCodeFontKey = "converted_code_font";

	// null if none was chosen
	public static Font OriginalCodeFont => ReadFont(OriginalCodeFontKey);
	public static Font ConvertedCodeFont => ReadFont(ConvertedCodeFontKey);

	public static void SaveOriginalCodeFont(Font font) => TorbeLio.SetStringSetting(OriginalCodeFontKey, new FontConverter().ConvertToInvariantString(font));
	public static void SaveConvertedCodeFont(Font font) => TorbeLio.SetStringSetting(ConvertedCodeFontKey, new FontConverter().ConvertToInvariantString(font));

	/// <summary>
	/// Lets the user choose a font, starting from the current one; null if cancelled.
	/// </summary>
	public static Font SelectFont(Font current, IWin32Window owner)
	{
		using (var dialog = new FontDialog { Font = current })
			return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.Font : null;
	}

	private static Font ReadFont(string key)
	{
		string text = TorbeLio.GetStringSetting(key, "");
		return text.Length == 0 ? null : (Font)new FontConverter().ConvertFromInvariantString(text);
	}
}
