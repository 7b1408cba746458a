static class JavaToVBHelperClasses
{
    /// <summary>
    /// Only the module name comes from here. The CopyOf, CopyOfRange and Fill member names are
    /// literals inside ArrayHelperClassText with no property of their own, so renaming them means
    /// editing that text.
    /// </summary>
    public static string ArrayHelperClassName
    {
        get { return "Arrays"; }
    }

    public static string DateTimeHelperClassName
    {
        get { return "DateTimeHelper"; }
    }

    /// <summary>
    /// Spliced into DateTimeHelperClassText as the function name, so changing it renames the
    /// generated function as well.
    /// </summary>
    public static string CurrentUnixTimeMillisMethodName
    {
        get { return "CurrentUnixTimeMillis"; }
    }

    public static string CollectionHelperClassName
    {
        get { return "CollectionHelper"; }
    }

    /// <summary>
    /// This name and the two below become the extension method names in CollectionHelperClassText.
    /// </summary>
    public static string CollectionContainsAllHelperMethodName
    {
        get { return "ContainsAll"; }
    }

    public static string CollectionRemoveAllHelperMethodName
    {
        get { return "RemoveAll"; }
    }

    public static string CollectionRetainAllHelperMethodName
    {
        get { return "RetainAll"; }
    }

    public static string ListHelperClassName
    {
        get { return "ListHelper"; }
    }

    /// <summary>
    /// This name and SetSize below are the extension method names written into ListHelperClassText.
    /// </summary>
    public static string ListRemoveAndReturnHelperMethodName
    {
        get { return "RemoveAndReturn"; }
    }

    public static string ListSetSizeHelperMethodName
    {
        get { return "SetSize"; }
    }

    public static string HashMapHelperClassName
    {
        get { return "HashMapHelper"; }
    }

    /// <summary>
    /// The four HashMap method names here and below are all spliced into HashMapHelperClassText.
    /// </summary>
    public static string HashMapEntrySetHelperMethodName
    {
        get { return"SetOfKeyValuePairs"; }
    }

    public static string HashMapGetHelperMethodName
    {
        // Names a function that returns the default of TValue when the key is absent, because
        // TryGetValue leaves its output at the default and the function returns it unchecked.
        get { return "GetValueOrNull"; }
    }
 
    public static string HashMapGetOrDefaultHelperMethodName
    {
        get { return "GetOrDefault"; }
    }

    public static string HashMapPutAllHelperMethodName
    {
        get { return "PutAll"; }
    }

    /// <summary>
    /// The StringHelper module declares SubstringSpecial, StartsWith, Split, NewString and GetBytes
    /// as literals, because no name properties exist for them.
    /// </summary>
    public static string StringHelperClassName
    {
        get { return "StringHelper"; }
    }

    public static string MathHelperClassName
    {
        get { return "MathHelper"; }
    }

    /// <summary>
    /// Although the value is named like a method, it is spliced in as the name of a ReadOnly
    /// Property, not a Function.
    /// </summary>
    public static string MathRandomNextDoubleMethodName
    {
        get { return "NextDouble"; }
    }

    public static string MathExpm1MethodName
    {
        get { return "Expm1"; }
    }

    public static string MathLog1pMethodName
    {
        get { return "Log1p"; }
    }

    /// <summary>
    /// CopyOf allocates newLength slots, since VB's Dim dest(n - 1) gives n elements, and copies
    /// Math.Min(original.Length, newLength) of them. For example, an original of length 3 with
    /// newLength 5 gives 5 slots: the first 3 are copied and the last 2 keep T's default.
    /// CopyOfRange sizes dest as toIndex - fromIndex and copies at most what remains after
    /// fromIndex. For example, original length 4, fromIndex 2 and toIndex 6 gives 4 slots with 2
    /// copied.
    /// </summary>
    public static string ArrayHelperClassText
    {
        get
        {
            // The two Fill overloads differ in range: one writes every element, and the other
            // writes from fromIndex up to but not including toIndex, because its loop ends at
            // toIndex - 1.
            return
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "'\tCopyright " + (char)169 + " " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" +
                "'\tThis module can be used by anyone provided that the copyright notice remains intact.\r\n" +
                "'\r\n" +
                "'\tThis module is used to replace some calls to java.util.Arrays methods with the VB equivalent.\r\n" +
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "Imports System\r\n" +
                "\r\n" +
                "Friend Module " + ArrayHelperClassName + "\r\n" +
                "\tPublic Function CopyOf(Of T)(ByVal original() As T, ByVal newLength As Integer) As T()\r\n" +
                "\t\tDim dest(newLength - 1) As T\r\n" +
                "\t\tArray.Copy(original, dest, Math.Min(original.Length, newLength))\r\n" +
                "\t\tReturn dest\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\tPublic Function CopyOfRange(Of T)(ByVal original() As T, ByVal fromIndex As Integer, ByVal toIndex As Integer) As T()\r\n" +
                "\t\tDim length As Integer = toIndex - fromIndex\r\n" +
                "\t\tDim dest(length - 1) As T\r\n" +
                "\t\tArray.Copy(original, fromIndex, dest, 0, Math.Min(length, original.Length - fromIndex))\r\n" +
                "\t\tReturn dest\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\tPublic Sub Fill(Of T)(ByVal array() As T, ByVal value As T)\r\n" +
                "\t\tFor i As Integer = 0 To array.Length - 1\r\n" +
                "\t\t\tarray(i) = value\r\n" +
                "\t\tNext i\r\n" +
                "\tEnd Sub\r\n" +
                "\r\n" +
                "\tPublic Sub Fill(Of T)(ByVal array() As T, ByVal fromIndex As Integer, ByVal toIndex As Integer, ByVal value As T)\r\n" +
                "\t\tFor i As Integer = fromIndex To toIndex - 1\r\n" +
                "\t\t\tarray(i) = value\r\n" +
                "\t\tNext i\r\n" +
                "\tEnd Sub\r\n" +
                "End Module";
        }
    }

    /// <summary>
    /// The generated function subtracts a UTC Date fixed at the Unix epoch from Date.UtcNow. It
    /// then turns TotalMilliseconds, a Double, into a Long with CLng, which rounds instead of
    /// truncating.
    /// </summary>
    public static string DateTimeHelperClassText
    {
        get
        {
            // Jan1st1970 is ReadOnly module state, built once with DateTimeKind.Utc so the
            // subtraction from UtcNow stays on one time basis.
            return
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "'\tCopyright " + (char)169 + " " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" +
                "'\tThis module can be used by anyone provided that the copyright notice remains intact.\r\n" +
                "'\r\n" +
                "'\tThis module is used to replace calls to Java's System.currentTimeMillis with the VB equivalent.\r\n" +
                "'\tUnix time is defined as the number of seconds that have elapsed since midnight UTC, 1 January 1970.\r\n" +
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "Imports System\r\n" +
                "\r\n" +
                "Friend Module " + DateTimeHelperClassName + "\r\n" +
                "\tPrivate ReadOnly Jan1st1970 As New Date(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)\r\n" +
                "\tPublic Function " + CurrentUnixTimeMillisMethodName + "() As Long\r\n" +
                "\t\tReturn CLng((Date.UtcNow.Subtract(Jan1st1970).TotalMilliseconds))\r\n" +
                "\tEnd Function\r\n" +
                "End Module";
        }
    }

    /// <summary>
    /// Each of the three extensions throws NullReferenceException when c2 is Nothing and treats c1
    /// as the receiver. ContainsAll returns False at the first item of c2 missing from c1, and
    /// returns True for an empty c2.
    /// </summary>
    public static string CollectionHelperClassText
    {
        get
        {
            // RemoveAll loops on Contains and Remove for each item of c2, so every duplicate
            // occurrence in c1 is removed, not just one. It returns True if any removal happened.
            // RetainAll first copies c1 into an array and iterates that copy, because removing
            // from c1 while enumerating c1 would break the enumeration. For example, c1 {1, 2, 3}
            // with c2 {2} removes 1 and 3 and returns True. An empty c1 gives a zero-length copy
            // and returns False.
            return
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "'\tCopyright " + (char)169 + " " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" +
                "'\tThis module can be used by anyone provided that the copyright notice remains intact.\r\n" +
                "'\r\n" +
                "'\tThis module is used to replace calls to some Java Collection methods.\r\n" +
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "Imports System\r\n" +
                "Imports System.Collections.Generic\r\n" +
                "Imports System.Runtime.CompilerServices\r\n" +
                "\r\n" +
                "Friend Module " + CollectionHelperClassName + "\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function " + CollectionContainsAllHelperMethodName + "(Of T)(ByVal c1 As ICollection(Of T), ByVal c2 As ICollection(Of T)) As Boolean\r\n" +
                "\t\tIf c2 Is Nothing Then\r\n" +
                "\t\t\tThrow New NullReferenceException()\r\n" +
                "\t\tEnd If\r\n" +
                "\r\n" +
                "\t\tFor Each item As T In c2\r\n" +
                "\t\t\tIf Not c1.Contains(item) Then\r\n" +
                "\t\t\t\tReturn False\r\n" +
                "\t\t\tEnd If\r\n" +
                "\t\tNext item\r\n" +
                "\t\tReturn True\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function " + CollectionRemoveAllHelperMethodName + "(Of T)(ByVal c1 As ICollection(Of T), ByVal c2 As ICollection(Of T)) As Boolean\r\n" +
                "\t\tIf c2 Is Nothing Then\r\n" +
                "\t\t\tThrow New NullReferenceException()\r\n" +
                "\t\tEnd If\r\n" +
                "\r\n" +
                "\t\tDim changed As Boolean = False\r\n" +
                "\t\tFor Each item As T In c2\r\n" +
                "\t\t\tDo While c1.Contains(item)\r\n" +
                "\t\t\t\tc1.Remove(item)\r\n" +
                "\t\t\t\tchanged = True\r\n" +
                "\t\t\tLoop\r\n" +
                "\t\tNext item\r\n" +
                "\t\tReturn changed\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function " + CollectionRetainAllHelperMethodName + "(Of T)(ByVal c1 As ICollection(Of T), ByVal c2 As ICollection(Of T)) As Boolean\r\n" +
                "\t\tIf c2 Is Nothing Then\r\n" +
                "\t\t\tThrow New NullReferenceException()\r\n" +
                "\t\tEnd If\r\n" +
                "\r\n" +
                "\t\tDim changed As Boolean = False\r\n" +
                "\t\tDim arrayCopy(c1.Count - 1) As T\r\n" +
                "\t\tc1.CopyTo(arrayCopy, 0)\r\n" +
                "\t\tFor Each item As T In arrayCopy\r\n" +
                "\t\t\tIf Not c2.Contains(item) Then\r\n" +
                "\t\t\t\tc1.Remove(item)\r\n" +
                "\t\t\t\tchanged = True\r\n" +
                "\t\t\tEnd If\r\n" +
                "\t\tNext item\r\n" +
                "\t\tReturn changed\r\n" +
                "\tEnd Function\r\n" +
                "End Module";
        }
    }

    /// <summary>
    /// RemoveAndReturn throws IndexOutOfRangeException when index is past the last element.
    /// Otherwise it reads the item before RemoveAt, so the removed value can still be returned.
    /// </summary>
    public static string ListHelperClassText
    {
        get
        {
            // SetSize takes a List(Of T), not an IList, because it needs RemoveRange. To shrink,
            // it removes the tail at once: Count 5 with newSize 3 calls RemoveRange(3, 2). To
            // grow, it appends Nothing, which is T's default, until Count reaches newSize: Count 2
            // with newSize 4 adds two defaults.
            return
                "'---------------------------------------------------------------------------------------------------------\r\n" +
                "'\tCopyright " + (char)169 + " " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" +
                "'\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" +
                "'\r\n" +
                "'\tThis class is used to replace calls to some Java List methods.\r\n" +
                "'---------------------------------------------------------------------------------------------------------\r\n" +
                "Imports System\r\n" +
                "Imports System.Collections.Generic\r\n" +
                "Imports System.Runtime.CompilerServices\r\n" +
                "\r\n" +
                "Friend Module " + ListHelperClassName + "\r\n" +
                "\t<Extension> _\r\n"+
                "\tPublic Function " + ListRemoveAndReturnHelperMethodName + "(Of T)(ByVal list As IList(Of T), ByVal index As Integer) As T\r\n" +
                "\t\tIf index > list.Count - 1 Then\r\n" +
                "\t\t\tThrow New System.IndexOutOfRangeException()\r\n" +
                "\t\tEnd If\r\n" +
                "\r\n" +
                "\t\tDim foundItem As T = list(index)\r\n" +
                "\t\tlist.RemoveAt(index)\r\n" +
                "\t\tReturn foundItem\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Sub " + ListSetSizeHelperMethodName + "(Of T)(ByVal list As List(Of T), ByVal newSize As Integer)\r\n" +
                "\t\tIf newSize < list.Count Then\r\n" +
                "\t\t\tlist.RemoveRange(newSize, list.Count - newSize)\r\n" +
                "\t\tEnd If\r\n" +
                "\t\tDo While list.Count < newSize\r\n" +
                "\t\t\tlist.Add(Nothing)\r\n" +
                "\t\tLoop\r\n" +
                "\tEnd Sub\r\n" +
                "End Module";
        }
    }

    /// <summary>
    /// SetOfKeyValuePairs copies every pair into a new HashSet, so adding to or removing from the
    /// returned set leaves the dictionary unchanged.
    /// </summary>
    public static string HashMapHelperClassText
    {
        get
        {
            // GetOrDefault returns defaultValue only when the key is absent, so a key present with
            // a Nothing value returns Nothing. PutAll throws NullReferenceException when d2 is
            // Nothing. It then assigns through d1's indexer, which adds new keys and overwrites
            // existing ones, so on a shared key the value from d2 wins.
            return
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "'\tCopyright " + (char)169 + " " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" +
                "'\tThis module can be used by anyone provided that the copyright notice remains intact.\r\n" +
                "'\r\n" +
                "'\tThis module is used to replace calls to some Java HashMap or Hashtable methods.\r\n" +
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "Imports System\r\n" +
                "Imports System.Collections.Generic\r\n" +
                "Imports System.Runtime.CompilerServices\r\n" +
                "\r\n" +
                "Friend Module " + HashMapHelperClassName + "\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function " + HashMapEntrySetHelperMethodName + "(Of TKey, TValue)(ByVal dictionary As IDictionary(Of TKey, TValue)) As HashSet(Of KeyValuePair(Of TKey, TValue))\r\n" +
                "\t\tDim entries As HashSet(Of KeyValuePair(Of TKey, TValue)) = New HashSet(Of KeyValuePair(Of TKey, TValue))()\r\n" +
                "\t\tFor Each keyValuePair As KeyValuePair(Of TKey, TValue) In dictionary\r\n" +
                "\t\t\tentries.Add(keyValuePair)\r\n" +
                "\t\tNext keyValuePair\r\n" +
                "\t\tReturn entries\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function " + HashMapGetHelperMethodName + "(Of TKey, TValue)(ByVal dictionary As IDictionary(Of TKey, TValue), ByVal key As TKey) As TValue\r\n" +
                "\t\tDim ret As TValue\r\n" +
                "\t\tdictionary.TryGetValue(key, ret)\r\n" +
                "\t\tReturn ret\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function " + HashMapGetOrDefaultHelperMethodName + "(Of TKey, TValue)(ByVal dictionary As IDictionary(Of TKey, TValue), ByVal key As TKey, ByVal defaultValue As TValue) As TValue\r\n" +
                "\t\tDim ret As TValue\r\n" +
                "\t\tIf dictionary.TryGetValue(key, ret) Then\r\n" +
                "\t\t\tReturn ret\r\n" +
                "\t\tElse\r\n" +
                "\t\t\tReturn defaultValue\r\n" +
                "\t\tEnd If\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Sub " + HashMapPutAllHelperMethodName + "(Of TKey, TValue)(ByVal d1 As IDictionary(Of TKey, TValue), ByVal d2 As IDictionary(Of TKey, TValue))\r\n" +
                "\t\tIf d2 Is Nothing Then\r\n" +
                "\t\t\tThrow New NullReferenceException()\r\n" +
                "\t\tEnd If\r\n" +
                "\r\n" +
                "\t\tFor Each key As TKey In d2.Keys\r\n" +
                "\t\t\td1(key) = d2(key)\r\n" +
                "\t\tNext key\r\n" +
                "\tEnd Sub\r\n" +
                "End Module";
        }
    }

    /// <summary>
    /// SubstringSpecial turns a start and end pair into .NET's start and length with end - start.
    /// For example, ("hello", 1, 3) calls Substring(1, 2) and returns "el". StartsWith with an
    /// offset searches ordinally from toffset and is True only when the first match begins exactly
    /// there. For example, "abcd", "cd", 2 finds index 2 and returns True.
    /// </summary>
    public static string StringHelperClassText
    {
        get
        {
            // Split runs Regex.Split and, when asked to trim, scans from the end for the last
            // non-empty element and resizes the array to end there. For example, "a,b,," split on
            // "," gives a, b, "", "", the scan stops at i = 2, and the result becomes a, b. A
            // single-element result, or one where every element is empty, is returned unchanged.
            // NewString and GetBytes pass SByte arrays to Encoding as Byte() through a cast via
            // Object, which the CLR permits for arrays of same-size integer types. The overloads
            // that take no encoding use UTF8. GetSBytesForEncoding sizes its array with
            // GetByteCount before encoding into it.
            return
                "'--------------------------------------------------------------------------------------------\r\n" +
                "'\tCopyright " + (char)169 + " " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" +
                "'\tThis module can be used by anyone provided that the copyright notice remains intact.\r\n" +
                "'\r\n" +
                "'\tThis module is used to convert some aspects of the Java String class.\r\n" +
                "'--------------------------------------------------------------------------------------------\r\n" +
                "Imports System\r\n" +
                "Imports System.Text\r\n" +
                "Imports System.Text.RegularExpressions\r\n" +
                "Imports System.Runtime.CompilerServices\r\n" +
                "\r\n" +
                "Friend Module " + StringHelperClassName + "\r\n" +
                "\t'----------------------------------------------------------------------------------\r\n" +
                "\t'\tThis method replaces the Java String.substring method when 'start' is a\r\n" +
                "\t'\tmethod call or calculated value to ensure that 'start' is obtained just once.\r\n" +
                "\t'----------------------------------------------------------------------------------\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function SubstringSpecial(ByVal self As String, ByVal start As Integer, ByVal [end] As Integer) As String\r\n" +
                "\t\tReturn self.Substring(start, [end] - start)\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t'-------------------------------------------------------------------------------------\r\n" +
                "\t'\tThis method is used to replace calls to the 2-arg Java String.startsWith method.\r\n" +
                "\t'-------------------------------------------------------------------------------------\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function StartsWith(ByVal self As String, ByVal prefix As String, ByVal toffset As Integer) As Boolean\r\n" +
                "\t\tReturn self.IndexOf(prefix, toffset, StringComparison.Ordinal) = toffset\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t'-------------------------------------------------------------------------------\r\n" +
                "\t'\tThis method is used to replace most calls to the Java String.split method.\r\n" +
                "\t'-------------------------------------------------------------------------------\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function Split(ByVal self As String, ByVal regexDelimiter As String, ByVal trimTrailingEmptyStrings As Boolean) As String()\r\n" +
                "\t\tDim splitArray() As String = Regex.Split(self, regexDelimiter)\r\n" +
                "\r\n" +
                "\t\tIf trimTrailingEmptyStrings Then\r\n" +
                "\t\t\tIf splitArray.Length > 1 Then\r\n" +
                "\t\t\t\tFor i As Integer = splitArray.Length To 1 Step -1\r\n" +
                "\t\t\t\t\tIf splitArray(i - 1).Length > 0 Then\r\n" +
                "\t\t\t\t\t\tIf i < splitArray.Length Then\r\n" +
                "\t\t\t\t\t\t\tArray.Resize(splitArray, i)\r\n" +
                "\t\t\t\t\t\tEnd If\r\n" +
                "\r\n" +
                "\t\t\t\t\t\tExit For\r\n" +
                "\t\t\t\t\tEnd If\r\n" +
                "\t\t\t\tNext i\r\n" +
                "\t\t\tEnd If\r\n" +
                "\t\tEnd If\r\n" +
                "\r\n" +
                "\t\tReturn splitArray\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t'------------------------------------------------------------------------------\r\n" +
                "\t'\tThese methods are used to replace calls to some Java String constructors.\r\n" +
                "\t'------------------------------------------------------------------------------\r\n" +
                "\tPublic Function NewString(ByVal bytes() As SByte) As String\r\n" +
                "\t\tReturn NewString(bytes, 0, bytes.Length)\r\n" +
                "\tEnd Function\r\n" +
                "\tPublic Function NewString(ByVal bytes() As SByte, ByVal index As Integer, ByVal count As Integer) As String\r\n" +
                "\t\tReturn Encoding.UTF8.GetString(CType(CObj(bytes), Byte()), index, count)\r\n" +
                "\tEnd Function\r\n" +
                "\tPublic Function NewString(ByVal bytes() As SByte, ByVal encoding As String) As String\r\n" +
                "\t\tReturn NewString(bytes, 0, bytes.Length, encoding)\r\n" +
                "\tEnd Function\r\n" +
                "\tPublic Function NewString(ByVal bytes() As SByte, ByVal index As Integer, ByVal count As Integer, ByVal encoding As String) As String\r\n" +
                "\t\tReturn NewString(bytes, index, count, System.Text.Encoding.GetEncoding(encoding))\r\n" +
                "\tEnd Function\r\n" +
                "\tPublic Function NewString(ByVal bytes() As SByte, ByVal encoding As Encoding) As String\r\n" +
                "\t\tReturn NewString(bytes, 0, bytes.Length, encoding)\r\n" +
                "\tEnd Function\r\n" +
                "\tPublic Function NewString(ByVal bytes() As SByte, ByVal index As Integer, ByVal count As Integer, ByVal encoding As Encoding) As String\r\n" +
                "\t\tReturn encoding.GetString(DirectCast(DirectCast(bytes, Object), Byte()), index, count)\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\t'---------------------------------------------------------------------------------\r\n" +
                "\t'\tThese methods are used to replace calls to the Java String.getBytes methods.\r\n" +
                "\t'---------------------------------------------------------------------------------\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function GetBytes(ByVal self As String) As SByte()\r\n" +
                "\t\tReturn GetSBytesForEncoding(Encoding.UTF8, self)\r\n" +
                "\tEnd Function\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function GetBytes(ByVal self As String, ByVal encoding As Encoding) As SByte()\r\n" +
                "\t\tReturn GetSBytesForEncoding(encoding, self)\r\n" +
                "\tEnd Function\r\n" +
                "\t<Extension> _\r\n" +
                "\tPublic Function GetBytes(ByVal self As String, ByVal encoding As String) As SByte()\r\n" +
                "\t\tReturn GetSBytesForEncoding(System.Text.Encoding.GetEncoding(encoding), self)\r\n" +
                "\tEnd Function\r\n" +
                "\tPrivate Function GetSBytesForEncoding(ByVal encoding As Encoding, ByVal s As String) As SByte()\r\n" +
                "\t\tDim sbytes(encoding.GetByteCount(s) - 1) As SByte\r\n" +
                "\t\tencoding.GetBytes(s, 0, s.Length, CType(CObj(sbytes), Byte()), 0)\r\n" +
                "\t\tReturn sbytes\r\n" +
                "\tEnd Function\r\n" +
                "End Module";
        }
    }

    /// <summary>
    /// randomInstance starts as Nothing and is created on the first read of the NextDouble
    /// property. Later reads reuse the same Random, so successive values come from one sequence
    /// instead of a new seed each time.
    /// </summary>
    public static string MathHelperClassText
    {
        get
        {
            // Expm1 returns x + x²/2, the first two series terms, when |x| is below 0.00001,
            // instead of Exp(x) - 1. For example, x = 0.000001 gives 0.000001 + 5e-13. Log1p
            // returns y unchanged when 1 + y rounds to exactly 1. Otherwise it scales y by
            // Log(u)/(u - 1) with u = 1 + y, which offsets the rounding made in forming u. For
            // example, y = 1 gives u = 2 and returns ln 2.
            return
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "'\tCopyright " + (char)169 + " " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" +
                "'\tThis module can be used by anyone provided that the copyright notice remains intact.\r\n" +
                "'\r\n" +
                "'\tThis module is used to replace some calls to the java.lang.Math class.\r\n" +
                "'----------------------------------------------------------------------------------------------------------\r\n" +
                "Imports System\r\n" +
                "\r\n" +
                "Friend Module " + MathHelperClassName + "\r\n" +
                "\tPrivate randomInstance As Random = Nothing\r\n" +
                "\r\n" +
                "\tPublic ReadOnly Property " + MathRandomNextDoubleMethodName + "() As Double\r\n" +
                "\t\tGet\r\n" +
                "\t\t\tIf randomInstance Is Nothing Then\r\n" +
                "\t\t\t\trandomInstance = New Random()\r\n" +
                "\t\t\tEnd If\r\n" +
                "\r\n" +
                "\t\t\tReturn randomInstance.NextDouble()\r\n" +
                "\t\tEnd Get\r\n" +
                "\tEnd Property\r\n" +
                "\r\n" +
                "\tPublic Function " + MathExpm1MethodName + "(ByVal x As Double) As Double\r\n" +
                "\t\tIf Math.Abs(x) < 0.00001 Then\r\n" +
                "\t\t\tReturn x + 0.5 * x * x\r\n" +
                "\t\tElse\r\n" +
                "\t\t\tReturn Math.Exp(x) - 1.0\r\n" +
                "\t\tEnd If\r\n" +
                "\tEnd Function\r\n" +
                "\r\n" +
                "\tPublic Function " + MathLog1pMethodName + "(ByVal x As Double) As Double\r\n" +
                "\t\tDim y As Double = x\r\n" +
                "\t\tReturn If((1 + y) = 1, y, y * (Math.Log(1 + y) / ((1 + y) - 1)))\r\n" +
                "\tEnd Function\r\n" +
                "End Module";
        }
    }
}
