/*
 * Decides which namespace prefixes can be stripped from fully qualified type names in converted
 * output and which using or Imports lines that requires. The constructor picks a table of
 * namespaces, each with its allowed type names, from the source language and sometimes the target
 * language. _addUsings strips qualifiers from the output text and marks each namespace it used.
 * _usings and _getUsingsOutput then turn the marked namespaces into directive lines. The static
 * _spliterator flag adds a System.Linq directive to both.
 */
using System.Collections.Generic;
using System.Text;

internal class BypassTypeConversion
{
    /// <summary>
    /// Stays null when the source language matches none of the constructor's branches; Shortens
    /// checks for that.
    /// </summary>
    private readonly List<TypeData> _typeDataList;

    /// <summary>
    /// Static, so it is shared by every instance; the constructor resets it, so a flag set before
    /// the latest construction is lost.
    /// </summary>
    private static bool _spliteratorImplemented;

    /// <summary>
    /// A namespace built with an empty type list matches every type under it, as in the
    /// Microsoft.VisualBasic and System.Runtime.InteropServices entries.
    /// </summary>
    public BypassTypeConversion()
    {
        _spliteratorImplemented = false;

        if (App.SourceLanguageIndex == LanguageIDs.Visual_Basic)
        {
            _typeDataList = new List<TypeData>()
            {
            new TypeData("System",new List<string>(){"Array","Convert","DateTime","Math","StringComparison","Nullable"}),
            new TypeData("System.Windows.Forms",new List<string>(){"MessageBox","DialogResult"})
            };
        }
        else if (App.SourceLanguageIndex == LanguageIDs.C_Sharp)
        {
            _typeDataList = new List<TypeData>()
            {
                new TypeData("System",new List<string>(){"DateTime","Environment","Math","Nullable"}),
                new TypeData("Microsoft.VisualBasic", new List<string>())
            };
        }
        else if (App.SourceLanguageIndex == LanguageIDs.Java)
        {
            _typeDataList = new List<TypeData>()
            {
                new TypeData("System", new List<string>()
                {"Array", "Console", "Convert", "DateTime", "DayOfWeek", "Environment", "Exception", "ICloneable", "IComparable", "Math",
                    "MidpointRounding", "NonSerialized", "Obsolete", "Random", "Serializable", "StringComparer", "StringComparison",
                    "TimeSpan", "Type"}),
                new TypeData("System.Collections", new List<string>(){"ArrayList","BitArray","DictionaryEntry","Hashtable"}),
                new TypeData("System.Collections.Concurrent", new List<string>(){"ConcurrentDictionary"}),
                new TypeData("System.Collections.Generic",new List<string>(){"Comparer","Dictionary","HashSet","ICollection","IComparer","IDictionary",
                    "IEnumerable","IEnumerator","IList","ISet","KeyValuePair","LinkedList","List","SortedDictionary","SortedSet","Stack"}),
                new TypeData("System.Diagnostics",new List<string>(){"Debug"}),
                new TypeData("System.Globalization",new List<string>(){"UnicodeCategory"}),
                new TypeData("System.IO", new List<string>(){"Directory","File","FileAccess","FileMode","FileStream","MemoryStream","Path",
                    "Stream","StreamReader","StreamWriter","FileStream_Output","FileStream_Input","MemoryStream_Output","MemoryStream_Input",
                    "Stream_Output","Stream_Input","StreamWriter_BufferedWriter","StreamWriter_OutputStreamWriter","StreamWriter_FileWriter",
                    "StreamReader_BufferedReader","StreamReader_OutputStreamReader","StreamReader_FileReader"}),
                new TypeData("System.Linq",new List<string>(){"Enumerable"}),
                new TypeData("System.Numerics", new List<string>(){"BigInteger"}),
                new TypeData("System.Reflection",new List<string>(){"BindingFlags"}),
                new TypeData("System.Runtime.InteropServices", new List<string>()),
                new TypeData("System.Text", new List<string>(){"Encoding","StringBuilder"}),
                new TypeData("System.Threading",new List<string>(){"Monitor","Thread","ThreadStart"})
            };

            // Microsoft.VisualBasic is listed only when converting to Visual Basic, and always
            // with an empty type list.
            if (App.TargetLanguageIndex == LanguageIDs.Visual_Basic)
            {
                _typeDataList.Add(new TypeData("Microsoft.VisualBasic",new List<string>()));
            }
        }
        else if (App.SourceLanguageIndex == LanguageIDs.CPlusPlus)
        {
            _typeDataList = new List<TypeData>()
            {
                new TypeData("System", new List<string>()
                {"Action", "Array", "Byte", "CharEnumerator", "Console", "Convert", "Func", "IntPtr", "Math", "MidpointRounding", "Nullable",
                "StringComparison", "Tuple", "UIntPtr"}),
                new TypeData("System.Collections.Generic",new List<string>()
                {"List","SortedDictionary","Dictionary","LinkedList","Stack","Queue","SortedSet","HashSet"}),
                new TypeData("System.Diagnostics",new List<string>(){"Debug"}),
                new TypeData("System.Diagnostics.Contracts",new List<string>(){"Contract"}),
                new TypeData("System.Numerics",new List<string>(){"Complex"})
            };

            if (App.TargetLanguageIndex == LanguageIDs.Visual_Basic)
            {
                _typeDataList.Add(new TypeData("Microsoft.VisualBasic",new List<string>()));
            }
        }
    }

