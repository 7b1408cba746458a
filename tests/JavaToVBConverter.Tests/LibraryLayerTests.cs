using Xunit;

public class LibraryLayerTests
{
	[Fact]
	public void JavaTypeNamesMapToDotNet()
	{
		Assert.Equal("Integer", _g3857._g3863("int"));
		Assert.Equal("System.Collections.Generic.List", _g3857._g3863("java.util.ArrayList"));
		Assert.Equal("System.Collections.Generic.KeyValuePair", _g3857._g3863("Map.Entry"));
		Assert.Equal("System.DateTime", _g3857._g3863("java.util.@Date"));
		Assert.Equal("MyList", _g3857._g3863("MyList"));
	}

	[Fact]
	public void DeclarationSplitsIntoTypeArgumentsArrayAndRest()
	{
		Assert.True(JavaToVBConverter.TypeConverter.SplitDeclaration("java.util.List<String> [] names = x", out string type, out string converted, out string arguments, out string array, out string rest));
		Assert.Equal(new[] { "java.util.List", "System.Collections.Generic.IList", "<String>", "[]", " names = x" }, new[] { type, converted, arguments, array, rest });
		Assert.False(JavaToVBConverter.TypeConverter.SplitDeclaration("f(x)", out _, out _, out _, out _, out _));
	}
}
