using Xunit;

public class AppTests
{
	[Fact]
	public void CommentMarkerAndKeywordsFollowTheCurrentConversion()
	{
		try
		{
			App.CurrentConversion = App.JavaToCSharpConversion;
			Assert.Equal(("//", "//", "new", "null"), (App.CommentPrefix, App.CommentMarker, App.NewKeyword, App.NullKeyword));

			App.Copyright_LorriVik_g1 = App.Copyright_LorriVik_g8;
			Assert.Equal(("'", "'", "New", "Nothing"), (App.CommentPrefix, App.CommentMarker, App.NewKeyword, App.NullKeyword));
		}
		finally
		{
			App.CurrentConversion = App.JavaToVBConversion;
		}
	}

	[Fact]
	public void CancelIsOneFlagUnderAllItsNamesAndResetClearsIt()
	{
		App.CancelRequested = true;
		Assert.True(App._canceled && App._g69 && App._g79 && App.Copyright_LorriVik_g84 && App.IsCancelled && App.Threading.AbortCurrentTask);

		App.Copyright_LorriVik_g86();
		Assert.False(App._canceled || App.Cancelled || App.quit || App._g84);
	}
}
