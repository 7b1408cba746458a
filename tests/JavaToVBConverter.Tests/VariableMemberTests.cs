using System.Collections.Generic;
using Xunit;

public class VariableMemberTests : System.IDisposable
{
	public void Dispose() => SymbolTable.Current.Reset();

	[Fact]
	public void TypeArgumentsAndCastSuffixesChangeForm()
	{
		string typeArguments = "<String, List<Integer>[]>";
		TypeArgumentConversion.Convert(ref typeArguments, false);
		Assert.Equal("(Of String, System.Collections.Generic.IList(Of Integer)())", typeArguments);
		typeArguments = "<? extends Number, ?>";
		TypeArgumentConversion.Convert(ref typeArguments, true);
		Assert.Equal("(Of Number, Object)", typeArguments);

		string castArguments = "(Of String, List(Of Integer))", arraySuffix = "(,)";
		CastFunctions.AdjustSuffixes(ref castArguments, ref arraySuffix);
		Assert.Equal(("<String, List<Integer>>", "[,]"), (castArguments, arraySuffix));
	}

	[Fact]
	public void MembersRenamedInDotNetAreReplacedAtTheExpressionEnd()
	{
		var replacements = new List<MemberReplacementInfo> { new MemberReplacementInfo("getName", "Name", 0, true), new MemberReplacementInfo("get", "GetValue", 1, false) };
		string line = "x = f.getName() + f.get(o, p) + f.get(o)";
		int start = 4, end = 5;
		Assert.True(MemberReplacements.TryReplace(ref line, replacements, "f", ref start, ref end, out MemberReplacementInfo replaced));
		Assert.Equal(("x = f.Name + f.get(o, p) + f.get(o)", "Name"), (line, replaced.NetName));
		start = end = line.IndexOf(".get(");
		Assert.False(MemberReplacements.TryReplace(ref line, replacements, "f", ref start, ref end, out _));
		start = end = line.LastIndexOf(".get(");
		Assert.True(MemberReplacements.TryReplace(ref line, replacements, "f", ref start, ref end, out _));
		Assert.EndsWith("f.GetValue(o)", line);
	}

	[Fact]
	public void UserClassesKnowTheirTypeParametersAndTheTypesTheyImplement()
	{
		string code = "package p;\ninterface Shape extends Comparable<Shape> { }\nclass Base { }\nclass Box<K, V extends Shape> extends Base implements Shape { }\n";
		foreach (ConversionPass pass in new[] { ConversionPass.TypesAndStaticMembers, ConversionPass.BaseClasses, ConversionPass.Members })
			extraPartExtraction.HandleUnsupportedComments(code, pass, false, "Box.java", "");

		Assert.Equal(new[] { "K", "V" }, SymbolTable.Current.FindType("p.Box").TypeParameters);
		var related = new HashSet<BaseTypeReference>();
		ConversionData.Classes.CollectRelatedTypes("Box", 2, related);
		Assert.Equal(new[] { "Base", "Shape", "Comparable" }, new List<BaseTypeReference>(related).ConvertAll(type => type.Name));
	}

	[Fact]
	public void StageOneGivesLibraryTypesTheirDotNetNamesAndConvertsTheMembersOfFields()
	{
		string conversion = App.CurrentConversion;
		App.CurrentConversion = App.JavaToCSharpConversion;
		try
		{
			string code = JavaParser.ProcessCode("class Foo\r\n{\r\n\tprivate java.util.HashMap<String, Integer> counts;\r\n\tint size(java.io.BufferedWriter bw)\r\n\t{\r\n" +
				"\t\tbw.write(chars, 0, 2);\r\n\t\treturn counts.size();\r\n\t}\r\n}", out _, true, false, "Foo.java", false);

			Assert.Contains("private System.Collections.Generic.Dictionary<String, Integer> counts;", code);
			Assert.Contains("return counts.Count;", code);
			Assert.Contains("bw.Write(chars, 0, 2);", code);
		}
		finally
		{
			App.CurrentConversion = conversion;
		}
	}

	[Fact]
	public void ForLoopBoundsOfLiteralsAreComputed()
	{
		JavaToVBConverter.Form1.ConvertSynchronously = true;
		try
		{
			string converted = JavaToVBConverter.Converter.Convert("void f()\r\n{\r\n\tfor (int j = 1; j < 9; j++)\r\n\t\tcode;\r\n\tfor (int j = 9; j > 0; j -= 2)\r\n\t\tcode;\r\n}", true, "");

			Assert.Contains("For j As Integer = 1 To 8", converted);
			Assert.Contains("For j As Integer = 9 To 1 Step -2", converted);
		}
		finally
		{
			JavaToVBConverter.Form1.ConvertSynchronously = false;
		}
	}
}
