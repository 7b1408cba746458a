global using TangibleSettings = TorbeLio;
global using DorbevoSettings = TorbeLio;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The program's one settings store: key/value pairs kept in a file in the user's application-data folder.
/// </summary>
internal static class TorbeLio
{
	private const string SettingsFileName = "settings.txt";
	private static readonly object _lock = new object();
	private static string _folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Java to VB Converter");
	private static Dictionary<string, string> _settings;

	/// <summary>
	/// The folder holding the settings file and the program's other data files; setting it reloads the settings from there.
	/// </summary>
	public static string _g2949
	{
		get
		{
			Directory.CreateDirectory(_folder);
			return _folder;
		}
		set
		{
			lock (_lock)
			{
				_folder = value;
				_settings = null;
			}
		}
	}

	private static string SettingsPath => Path.Combine(_g2949, SettingsFileName);

	private static Dictionary<string, string> Settings
	{
		get
		{
			if (_settings == null)
			{
				_settings = new Dictionary<string, string>();
				if (File.Exists(SettingsPath))
				{
					foreach (string line in File.ReadAllLines(SettingsPath, Encoding.UTF8))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0)
							_settings[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				}
			}
			return _settings;
		}
	}

	private static string Escape(string text) => text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

	private static string Unescape(string text)
	{
		StringBuilder result = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '\\' && i + 1 < text.Length)
			{
				i++;
				result.Append(text[i] == 't' ? '\t' : text[i] == 'r' ? '\r' : text[i] == 'n' ? '\n' : text[i]);
			}
			else
				result.Append(text[i]);
		}
		return result.ToString();
	}

	private static void Save()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> setting in Settings)
			lines.Add(Escape(setting.Key) + "\t" + Escape(setting.Value));
		File.WriteAllLines(SettingsPath, lines, Encoding.UTF8);
	}

	public static string GetStringSetting(string key, string defaultValue)
	{
		lock (_lock)
			return Settings.TryGetValue(key, out string value) ? value : defaultValue;
	}

	public static void SetStringSetting(string key, string value)
	{
		lock (_lock)
		{
			Settings[key] = value ?? "";
			Save();
		}
	}

	public static void RemoveSetting(string key)
	{
		lock (_lock)
		{
			if (Settings.Remove(key))
				Save();
		}
	}

	public static bool GetBooleanSetting(string key, bool defaultValue) => bool.TryParse(GetStringSetting(key, ""), out bool value) ? value : defaultValue;

	public static void SetBooleanSetting(string key, bool value) => SetStringSetting(key, value.ToString());

	public static int Copyright_LorriVik_g2871(string key, int defaultValue) => int.TryParse(GetStringSetting(key, ""), out int value) ? value : defaultValue;

	public static void _g2877(string key, int value) => SetStringSetting(key, value.ToString());

	public static string GetSetting(string key, string defaultValue) => GetStringSetting(key, defaultValue);
	public static bool GetSetting(string key, bool defaultValue) => GetBooleanSetting(key, defaultValue);
	public static void SetSetting(string key, string value) => SetStringSetting(key, value);
	public static void SetSetting(string key, bool value) => SetBooleanSetting(key, value);
	public static string _g2869(string key, string defaultValue) => GetStringSetting(key, defaultValue);
	public static void _g2875(string key, string value) => SetStringSetting(key, value);
	public static bool _g2870(string key, bool defaultValue) => GetBooleanSetting(key, defaultValue);
	public static void Copyright_LorriVik_g2876(string key, bool value) => SetBooleanSetting(key, value);
	public static string ReadSetting(string key, string defaultValue) => GetStringSetting(key, defaultValue);
	public static bool ReadBooleanSetting(string key, bool defaultValue) => GetBooleanSetting(key, defaultValue);
	public static void WriteBooleanSetting(string key, bool value) => SetBooleanSetting(key, value);
	public static void DeleteSetting(string key) => RemoveSetting(key);

	/// <summary>
	/// Reads a setting stored as one of the names in 'values'; an unknown name reads as the default name.
	/// </summary>
	public static T ReadSetting<T>(string key, string defaultName, Dictionary<string, T> values) => values.TryGetValue(GetStringSetting(key, defaultName), out T value) ? value : values[defaultName];

	public static void WriteSetting<T>(string key, T value) => SetStringSetting(key, value.ToString());

	private const string OmitTypesKey = "omit_types";

	/// <summary>
	/// The fully qualified types the user chose to leave unconverted.
	/// </summary>
	public static List<string> _omitTypes
	{
		get => new List<string>(GetStringSetting(OmitTypesKey, "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
		set => SetStringSetting(OmitTypesKey, string.Join(";", value));
	}

	private const string CustomReplacementsKey = "custom_replacements";

	/// <summary>
	/// Applies the user's replacements to a converted line: one per line of the setting, the text to find and its replacement separated by a tab.
	/// </summary>
	public static void ApplyCustomReplacements(ref string line)
	{
		foreach (string replacement in GetStringSetting(CustomReplacementsKey, "").Split('\n'))
		{
			int tab = replacement.IndexOf('\t');
			if (tab > 0)
				line = line.Replace(replacement.Substring(0, tab), replacement.Substring(tab + 1));
		}
	}

	private const string ConversionHistoryKey = "folder_conversion_history";

	/// <summary>
	/// Records a finished folder conversion in the conversion history.
	/// </summary>
	public static void _g2849(string sourceFolder, string targetFolder, int toDoCount, int warningCount, int noteCount)
	{
		string entry = string.Join("\t", DateTime.Now.ToString("s"), sourceFolder, targetFolder, toDoCount.ToString(), warningCount.ToString(), noteCount.ToString());
		string history = GetStringSetting(ConversionHistoryKey, "");
		SetStringSetting(ConversionHistoryKey, history.Length == 0 ? entry : history + "\n" + entry);
	}
}
