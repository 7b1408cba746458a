global using IdentifierReader = Identifiers;
using System.Collections.Generic;
using JavaToVBConverter;

// TypeTransformer's names for the header, statement and expression helpers.
internal static partial class TypeNameParser
{
	public static string GetMethodName(string line) => LineAnalysis.GetMethodName(line);

	/// <summary>The name an enum header declares ("Public Enum Color Implements ..." -> "Color").</summary>
	public static string GetDeclaredTypeName(string line)
	{
		int enumIndex = LineText.IndexOfWord(line, VBKeywords.Enum, 0, true);
		return enumIndex == -1 ? "" : Identifiers.ReadIdentifier(line.Substring(enumIndex + VBKeywords.Enum.Length).TrimStart(), 0);
	}
}

namespace JavaToVBConverter
{
	internal static partial class TypeConverter
	{
		public static void ConvertTypeHeader(ref string header) => TypeReplacements.ReplaceTypes(ref header, true);
	}
}

internal static class ExpressionConverter
{
	public static void ConvertOperators(ref string line) => ConversionUtil.ConvertOperators(ref line);

	public static void ConvertExpression(ref string line, List<string> lines, int index, bool isCharContext) => ConversionUtil.ConvertCasts(ref line, lines, index, isCharContext);

	/// <summary>The expression that starts after index (a base type after "extends").</summary>
	public static string ConvertExpression(string text, int index, OperandOptions options) => ExpressionParser.GetOperandAfter(text, index, options);
}

internal static class StatementAnalyzer
{
	/// <summary>
	/// A line of an enum body: before the ';' that ends the constants, the constants it lists; after it, a member
	/// (isOtherStatement: the caller converts it as such) or another line.
	/// </summary>
	public static void ParseEnumConstantList(ref string line, List<string> lines, int index, out string[] constants, out bool isOtherStatement, out JavaStatementKind kind, bool constantsEnded)
	{
		if (!constantsEnded)
		{
			constants = LineText.SplitOutsideBrackets(line, ',', false);
			isOtherStatement = false;
			kind = JavaStatementKind.Other;
			return;
		}

		constants = new string[0];
		kind = LineAnalysis.Classify(line, BlockHelper.HasOpeningBrace(line, lines, index), TypeContext.Current.GetName());
		isOtherStatement = kind != JavaStatementKind.Other;
	}

	/// <summary>The annotations before an enum constant ("@@" marks them), as VB attributes.</summary>
	public static void ExtractAnnotations(ref string constant, out string attributes, out bool hasOverride, out bool isAnnotationDefinition)
	{
		constant = constant.TrimStart().Substring(1);
		AnonymousTypes.ProcessAnnotations(ref constant, false, true, out attributes, out hasOverride, out isAnnotationDefinition, out _);
	}
}

internal class TypeAnalyzer
{
	public static TypeAnalyzer Instance { get; } = new TypeAnalyzer();

	// an enum constructed with arguments or with constant bodies becomes a class (the symbol table's type record tells)
	public bool IsClassLikeEnum(string qualifiedName, out bool isAbstract, out bool hasStaticInitialization) =>
		SymbolTable.Current.Copyright_LorriVik_g3856(qualifiedName, out isAbstract, out hasStaticInitialization);

	public void RegisterFields(ref string line, string className, bool isDeclaration, ConversionPasses.ConversionState state, List<DeclaredField> fields) =>
		SymbolTable.Current.ReplaceFieldAccess(ref line, className, isDeclaration, state, fields);
}
