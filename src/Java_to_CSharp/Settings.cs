// Conversion settings JavaLanguage reads.
internal class Settings
{
	public static Settings Current { get; } = new Settings();

	// the target's name of Java's long type
	public string GetLongTypeName() => App.IsVB ? JavaToVBConverter.TypeConverter.ConvertTypeName("long") : "long";
}
