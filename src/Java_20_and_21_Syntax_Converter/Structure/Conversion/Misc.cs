using System.Collections.Generic;

internal static class Misc
{
    public static void SearchForFilesWithRemainingMessages(string folder, string pattern, List<string> files) => FileUtilities.FindFiles(folder, pattern, files);
}
