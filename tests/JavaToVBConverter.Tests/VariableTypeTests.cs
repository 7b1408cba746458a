using Xunit;

public class VariableTypeTests
{
	[Fact]
	public void ParenthesizedExpressionIsToldFromACallsArguments()
	{
		Assert.True(Types.IsParenthesized("x = (a + b).ToString()", 5, 10));
		Assert.False(Types.IsParenthesized("x = f(a + b).ToString()", 6, 11));
		Assert.False(Types.IsParenthesized("x = (a) + (b)", 5, 12));
	}

	[Fact]
	public void BypassTypeConversionFindsANamespaceOnlyAtAWordStart()
	{
		Assert.Equal(4, CsharpUtil._indexOfLeftTextBoundary("x = System.Math.Abs(mySystem)", "System", 0, true));
		Assert.Equal(-1, CsharpUtil._indexOfLeftTextBoundary("x = mySystem.Value", "System", 0, true));
		Assert.True(CsharpUtil._isSubstringAtIndex("Me.DialogResult = System.Windows.Forms.DialogResult.OK", 17, ".DialogResult =", true, true, true));
	}
}
