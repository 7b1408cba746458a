using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MainWindowDriver;

// Expressions that converted to wrong VB, through the main window's Convert command.
public class ExpressionSlipTests : OwnSettingsFolder
{
	// the converted lines without their indentation, one per line
	private static string Lines(string vb) => string.Join("\n", vb.Split('\n').Select(line => line.Trim()));

	[Fact]
	public void APlusAfterAStringsMemberFollowsTheMembersType()
	{
		string vb = Lines(ConvertInWindow(@"class P
{
	int f(String s, int count)
	{
		int c = s.length() + 1;
		String t = s.substring(s.indexOf(""="") + 1);
		int d = ""abc"".length() + 2;
		int e = s.split("","").length + 1;
		int g = s.charAt(0) + 1;
		String h = ""x"" + count + 1;
		String u = s.trim() + count + 1;
		return c;
	}
}"));

		Assert.Contains("Dim c As Integer = s.Length + 1\n", vb);
		Assert.Contains("Dim t As String = s.Substring(s.IndexOf(\"=\", StringComparison.Ordinal) + 1)\n", vb);
		Assert.Contains("Dim d As Integer = \"abc\".Length + 2\n", vb);
		Assert.Contains("Dim e As Integer = s.Split(\",\", True).Length + 1\n", vb);
		Assert.Contains("Dim g As Integer = AscW(s.Chars(0)) + 1\n", vb);
		Assert.Contains("Dim h As String = \"x\" & count & 1\n", vb);
		Assert.Contains("Dim u As String = s.Trim() & count & 1\n", vb);
	}

	[Fact]
	public void AConditionalWithANullBranchBecomesAnIfBlock()
	{
		string vb = Lines(ConvertInWindow(@"class Q
{
	String clean(String key)
	{
		return key == null ? null : key.trim();
	}

	String orNull(String s)
	{
		String r = s.isEmpty() ? null : s;
		return r;
	}
}"));

		Assert.Contains("If key Is Nothing Then\nReturn Nothing\nElse\nReturn key.Trim()\nEnd If\nEnd Function", vb);
		Assert.Contains("If s.Length = 0 Then\nr = Nothing\nElse\nr = s\nEnd If\nReturn r", vb);
		Assert.DoesNotContain("#", vb);
	}

	// the int parameter of the same name after the long one reads its own type
	[Fact]
	public void AnUnsignedShiftFollowsItsOperandsType()
	{
		string vb = Lines(ConvertInWindow(@"class R
{
	long half(long total)
	{
		return total >>> 1;
	}

	int halfInt(int total)
	{
		return total >>> 1;
	}
}"));

		Assert.Contains("Function half(ByVal total As Long) As Long\nReturn BitConverter.ToInt64(BitConverter.GetBytes(BitConverter.ToUInt64(BitConverter.GetBytes(CLng(total)), 0) >> 1), 0)\n", vb);
		Assert.Contains("Function halfInt(ByVal total As Integer) As Integer\nReturn BitConverter.ToInt32(BitConverter.GetBytes(BitConverter.ToUInt32(BitConverter.GetBytes(CInt(total)), 0) >> 1), 0)\n", vb);
	}

	// a hex literal with the L suffix is a Long: its shift count is not masked to 5 bits
	[Fact]
	public void AnUnsignedShiftOfALongHexLiteralIsALongShift()
	{
		string vb = Lines(ConvertInWindow(@"class H { long f() { return 0x7FFFFFFFL >>> 33; } }"));

		Assert.Contains("BitConverter.GetBytes(CLng(&H7FFFFFFFL)), 0) >> 33), 0)", vb);
	}

	// the final pass divides with the types the main pass found for each method's locals and parameters
	[Fact]
	public void ADivisionOfKnownOperandsNeedsNoWarning()
	{
		string vb = Lines(ConvertInWindow(@"class D1
{
	int half(int a, int b) { return (a + b) / 2; }
	int tens(int score) { int local = score; int x = local / 10; return score / 10; }
	double avg(double sum, int n) { return sum / n; }
}"));

		Assert.Contains("Return (a + b) \\ 2\n", vb);
		Assert.Contains("Dim x As Integer = local \\ 10\nReturn score \\ 10\n", vb);
		Assert.Contains("Return sum / n\n", vb);
		Assert.DoesNotContain("WARNING", vb);
	}

	// the parentheses of a conversion function are its argument, no cast
	[Fact]
	public void ARoundedNumberInAConcatenationStaysOneOperand()
	{
		string vb = Lines(ConvertInWindow(@"class R { void f(double r) { String a = ""v"" + Math.round(r) + ""w""; System.out.println(""v"" + Math.round(r) + ""w""); } }"));

		Assert.Contains("Dim a As String = \"v\" & CLng(Math.Round(r, MidpointRounding.AwayFromZero)) & \"w\"\n", vb);
		Assert.Contains("Console.WriteLine(\"v\" & CLng(Math.Round(r, MidpointRounding.AwayFromZero)) & \"w\")\n", vb);
	}

	[Fact]
	public void NullableEnumsMakeEnumGettersNullableNotNumberGetters()
	{
		RunFromOptionsMenu("Miscellaneous Options...", dialog =>
		{
			Find<CheckBox>(dialog, "chkUseNullableEnumsForInstancesNotConvertedToClasses").Checked = true;
			((Button)dialog.AcceptButton).PerformClick();
		});

		string vb = Lines(ConvertInWindow(@"public class Meter
{
	public enum Mode { ON, OFF }
	private int total;
	private Mode state;
	public int getCount()
	{
		return total;
	}
	public Mode getCurrentMode()
	{
		return state;
	}
}"));

		Assert.Contains("Public Overridable ReadOnly Property Count As Integer\n", vb);
		Assert.Contains("Public Overridable ReadOnly Property CurrentMode As Mode?\n", vb);
	}
}
