using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

#if OnProject
namespace LorriVik_VB
{
#endif
internal static partial class JavaLibraryConversion
{
	public static void ConvertIO(ref string text)
	{
		MemberCallConverter.ConvertToStaticCall(ref text, "mkdirs()", "System.IO.Directory.CreateDirectory", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "mkdirs()", "System.IO.Directory.CreateDirectory", "File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "mkdir()", "System.IO.Directory.CreateDirectory", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "mkdir()", "System.IO.Directory.CreateDirectory", "File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "getName()", "System.IO.Path.GetFileName", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "getName()", "System.IO.Path.GetFileName", "File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "getParent()", "System.IO.Path.GetDirectoryName", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "getParent()", "System.IO.Path.GetDirectoryName", "File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "isFile()", "System.IO.File.Exists", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "isFile()", "System.IO.File.Exists", "File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "isDirectory()", "System.IO.Directory.Exists", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "isDirectory()", "System.IO.Directory.Exists", "File", 1);
		text = StringSupport.replace(text, "java.io.File::isFile", "File::isFile", true, true);
		MemberCallConverter.ConvertToStaticCall(ref text, "list(File::isFile)", "System.IO.Directory.GetFiles", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "list(File::isFile)", "System.IO.Directory.GetFiles", "File", 1);
		text = StringSupport.replace(text, "java.io.File::isDirectory", "File::isDirectory", true, true);
		MemberCallConverter.ConvertToStaticCall(ref text, "list(File::isDirectory)", "System.IO.Directory.GetDirectories", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "list(File::isDirectory)", "System.IO.Directory.GetDirectories", "File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "getAbsolutePath()", "System.IO.Path.GetFullPath", "java.io.File", 1);
		MemberCallConverter.ConvertToStaticCall(ref text, "getAbsolutePath()", "System.IO.Path.GetFullPath", "File", 1);

		var array2D = new List<string>();
		array2D.Add("File");
		array2D.Add("java.io.File");
		foreach (string type in array2D)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int openingParenthesisIndexInsertion = text.IndexOf('(', index);
		        int closingParenthesisIndexInsertion = CSToVBConverter.GetClosingParen(text, openingParenthesisIndexInsertion);
		
		        if (closingParenthesisIndexInsertion != -1 && closingParenthesisIndexInsertion + 1 < text.Length)
		        {
		            bool expressionEndsWithExists = false;
		            bool expressionEndsWithDelete = false;
		            int expressionStart;
		
		            if (StringSupport.startsWithAt(text, closingParenthesisIndexInsertion + 1, ".exists()", false, true, true))
		            {
		                expressionEndsWithExists = true;
		                expressionStart = index;
		            }
		            else if (StringSupport.startsWithAt(text, closingParenthesisIndexInsertion + 1, ").exists()", false, true, true))
		            {
		                expressionEndsWithExists = true;
		                if (StringSupport.previousChar(text, index - 1) != '(')
		                    continue;
		                expressionStart = text.LastIndexOf('(', index);
		            }
		            else if (StringSupport.startsWithAt(text, closingParenthesisIndexInsertion + 1, ".delete()", false, true, true))
		            {
		                expressionEndsWithDelete = true;
		                expressionStart = index;
		            }
		            else
		            {
		                if (!StringSupport.startsWithAt(text, closingParenthesisIndexInsertion + 1, ").delete()", false, true, true))
		                    continue;
		                expressionEndsWithDelete = true;
		                if (StringSupport.previousChar(text, index - 1) != '(')
		                    continue;
		                expressionStart = text.LastIndexOf('(', index);
		            }
		
		            int slashApostropheEnd;
		
		            if (expressionEndsWithExists)
		                slashApostropheEnd = ConverterUtil.IndexOf(text, "exists()", closingParenthesisIndexInsertion) + "exists()".Length;
		            else
		                slashApostropheEnd = ConverterUtil.IndexOf(text, "delete()", closingParenthesisIndexInsertion) + "delete()".Length - 1;
		
		            string fileArg = CSToVBConverter.GetStringBetween(text, openingParenthesisIndexInsertion, closingParenthesisIndexInsertion);
		
		            if ((fileArg.Length > 0) && (StringSupport.split(fileArg, ',', false).Length == 1))
		            {
		                if (expressionEndsWithExists)
		                    text = StringSupport.replace(text, expressionStart, slashApostropheEnd - expressionStart, "System.IO.Directory.Exists(" + fileArg + ") || System.IO.File.Exists(" + fileArg + ")");
		                else if (expressionEndsWithDelete)
		                {
		                    // This isn't exactly equivalent behavior to a delete from Java, since the Java
		                    // code could delete a non-empty folder. But it's a better guess than File.Delete.
		                    if ((text.Substring(0, index).Trim().Length == 0)
		                        || (text.Substring(0, index).Trim() == "("))
		                    {
		                        if (App.ConvertingToVB)
		                        {
		                            if (slashApostropheEnd == (text.Length - 1))
		                                text = text.Substring(0, expressionStart) + "If System.IO.Directory.Exists(" + fileArg + ") Then System.IO.Directory.Delete(" + fileArg + ", True) Else System.IO.File.Delete(" + fileArg + ")";
		                        }
		                        else if (slashApostropheEnd == (text.Length - 2))
		                            text = text.Substring(0, expressionStart) + "if (System.IO.Directory.Exists(" + fileArg + ")) System.IO.Directory.Delete(" + fileArg + ", true); else System.IO.File.Delete(" + fileArg + ");";
		                    }
		                }
		            }
		        }
		    }
		}
		var array = new List<string>();
		array.Add("FileOutputStream");
		array.Add("java.io.FileOutputStream");
		foreach (string type in array)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int parenIndex = text.IndexOf('(', index);
		        int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		        if (secondParenIndex != -1)
		        {
		            string fileArg = CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex);
		
		            if ((fileArg.Length > 0) && (StringSupport.split(fileArg, ',', false).Length == 1))
		            {
		                string fileArgToUse = fileArg;
		                if ((ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " File(") || ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " java.io.File(")))
		                {
		                    int fileOpenParen = fileArgToUse.IndexOf('(');
		                    int fileCloseParen = CSToVBConverter.GetClosingParen(fileArgToUse, fileOpenParen);
		
		                    if (fileCloseParen == (fileArgToUse.Length - 1))
		                        fileArgToUse = CSToVBConverter.GetStringBetween(fileArgToUse, fileOpenParen, fileCloseParen);
		                }
		
