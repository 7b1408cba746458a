internal static class ConversionUtilities
{
    // The path of a file of the source folder mapped into the converted folder.
    public static string MapConvertedSourceFile(string file, string sourceFolder, string convertedFolder, bool qualified, bool wholeWord, bool caseSensitive) =>
        _g2525._g2567(file, sourceFolder, convertedFolder, qualified, wholeWord, caseSensitive);
}