    /// <summary>
    /// Once set, both _usings and _getUsingsOutput add a System.Linq directive, whatever the table
    /// holds.
    /// </summary>
    public static void _spliterator()
    {
        _spliteratorImplemented = true;
    }

    /// <summary>
    /// Marks the namespace as needed even when no qualifier was stripped; it has no effect unless
    /// the source is Java. The loop stops at the first match.
    /// </summary>
    public void _addUsing_System_Collections_Generic()
    {
        if (App.SourceLanguageIndex != LanguageIDs.Java)
            return;

        foreach (var btc in _typeDataList)
        {
            if (btc.Namespace == "System.Collections.Generic")
            {
                btc.Add_Using();
                break;
            }
        }
    }

    /// <summary>
    /// Same as the System.Collections.Generic case: only for a Java source, and only the first
    /// matching entry is marked.
    /// </summary>
    public void add_Using_System_Runtime_InteropServices()
    {
        if (App.SourceLanguageIndex != LanguageIDs.Java)
            return;

        foreach (var btc in _typeDataList)
        {
            if (btc.Namespace == "System.Runtime.InteropServices")
            {
                btc.Add_Using();
                break;
            }
        }
    }

    /// <summary>Whether _addUsings shortens typeName qualified by namespaceName (and adds its Imports).</summary>
    public bool Shortens(string namespaceName, string typeName) =>
        _typeDataList != null && _typeDataList.Exists(typeData => typeData.Namespace == namespaceName && (typeData._extraUsings.Count == 0 || typeData._extraUsings.Contains(typeName)));

    /// <summary>
    /// Must run before _usings or _getUsingsOutput are read, because only it and the two _add
    /// methods set UsingAdded. For Microsoft.VisualBasic, finding a DllImport marks the using at
    /// once, and because of the else, no qualifiers are stripped for that entry.
    /// </summary>
    public void _addUsings(ref string output)
    {
        foreach (var btc in _typeDataList)
        {
            if ((btc._isMicrosoftNamespace && PlatformInvokeUtil._searchForDllImport(output)))
                btc.Add_Using();
            else if (_alsoCheckForExtraUsings(ref output, btc))
                btc.Add_Using();
        }
    }