		                text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.FileStream(" + fileArgToUse + ", System.IO.FileMode.Create, System.IO.FileAccess.Write)");
		            }
		        }
		    }
		}
		var array1 = new List<string>();
		array1.Add("FileInputStream");
		array1.Add("java.io.FileInputStream");
		foreach (string type in array1)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int parenIndex = text.IndexOf('(', index);
		        int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		        if (secondParenIndex != -1)
		        {
		            string fileArg = CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex);
		            if ((fileArg.Length > 0) && (StringSupport.split(fileArg, ',', false).Length == 1))
		            {
		                string fileArgToUse = fileArg;
		                if ((ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " File(") || ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " java.io.File(")))
		                {
		                    int fileOpenParen = fileArgToUse.IndexOf('(');
		                    int fileCloseParen = CSToVBConverter.GetClosingParen(fileArgToUse, fileOpenParen);
		
		                    if (fileCloseParen == (fileArgToUse.Length - 1))
		                        fileArgToUse = CSToVBConverter.GetStringBetween(fileArgToUse, fileOpenParen, fileCloseParen);
		                }
		
		                text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.FileStream(" + fileArgToUse + ", System.IO.FileMode.Open, System.IO.FileAccess.Read)");
		            }
		        }
		    }
		}
		var array2 = new List<string>();
		array2.Add("BufferedWriter");
		array2.Add("java.io.BufferedWriter");
		foreach (string type in array2)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int parenIndex = text.IndexOf('(', index);
		        int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		        if (secondParenIndex != -1)
		        {
		            string fileArg = CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex);
		
		            if ((fileArg.Length > 0) && (StringSupport.split(fileArg, ',', false).Length == 1))
		            {
		                string fileArgToUse = fileArg;
		
		                if (ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " OutputStreamWriter(")
		                    || ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " java.io.OutputStreamWriter("))
		                {
		                    int fileOpenParen = fileArgToUse.IndexOf('(');
		                    int fileCloseParen = CSToVBConverter.GetClosingParen(fileArgToUse, fileOpenParen);
		
		                    if (fileCloseParen == (fileArgToUse.Length - 1))
		                    {
		                        var args = CSToVBConverter.GetStringBetween(fileArgToUse, fileOpenParen, fileCloseParen);
		                        string[] parts = StringSupport.split(args, ',', false);
		
		                        if (parts.Length == 1)
		                            text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamWriter(" + parts[0].Trim() + ")");
		                        else if (parts.Length == 2)
		                        {
		                            string destFixedArg = parts[0].Trim() + ", " + ConvertEncodingArg(parts[1].Trim());
		
		                            text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamWriter(" + destFixedArg + ")");
		                        }
		                    }
		                }
		                else if (ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " FileWriter(")
		                    || ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " java.io.FileWriter("))
		                {
		                    int fileOpenParen = fileArgToUse.IndexOf('(');
		                    int fileCloseParen = CSToVBConverter.GetClosingParen(fileArgToUse, fileOpenParen);
		
		                    if (fileCloseParen == (fileArgToUse.Length - 1))
		                    {
		                        var args = CSToVBConverter.GetStringBetween(fileArgToUse, fileOpenParen, fileCloseParen);
		                        string[] parts = StringSupport.split(args, ',', false);
		
		                        if (parts.Length == 1)
		                            text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamWriter(" + parts[0].Trim() + ")");
		                    }
		                }
		            }
		        }
		    }
		}
		var array3 = new List<string>();
		array3.Add("OutputStreamWriter");
		array3.Add("java.io.OutputStreamWriter");
		foreach (string type in array3)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int parenIndex = text.IndexOf('(', index);
		        int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		        if (secondParenIndex != -1)
		        {
		            string conArgs = CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex);
		
		            if (conArgs.Length > 0)
		            {
		                string[] parts = StringSupport.split(conArgs, ',', false);
		
		                if (parts.Length == 1)
		                    text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamWriter(" + conArgs + ")");
		                else if (parts.Length == 2)
		                {
		                    string destFixedArg = parts[0].Trim() + ", " + ConvertEncodingArg(parts[1].Trim());
		
		                    text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamWriter(" + destFixedArg + ")");
		                }
		            }
		        }
		    }
		}
		var array4 = new List<string>();
		array4.Add("BufferedReader");
		array4.Add("java.io.BufferedReader");
		foreach (string type in array4)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int parenIndex = text.IndexOf('(', index);
		        int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		        if (secondParenIndex != -1)
		        {
		            string fileArg = CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex);
		
		            if ((fileArg.Length > 0) && (StringSupport.split(fileArg, ',', false).Length == 1))
		            {
		                string fileArgToUse = fileArg;
		
		                if (ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " InputStreamReader(")
		                    || ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " java.io.InputStreamReader("))
		                {
		                    int fileOpenParen = fileArgToUse.IndexOf('(');
		                    int fileCloseParen = CSToVBConverter.GetClosingParen(fileArgToUse, fileOpenParen);
		
		                    if (fileCloseParen == (fileArgToUse.Length - 1))
		                    {
		                        var args = CSToVBConverter.GetStringBetween(fileArgToUse, fileOpenParen, fileCloseParen);
		                        string[] parts = StringSupport.split(args, ',', false);
		
		                        if (parts.Length == 1)
		                            text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamReader(" + parts[0].Trim() + ")");
		                        else if (parts.Length == 2)
		                        {
		                            string encoding = parts[1].Trim();
		                            string fixedEncoding = ConvertEncodingArg(encoding);
		
		                            text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamReader(" + parts[0].Trim() + ", " + fixedEncoding + ")");
		                        }
		                    }
		                }
		                else if ((ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " FileReader(") || ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " java.io.FileReader(")))
		                {
		                    int fileOpenParen = fileArgToUse.IndexOf('(');
		                    int fileCloseParen = CSToVBConverter.GetClosingParen(fileArgToUse, fileOpenParen);
		
		                    if (fileCloseParen == (fileArgToUse.Length - 1))
		                    {
		                        var args = CSToVBConverter.GetStringBetween(fileArgToUse, fileOpenParen, fileCloseParen);
		                        string[] parts = StringSupport.split(args, ',', false);
		
		                        if (parts.Length == 1)
		                            text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamReader(" + parts[0].Trim() + ")");
		                    }
		                }
		            }
		        }
		    }
		}
		var array5 = new List<string>();
		array5.Add("InputStreamReader");
		array5.Add("java.io.InputStreamReader");
		foreach (string type in array5)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int parenIndex = text.IndexOf('(', index);
		        int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		        if (secondParenIndex != -1)
		        {
		            string encArgs = CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex);
		
		            if (encArgs.Length > 0)
		            {
		                string[] parts = StringSupport.split(encArgs, ',', false);
		
		                if (parts.Length == 1)
		                    text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamReader(" + parts[0].Trim() + ")");
		                else if (parts.Length == 2)
		                {
		                    string destFixedArg = parts[0].Trim() + ", " + ConvertEncodingArg(parts[1].Trim());
		
		                    text = StringSupport.replace(text, index, 1 + secondParenIndex - index, CodePair.DeclarationKeyword + " System.IO.StreamReader(" + destFixedArg + ")");
		                }
		            }
		        }
		    }
		}
		var array6 = new List<string>();
		array6.Add("FileReader");
		array6.Add("java.io.FileReader");
		foreach (string type in array6)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int openingParenthesisIndexInsertion = text.IndexOf('(', index);
		        int closingParenthesisIndexInsertion = CSToVBConverter.GetClosingParen(text, openingParenthesisIndexInsertion);
		
		        if (closingParenthesisIndexInsertion != -1)
		        {
		            string fileArg = CSToVBConverter.GetStringBetween(text, openingParenthesisIndexInsertion, closingParenthesisIndexInsertion);
		
		            if ((fileArg.Length > 0) && (StringSupport.split(fileArg, ',', false).Length == 1))
		            {
		                string fileArgToUse = fileArg;
		                if (ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " File(") || ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " java.io.File("))
		                {
		                    int fileOpenParen = fileArgToUse.IndexOf('(');
		                    int fileCloseParen = CSToVBConverter.GetClosingParen(fileArgToUse, fileOpenParen);
		
		                    if (fileCloseParen == (fileArgToUse.Length - 1))
		                        fileArgToUse = CSToVBConverter.GetStringBetween(fileArgToUse, fileOpenParen, fileCloseParen);
		                }
		
		                text = StringSupport.replace(text, index, 1 + closingParenthesisIndexInsertion - index, CodePair.DeclarationKeyword + " System.IO.StreamReader(" + fileArgToUse + ")");
		            }
		        }
		    }
		}
		var array7 = new List<string>();
		array7.Add("FileWriter");
		array7.Add("java.io.FileWriter");
		foreach (string type in array7)
		{
		    int index = -1;
		    while ((index = StringSupport.indexOf(text, CodePair.DeclarationKeyword + ' ' + type + '(', index + 1, true)) > -1)
		    {
		        if (App.CancelledByUser)
		            return;
		
		        int openingParenthesisIndexInsertion = text.IndexOf('(', index);
		        int closingParenthesisIndexInsertion = CSToVBConverter.GetClosingParen(text, openingParenthesisIndexInsertion);
		
		        if (closingParenthesisIndexInsertion != -1)
		        {
		            string fileArg = CSToVBConverter.GetStringBetween(text, openingParenthesisIndexInsertion, closingParenthesisIndexInsertion);
		
		            if ((fileArg.Length > 0) && (StringSupport.split(fileArg, ',', false).Length == 1))
		            {
		                string fileArgToUse = fileArg;
		
		                if (ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " File(") || ConverterUtil.StartsWith(fileArgToUse, CodePair.DeclarationKeyword + " java.io.File("))
		                {
		                    int fileOpenParen = fileArgToUse.IndexOf('(');
		                    int fileCloseParen = CSToVBConverter.GetClosingParen(fileArgToUse, fileOpenParen);
		
		                    if (fileCloseParen == (fileArgToUse.Length - 1))
		                        fileArgToUse = CSToVBConverter.GetStringBetween(fileArgToUse, fileOpenParen, fileCloseParen);
		                }
		
		                text = StringSupport.replace(text, index, 1 + closingParenthesisIndexInsertion - index, CodePair.DeclarationKeyword + " System.IO.StreamWriter(" + fileArgToUse + ")");
		            }
		        }
		    }
		}
	}
	
	private static string ConvertEncodingArg(string encodingArg)
	{
		if (StringSupport.isQuotedString(encodingArg))
		{
		    string quoted = encodingArg;
		    switch (quoted.Substring(1, quoted.Length - 2))
		    {
		        case "utf8":
		        case "UTF8":
		        case "utf-8":
		        case "UTF-8":
		            return "System.Text.Encoding.UTF8";
		        case "unicode":
		        case "Unicode":
		        case "UNICODE":
		            return "System.Text.Encoding.Unicode";
		        case "utf-32":
		        case "UTF-32":
		        case "utf32":
		        case "UTF32":
		            return "System.Text.Encoding.UTF32";
		        case "us-ascii":
		        case "US-ASCII":
		        case "ascii":
		        case "ASCII":
		            return "System.Text.Encoding.ASCII";
		        case "utf-7":
		        case "UTF-7":
		        case "utf7":
		        case "UTF7":
		            return "System.Text.Encoding.UTF7";
		        default:
		            return encodingArg;
		    }
		}
		
		if (ConverterUtil.EndsWith(encodingArg, ".US_ASCII"))
		    return "System.Text.Encoding.ASCII";
		
		if (ConverterUtil.EndsWith(encodingArg, ".UTF_16BE"))
		    return "System.Text.Encoding.BigEndianUnicode";
		
		if (ConverterUtil.EndsWith(encodingArg, ".UTF_16LE"))
		    return "System.Text.Encoding.Unicode";
		
		if (ConverterUtil.EndsWith(encodingArg, ".UTF_8"))
		    return "System.Text.Encoding.UTF8";
		
		return encodingArg;
	}
	
	public static void ConvertOutputStreamCall(ref string text, int typeIndex, int memberAccessIndex, bool isStreamWriter)
	{
		if (MemberCallConverter.ReplaceMethodName(ref text, memberAccessIndex, "close", "Close", 0))
		    return;
		
		if (MemberCallConverter.ReplaceMethodName(ref text, memberAccessIndex, "flush", "Flush", 0))
		    return;
		
		if (memberAccessIndex < text.Length && StringSupport.startsWithAt(text, memberAccessIndex, ".write(", false, true, true))
		{
		    int parenIndex = text.IndexOf('(', memberAccessIndex);
		    int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		    if (secondParenIndex > -1)
		    {
		        string[] parts = StringSupport.split(CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex), ',', false);
		
		        if (parts.Length == 1)
		        {
		            string arg = parts[0].Trim();
		            JavaKeyword argType;
		            string typeName, variableName, arrayBrackets;
		
		            if (ValueTypeUtil.TryGetVariableType(arg, out typeName, out variableName, out arrayBrackets, false, false))
		                argType = ValueTypeUtil.GetTypeFromName(typeName);
		            else
		                argType = JavaKeyword.None;
		
		            if (arrayBrackets.Length > 0 && argType == JavaKeyword.SByte)
		            {
		                if (isStreamWriter)
		                {
		                    text = StringSupport.replace(text, memberAccessIndex + 1, secondParenIndex - memberAccessIndex, "BaseStream.Write(" + arg + ", 0, " + arg + ".Length)");
		                    return;
		                }
		
		                text = StringSupport.replace(text, memberAccessIndex + 1, secondParenIndex - memberAccessIndex, "Write(" + arg + ", 0, " + arg + ".Length)");
		                return;
		            }
		
		            if (isStreamWriter)
		            {
		                if (argType == JavaKeyword.String)
		                {
		                    text = StringSupport.replace(text, memberAccessIndex + 1, "write".Length, "Write");
		                    return;
		                }
		
		                text = StringSupport.replace(text, memberAccessIndex + 1, "write".Length, "BaseStream.WriteByte");
		                return;
		            }
		
		            text = StringSupport.replace(text, memberAccessIndex + 1, "write".Length, "WriteByte");
		            return;
		        }
		
		        if (parts.Length == 3)
		        {
		            string source = parts[0].Trim();
		            string typeName, variableName, arrayBrackets;
		
		            if (ValueTypeUtil.TryGetVariableType(source, out typeName, out variableName, out arrayBrackets, false, false)
		                && arrayBrackets.Length == 0
		                && ValueTypeUtil.GetTypeFromName(typeName) == JavaKeyword.String)
		            {
		                text = StringSupport.replace(text, memberAccessIndex + 1, secondParenIndex - memberAccessIndex, "Write(" + source + ".Substring(" + parts[1].Trim() + ", " + parts[2].Trim() + "))");
		                return;
		            }
		
		            text = StringSupport.replace(text, memberAccessIndex + 1, "write".Length, "Write");
		        }
		    }
		}
	}
	
	public static void ConvertInputStreamCall(ref string text, int typeIndex, int memberAccessIndex, bool isStreamReader)
	{
		if (MemberCallConverter.ReplaceMethodName(ref text, memberAccessIndex, "close", "Close", 0))
		    return;
		
		if (MemberCallConverter.ReplaceMethodName(ref text, memberAccessIndex, "read", isStreamReader ? "Read" : "ReadByte", 0))
		    return;
		
		if (isStreamReader && MemberCallConverter.ReplaceMethodName(ref text, memberAccessIndex, "readLine", "ReadLine", 0))
		    return;
		
		if (memberAccessIndex < text.Length && StringSupport.startsWithAt(text, memberAccessIndex, ".read(", false, true, true))
		{
		    int parenIndex = text.IndexOf('(', memberAccessIndex);
		    int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		    if (secondParenIndex > -1)
		    {
		        string[] parts = StringSupport.split(CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex), ',', false);
		
		        if (parts.Length == 1)
		        {
		            string buffer = parts[0].Trim();
		            text = StringSupport.replace(text, memberAccessIndex + 1, secondParenIndex - memberAccessIndex, "Read(" + buffer + ", 0, " + buffer + ".Length)");
		            return;
		        }
		
		        if (parts.Length == 3)
		            text = StringSupport.replace(text, memberAccessIndex + 1, "read".Length, "Read");
		    }
		}
	}
	
	private static void ConvertMath(ref System.String text, MathSymbols symbols)
	{
		if (symbols.RandomConvertedExplicitly)
		    text = StringSupport.replace(text, "random()", "Math.random()", true, true);
		
		int index = -1;
		while ((index = StringSupport.indexOf(text, "Math.round(", index + 1, true)) > -1)
		{
		    if (App.CancelledByUser)
		        return;
		
		    int parenIndex = text.IndexOf('(', index);
		    int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		    if (secondParenIndex > -1)
		    {
		        string paramString = CSToVBConverter.GetStringBetween(text, parenIndex, secondParenIndex);
		
		        if (App.ConvertingToVB)
		        {
		            text = text.Insert(secondParenIndex, ", System.MidpointRounding.AwayFromZero)");
		
		            if (ValueTypeUtil.GetValueType(paramString) == JavaKeyword.Float)
		                text = StringSupport.replace(text, index, "Math.round".Length, "CInt(Math.Round");
		            else
		                text = StringSupport.replace(text, index, "Math.round".Length, "CLng(Math.Round");
		        }
		        else
		        {
		            text = text.Insert(secondParenIndex, ", System.MidpointRounding.AwayFromZero");
		
		            if (ValueTypeUtil.GetValueType(paramString) == JavaKeyword.Float)
		                text = StringSupport.replace(text, index, "Math.round".Length, "(int)Math.Round");
		            else
		                text = StringSupport.replace(text, index, "Math.round".Length, "(long)Math.Round");
		        }
		    }
		}
		
		index = -1;
		while ((index = StringSupport.indexOf(text, "Math.rint(", index + 1, true)) > -1)
		{
		    if (App.CancelledByUser)
		        return;
		
		    int parenIndex = text.IndexOf('(', index);
		    int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		    if (secondParenIndex > -1)
		    {
		        text = StringSupport.replace(text, index, "Math.rint".Length, "Math.Round");
		    }
		}
		
		bool assumeMathHelperUsed = false;
		
		index = -1;
		while ((index = StringSupport.indexOf(text, "Math.random()", index + 1, true)) > -1)
		{
		    if (App.CancelledByUser)
		        return;
		
		    text = StringSupport.replace(text, index, "Math.random()".Length, JavaToVBHelperClasses.MathHelperClassName + "." + JavaToVBHelperClasses.MathRandomNextDoubleMethodName);
		    assumeMathHelperUsed = true;
		}
		
		index = -1;
		while ((index = StringSupport.indexOf(text, "Math.expm1(", index + 1, true)) > -1)
		{
		    if (App.CancelledByUser)
		        return;
		
		    int parenIndex = text.IndexOf('(', index);
		    int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		    if (secondParenIndex > -1)
		    {
		        text = StringSupport.replace(text, index, "Math.expm1".Length, JavaToVBHelperClasses.MathHelperClassName + "." + JavaToVBHelperClasses.MathExpm1MethodName);
		        assumeMathHelperUsed = true;
		    }
		}
		
		index = -1;
		while ((index = StringSupport.indexOf(text, "Math.log1p(", index + 1, true)) > -1)
		{
		    if (App.CancelledByUser)
		        return;
		
		    int parenIndex = text.IndexOf('(', index);
		    int secondParenIndex = CSToVBConverter.GetClosingParen(text, parenIndex);
		
		    if (secondParenIndex > -1)
		    {
		        text = StringSupport.replace(text, index, "Math.log1p".Length, JavaToVBHelperClasses.MathHelperClassName + "." + JavaToVBHelperClasses.MathLog1pMethodName);
		        assumeMathHelperUsed = true;
		    }
		}
		
		if ((StringSupport.indexOf(text, "Math.", 0, true) > -1) || symbols.SymbolsConvertedExplicitly)
		{
		    foreach (string substringWithoutMath in _g1877.Keys)
		    {
		        if (symbols.SymbolsConvertedExplicitly)
		            text = StringSupport.replace(text, substringWithoutMath, "Math." + substringWithoutMath, true, true);
		
		        text = StringSupport.replace(text, "Math." + substringWithoutMath, "System.Math." + _g1877[substringWithoutMath], true, true);
		    }
		}
		
		if (App.AddVBNamespaceImportsAndModuleOptionStatement && (ConverterUtil.IndexOf(text, "Math.") > -1))
		    VBNamespaceImports.Add("Math");
		
		if (assumeMathHelperUsed)
		    UsedHelperClasses.AddHelperClass(Helper.MathHelper);
	}
	
	private static void ConvertBigInteger(ref System.String text)
	{
		if (text.IndexOf('.') == -1)
		    return;
		
		text = StringSupport.replace(text, "java.math.BigInteger.valueOf", "BigInteger.valueOf", true, true);
		
		int index = -1;
		while ((index = StringSupport.indexOf(text, "BigInteger.valueOf(", index + 1, true)) > -1)
		{
		    int openingParenthesisIndexInsertion = text.IndexOf('(', index);
		    int closingParenthesisIndexInsertion = CSToVBConverter.GetClosingParen(text, openingParenthesisIndexInsertion);
		
		    if (closingParenthesisIndexInsertion > -1)
		    {
		        string strToUse = CSToVBConverter.GetStringBetween(text, openingParenthesisIndexInsertion, closingParenthesisIndexInsertion);
		        if ((strToUse.Length > 0) && (StringSupport.split(strToUse, ',', false).Length == 1))
		        {
		            text = StringSupport.replace(text, index, 1 + closingParenthesisIndexInsertion - index, strToUse);
		        }
		    }
		}
		
		text = StringSupport.replace(text, "java.math.BigInteger.ZERO", "System.Numerics.BigInteger.Zero", true, true);
		text = StringSupport.replace(text, "BigInteger.ZERO", "System.Numerics.BigInteger.Zero", true, true);
		
		text = StringSupport.replace(text, "java.math.BigInteger.ONE", "System.Numerics.BigInteger.One", true, true);
		text = StringSupport.replace(text, "BigInteger.ONE", "System.Numerics.BigInteger.One", true, true);
	}
}
#if OnProject
}
#endif
