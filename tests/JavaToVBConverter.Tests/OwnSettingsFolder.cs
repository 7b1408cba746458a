using System;
using System.IO;

// A test class whose settings are kept in a folder of its own, deleted afterwards; the user's settings folder is set back.
public abstract class OwnSettingsFolder : IDisposable
{
	private readonly string _userFolder = TorbeLio._g2949;
	protected readonly string _folder = Path.Combine(Path.GetTempPath(), "converter-tests-" + Guid.NewGuid().ToString("N"));

	protected OwnSettingsFolder() => TorbeLio._g2949 = _folder;

	public void Dispose()
	{
		TorbeLio._g2949 = _userFolder;
		if (Directory.Exists(_folder))
			Directory.Delete(_folder, true);
	}
}
