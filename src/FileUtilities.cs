global using FileReader = FileUtilities;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Reading, writing and finding the files of a folder conversion.
/// </summary>
internal static class FileUtilities
{
	// Converted files are written as UTF-8 with a byte order mark, as Visual Studio writes them.
	public const bool WriteByteOrderMark = true;

	/// <summary>
	/// Reads a file in the encoding its byte order mark names (UTF-8 without one), giving that encoding for writing it back.
	/// </summary>
	public static void ReadAllText(string path, out string text, out Encoding encoding)
	{
		using (StreamReader reader = new StreamReader(path, new UTF8Encoding(false), true))
		{
			text = reader.ReadToEnd();
			encoding = reader.CurrentEncoding;
		}
	}

	public static void ReadAllText(string path, out string text) => ReadAllText(path, out text, out _);

	public static void WriteAllText(string path, string text, Encoding encoding) => File.WriteAllText(path, text, encoding);

	public static void CopyFile(string sourcePath, string targetPath) => File.Copy(sourcePath, targetPath, true);

	/// <summary>
	/// Adds the files matching the pattern in the folder and all its subfolders, in name order.
	/// </summary>
	public static void FindFiles(string folder, string pattern, List<string> files)
	{
		string[] found = Directory.GetFiles(folder, pattern, SearchOption.AllDirectories);
		Array.Sort(found, StringComparer.OrdinalIgnoreCase);
		files.AddRange(found);
	}

	/// <summary>
	/// Mirrors the subfolders of sourceFolder under targetFolder, adding the folders it creates to createdFolders.
	/// The target root is not mirrored when it lies inside the source root.
	/// </summary>
	public static void CreateTargetFolders(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, List<string> createdFolders)
	{
		foreach (string subfolder in Directory.GetDirectories(sourceFolder))
		{
			if (SamePath(subfolder, targetRoot))
				continue;
			string targetSubfolder = Path.Combine(targetFolder, Path.GetFileName(subfolder));
			if (!Directory.Exists(targetSubfolder))
			{
				Directory.CreateDirectory(targetSubfolder);
				createdFolders.Add(targetSubfolder);
			}
			CreateTargetFolders(subfolder, targetSubfolder, sourceRoot, targetRoot, createdFolders);
		}
	}

	/// <summary>
	/// Deletes the created folders that the conversion left empty, innermost first.
	/// </summary>
	public static void RemoveEmptyFolders(string targetFolder, List<string> createdFolders)
	{
		for (int i = createdFolders.Count - 1; i >= 0; i--)
		{
			string folder = createdFolders[i];
			if (Directory.Exists(folder) && Directory.GetFileSystemEntries(folder).Length == 0)
				Directory.Delete(folder);
		}
	}

	public static bool ContainsPath(List<string> paths, string path) => paths.Exists(item => SamePath(item, path));

	private static bool SamePath(string path, string other) =>
		string.Equals(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(other).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
}

// FileUtilities under its obfuscated names
internal static class _g902
{
	public const bool _g910 = FileUtilities.WriteByteOrderMark;
	public static void _g912(string path, out string text, out Encoding encoding) => FileUtilities.ReadAllText(path, out text, out encoding);
	public static void _g913(string path, string text, Encoding encoding) => FileUtilities.WriteAllText(path, text, encoding);
	public static void _g915(string sourcePath, string targetPath) => FileUtilities.CopyFile(sourcePath, targetPath);
	public static void _g917(string folder, string pattern, List<string> files) => FileUtilities.FindFiles(folder, pattern, files);
	public static void _g919(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, List<string> createdFolders) => FileUtilities.CreateTargetFolders(sourceFolder, targetFolder, sourceRoot, targetRoot, createdFolders);
	public static void _g920(string targetFolder, List<string> createdFolders) => FileUtilities.RemoveEmptyFolders(targetFolder, createdFolders);
	public static bool _g927(List<string> paths, string path) => FileUtilities.ContainsPath(paths, path);
}
