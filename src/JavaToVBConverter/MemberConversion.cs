global using MethodSignature = InferredType;
using System.Collections.Generic;
using System.Text;
using JavaToVBConverter;

/// <summary>The names the stage 2 passes use for the declaration and statement conversions of Util.</summary>
internal static class MemberConversion
{
	public static void PrepareLine(ref string line) => Util.ConvertGenerics(ref line);

	public static void ConvertStatement(ref string line) => Util.ReplaceKeywords(ref line);

	public static void ConvertMethodHeader(ref string line, out BlockKind blockKind, string typeName, bool isInterface, out string returnType, List<string> implementedInterfaces,
	                                       bool registerParameters, out string methodName, bool isOverride, out bool isSynchronized, out int parameterCount, out ReturnTypeInfo returnTypeInfo) =>
		Util.ConvertMethodHeader(ref line, out blockKind, typeName, isInterface, out returnType, implementedInterfaces, registerParameters, out methodName, isOverride, out isSynchronized,
			out parameterCount, out returnTypeInfo);

	public static void RegisterMethodBlock(ref string line, string methodName, BlockKind blockKind) => Util.AddOverloadsModifier(ref line, methodName, blockKind);

	// a header gets Friend where ConvertMethodHeader left it without access, but for a Shared constructor (a Java static initializer),
	// which ConvertMethodHeader leaves so on purpose: VB takes no access modifier on one
	public static void ConvertModifiers(ref string line, bool addFriend) =>
		Util.ConvertAccessModifiers(ref line, addFriend && !line.Trim().StartsWith(VBKeywords.Shared + " " + VBKeywords.Sub + " " + VBKeywords.New + "(", System.StringComparison.Ordinal));

	public static void ConvertDelegateModifiers(ref string line, bool addFriend) => Util.ConvertAccessModifiers(ref line, addFriend);

	public static void ConvertFieldDeclaration(ref string line, string typeName, bool prescan, List<MemberSymbol> baseFields, List<string> lines, string fileName, out bool isTransient,
	                                           Dictionary<string, string> typeAliases, Dictionary<string, string> memberAliases) =>
		Util.ConvertFieldDeclaration(ref line, typeName, prescan, baseFields, lines, fileName, out isTransient, typeAliases, memberAliases);

	public static string ConvertParameters(string parameterText, bool registerVariables, out int count, string methodName, bool isFunction, out string typeParameters, List<string> signatureParts,
	                                       bool isConstructor) =>
		Util.ConvertParameterList(parameterText, registerVariables, out count, methodName, isFunction, out typeParameters, signatureParts, isConstructor, false, 0);

	public static void ConvertVariableDeclaration(ref string line, ConversionPasses.ConversionState state, List<string> lines, ref int index) => Util.ConvertLocalDeclaration(ref line, state, lines, ref index);

	public static void ConvertCatch(ref string line, int depth) => Util.ConvertCatchHeader(ref line, depth);

	public static void ConvertSynchronized(ref string line) => Util.ConvertSynchronized(ref line);

	public static void ConvertCastExpressions(ref string line) => Util.ConvertCastFunctions(ref line);

	public static void ConvertEqualityChecks(ref string line) => Util.ConvertNothingAndMeReferences(ref line);

	public static void ConvertArrayCreation(ref string line) => Util.ConvertObjectCreations(ref line);

	public static void ConvertConditionalExpressions(ref string line) => Util.ConvertInstanceOf(ref line, null, null, -1, null);

	public static void ConvertLambdaBlocks(ref string line, LineClassification kind, StringBuilder output, List<string> lines, ref int index, out bool startsBlock) =>
		Util.ConvertOperators(ref line, kind, output, lines, ref index, out startsBlock);

	public static void ConvertForLoop(ref string line, List<string> lines, int index, int depth, bool checkBound, out string counter, out bool convertToWhile, out string renamedCounter) =>
		Util.ConvertForToForNext(ref line, lines, index, depth, checkBound, out counter, out convertToWhile, out renamedCounter);

	public static void ConvertForToWhile(ref string line, StringBuilder output, int depth, ConversionPasses.ConversionState state, out string updateStatements) =>
		Util.ConvertForToWhile(ref line, output, depth, state, out updateStatements);

	public static void ConvertForEach(ref string line, int depth, out string variableName, out string renamedVariable) =>
		Util.ConvertForEachHeader(ref line, depth, out variableName, out renamedVariable);

	public static void ClassifyBraces(ref string line, Stack<Block> blocks, out bool isBraceLine, ref bool startsTry, ref bool startsFinally, ref bool startsElse, ref bool startsDo,
	                                  ref bool openBraceAlone, ref bool closingBraceAlone, ref bool switchBreak, ref bool isContinue) =>
		Util.ConvertSimpleStatement(ref line, false, blocks, out isBraceLine, out startsTry, out startsFinally, out startsElse, out startsDo, out openBraceAlone, out closingBraceAlone,
			out switchBreak, out isContinue);
}
