using Converter_Java.Program_Files.Main.Coding;
using Xunit;

public class VersionInfoTests
{
	// The support page names the build date after the product's current version, or in an older form on its own.
	[Theory]
	[InlineData("<p>The current version of <b>Other</b> is 1.0. The latest build is 2001-01-01.</p><p>The current version of <b>Java to VB Converter</b> is 3.3. The latest build is 2026-12-01.</p>")]
	[InlineData("<p>The latest build date for <b>Java to VB Converter</b> is 2026-12-01.</p>")]
	public void TheBuildDateIsFoundAfterTheProductsMarker(string page)
	{
		int versionIndex = VersionInfo.FindCurrentVersion(page, App.ProductName);
		int start = VersionInfo.FindBuildDateOffset(page, App.ProductName, versionIndex);
		Assert.Equal("2026-12-01", page.Substring(start, page.IndexOf('.', start) - start));
	}
}