    /// <summary>
    /// Strips every qualifying "Namespace." prefix from output in place and reports whether at
    /// least one was removed. For example, with namespace System and type list {Math},
    /// "System.Math.Abs(x)" becomes "Math.Abs(x)" and the method returns true.
    /// </summary>
    private bool _alsoCheckForExtraUsings(ref string output, TypeData typeData)
    {
        // Without any dot, no qualified name can exist.
        if (output.IndexOf('.') == -1)
            return false;

        var output_usingFound = false;
        var index = -1;
        // After a removal, the text that followed the match shifts to index, so the search resumes
        // from index + 1.
        while ((index = CsharpUtil._indexOfLeftTextBoundary(output, typeData.Namespace, index + 1, true)) > -1)
        {
            // As soon as FinishedFirstPass is set, the search stops and false is returned.
            if (App.FinishedFirstPass)
                return false;

            // Requires a dot right after the namespace, so text like "SystemX" or a bare "System"
            // is not touched.
            if (CsharpUtil._getCharAtIndex(output, index + typeData.Namespace.Length) == '.')
            {
                //This check is needed because an assembly name is sometimes also the name of a namespace, for example Microsoft.VisualBasic.
                //Also, some namespaces are also types, for example Microsoft.VisualBasic.Collection.

                if (App.TargetLanguageIndex == LanguageIDs.C_Sharp)
                {
                    var addUsing = false;
                    var startIndex = index + typeData.Namespace.Length + ".".Length;

                    // A non-empty list restricts stripping to those exact type names; an empty
                    // list strips every type under the namespace.
                    if (typeData._extraUsings.Count > 0)
                    {
                        var nextIdentifier = ConversionTypeStrings._getNextIdentifier(output, startIndex);

                        if (nextIdentifier.Length > 0)
                        {
                            foreach (var extraUsing in typeData._extraUsings)
                            {
                                if (nextIdentifier == extraUsing)
                                {
                                    // Extra guard for a C# target: a match is skipped when
                                    // ".DialogResult =" starts one character before it.
                                    if ((!CsharpUtil._isSubstringAtIndex(output, index - 1, ".DialogResult =", true, true, true)) &&
                                        !KeywordData._isVisualBasicKeyword(extraUsing) && !KeywordData._isCsharpKeyword(extraUsing) &&
                                        !KeywordData._isCppKeyword(extraUsing) && !KeywordData.IsJavaKeyword(extraUsing) &&
                                        !KeywordData.IsRustKeyword(extraUsing))
                                    {
                                        addUsing = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        addUsing = true;
                    }

                    if (addUsing)
                    {
                        // Removes the namespace and its trailing dot, which is Namespace.Length +
                        // 1 characters.
                        output = CsharpUtil._remove(output, index, typeData.Namespace.Length + 1, "");
                        output_usingFound = true;
                    }
                }
                else
                {
                    // Same logic as the C# branch above, minus the DialogResult guard.
                    var addUsing = false;
                    var startIndex = index + typeData.Namespace.Length + ".".Length;

                    if (typeData._extraUsings.Count > 0)
                    {
                        var nextIdentifier = ConversionTypeStrings._getNextIdentifier(output, startIndex);

                        if (nextIdentifier.Length > 0)
                        {
                            foreach (var extraUsing in typeData._extraUsings)
                            {
                                if (nextIdentifier == extraUsing)
                                {
                                    if (!KeywordData._isVisualBasicKeyword(extraUsing) && !KeywordData._isCsharpKeyword(extraUsing) &&
                                        !KeywordData._isCppKeyword(extraUsing) && !KeywordData.IsJavaKeyword(extraUsing) &&
                                        !KeywordData.IsRustKeyword(extraUsing))
                                    {
                                        addUsing = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        addUsing = true;
                    }

                    if (addUsing)
                    {
                        output = CsharpUtil._remove(output, index, typeData.Namespace.Length + 1, "");
                        output_usingFound = true;
                    }
                }
            }
        }

        return output_usingFound;
    }

    /// <summary>
    /// Lists the directives in table order, using C# syntax or VB syntax depending on the target.
    /// Marked namespaces produce nothing for any other target, but the Linq line falls back to the
    /// Imports form.
    /// </summary>
    public List<string> _usings
    {
        get
        {
            var usings = new List<string>();

            foreach (var btc in _typeDataList)
            {
                if (btc.UsingAdded)
                {
                    if (App.TargetLanguageIndex == LanguageIDs.C_Sharp)
                        usings.Add("using " + btc.Namespace + ";");
                    else if (App.TargetLanguageIndex == LanguageIDs.Visual_Basic)
                        usings.Add("Imports " + btc.Namespace);
                }
            }

            if (_spliteratorImplemented)
            {
                if (App.TargetLanguageIndex == LanguageIDs.C_Sharp)
                    usings.Add("using System.Linq;");
                else
                    usings.Add("Imports System.Linq");
            }

            return usings;
        }
    }

    /// <summary>
    /// Like _usings, but skips any directive already present in outputStringBuilder and joins the
    /// rest with CRLF into one string. It returns "" when nothing is needed.
    /// </summary>
    public string _getUsingsOutput(StringBuilder outputStringBuilder)
    {
        var usingsOutput = "";

        foreach (var btc in _typeDataList)
        {
            if (btc.UsingAdded)
            {
                if (App.TargetLanguageIndex == LanguageIDs.C_Sharp)
                {
                    var usingStmt = "using " + btc.Namespace + ";";

                    if (CsharpUtil._indexOfNoAlphaNumericUnderscoreOrDash(outputStringBuilder.ToString(), usingStmt, 0,
                            false, true) == -1)
                    {
                        if (usingsOutput.Length > 0)
                            usingsOutput += "\r\n";

                        usingsOutput += usingStmt;
                    }
                }
                else if (App.TargetLanguageIndex == LanguageIDs.Visual_Basic)
                {
                    var usingStmt = "Imports " + btc.Namespace;

                    // The VB search includes the CRLF, so only a whole Imports line counts as
                    // present.
                    if (CsharpUtil._indexOfNoAlphaNumericUnderscoreOrDash(outputStringBuilder.ToString(), usingStmt + "\r\n", 0,
                            false, true) == -1)
                    {
                        if (usingsOutput.Length > 0)
                            usingsOutput += "\r\n";

                        usingsOutput += usingStmt;
                    }
                }
            }
        }

        // The Linq line is appended without the presence check the table entries get.
        if (_spliteratorImplemented)
        {
            if (usingsOutput.Length > 0)
                usingsOutput += "\r\n";

            if (App.TargetLanguageIndex == LanguageIDs.C_Sharp)
                usingsOutput += "using System.Linq;";
            else
                usingsOutput += "Imports System.Linq";
        }

        return usingsOutput;
    }

    /// <summary>
    /// One namespace entry. UsingAdded starts false and only Add_Using sets it.
    /// </summary>
    private class TypeData
    {
        public readonly string Namespace;
        public readonly bool _alwaysSystem;
        public readonly bool _isMicrosoftNamespace;

        public bool UsingAdded
        {
            get;
            private set;
        }

        /// <summary>
        /// Type names that may be shortened under this namespace. An empty list means any type may
        /// be shortened.
        /// </summary>
        public readonly List<string> _extraUsings = new List<string>();

        public TypeData(string nameSpace, List<string> extraUsings)
        {
            Namespace = nameSpace;
            _extraUsings = Extensions.ConvertAll(extraUsings, null);
            _alwaysSystem = nameSpace == "System";
            _isMicrosoftNamespace = nameSpace == "Microsoft.VisualBasic";

            foreach (var extraUsing in extraUsings)
            {
                // Names that KeywordData reports as shortenable qualified types are dropped from
                // the list. If all of them are dropped, the entry then matches every type.
                if (KeywordData._containsShortenableFullyQualifiedType(extraUsing, 0))
                    _extraUsings.Remove(extraUsing);
            }
        }

        public void Add_Using()
        {
            UsingAdded = true;
        }
    }
}
