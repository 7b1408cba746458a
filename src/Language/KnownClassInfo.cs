global using BigDecimalArithmeticMethodInfo = BigArithmeticMethodInfo;

// A Java library class with a .NET counterpart (KnownClasses fills them).
internal class KnownClassInfo
{
	public readonly string JavaPackage;
	public readonly string JavaClassString;
	public readonly string JavaClassName;
	public readonly string DotNetClassString;

	public KnownClassInfo(string javaPackage, string javaClassString, string javaClassName, string dotNetClassString)
	{
		JavaPackage = javaPackage;
		JavaClassString = javaClassString;
		JavaClassName = javaClassName;
		DotNetClassString = dotNetClassString;
	}

	// the full and the short Java name both stand for this class
	public string GetDotNetName(string javaName) => javaName == JavaClassString || javaName == JavaClassName ? DotNetClassString : "";

	// The class's Java names in the text of generic methods become its .NET name (a short name only where no qualifier precedes it).
	public void UpdateGenericMethods(ref string genericMethodsText)
	{
		genericMethodsText = StringHelper.Replace(genericMethodsText, JavaClassString, DotNetClassString, false, true);
		genericMethodsText = StringHelper.Replace(genericMethodsText, JavaClassName, DotNetClassString, true, true);
	}
}

// A Java generic method known by name (KnownClasses keeps a list of them).
internal class KnownGenericMethodInfo
{
}

// A BigInteger/BigDecimal method that .NET writes as an operator: "x.add(y)" becomes "x + y", "x.negate()" becomes "-x".
internal class BigArithmeticMethodInfo
{
	private readonly string javaMethod;
	private readonly string operatorText;
	private readonly int argumentCount;

	public BigArithmeticMethodInfo(string javaMethod, string operatorText, int argumentCount)
	{
		this.javaMethod = javaMethod;
		this.operatorText = operatorText;
		this.argumentCount = argumentCount;
	}

	public void Convert(ref string text, string expression, ref int startIndex, ref int endIndex) => Convert(ref text, endIndex, expression, ref startIndex, ref endIndex);

	// The call ".method(args)" at dotIndex on the expression from startIndex; endIndex becomes the end of the operator expression.
	public void Convert(ref string text, int dotIndex, string expression, ref int startIndex, ref int endIndex)
	{
		if (!StringHelper.ContainsAt(text, dotIndex, "." + javaMethod + "(", false, false, true))
			return;
		int open = dotIndex + javaMethod.Length + 1;
		int close = Brackets.FindClosing(text, open);
		if (close < 0)
			return;
		string argument = Brackets.GetTextBetween(text, open, close).Trim();
		if ((argument.Length == 0 ? 0 : StringHelper.SplitTopLevel(argument, ',', true).Length) != argumentCount)
			return;
		string operand = Operand(text.Substring(startIndex, dotIndex - startIndex));
		string result = argumentCount == 0 ? operatorText + operand : operand + " " + operatorText + " " + Operand(argument);
		string before = text.Substring(0, startIndex).TrimEnd();
		string after = text.Substring(close + 1).TrimStart();
		if (!(before.Length == 0 || "=(,".IndexOf(before[before.Length - 1]) > -1 || before.EndsWith("return")) || !(after.Length == 0 || ";),".IndexOf(after[0]) > -1))
			result = "(" + result + ")";
		text = text.Substring(0, startIndex) + result + text.Substring(close + 1);
		endIndex = startIndex + result.Length;
	}

	private static string Operand(string text) => ExpressionParser.NeedsParentheses(text) ? "(" + text.Trim() + ")" : text.Trim();
}

// The names KnownClasses calls for what the text helpers hold.
internal static class JavaToCSConverter
{
	public static bool KnownClassesCheckForClassConstructorOrInstanceOfToken(ref string text, int index, string method, string replacement, int argumentCount) => MethodCallConverter.ReplaceMethodName(ref text, index, method, replacement, argumentCount);
}

internal static class BalancedExpressionHelper
{
	public static int FindClosingParen(string text, int openIndex) => Brackets.FindClosing(text, openIndex);
	public static string GetInnerText(string text, int openIndex, int closeIndex) => Brackets.GetTextBetween(text, openIndex, closeIndex);
}

internal static class TokenHelper
{
	public static int IndexOfToken(string text, string token, int start) => LineText.IndexOfWord(text, token, start, true);
}
