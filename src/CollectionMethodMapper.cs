/// <summary>
/// Rewrites calls to Java collection methods in a piece of converted code so that they go through a
/// helper class. ConvertMethodCalls uses the declared type name to choose which name lists apply.
/// Each pass rewrites every listed method name as App.HelperClassName, a dot and the name, using
/// StringHelper.ReplaceWord, but leaves alone any name that ConversionContext.DeclaredNames reports
/// as declared. The list, queue, sorted-set, stack and set passes first run the shared collection
/// pass, and the concurrent map pass first runs the map pass. The string is changed in place
/// through a ref parameter.
/// </summary>
internal static class CollectionMethodMapper
{
    /// <summary>
    /// Map method names. The map pass uses only this list and not CollectionMethods, so names such
    /// as add and size are repeated here.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> MapMethods = new System.Collections.Generic.List<string>()
    {"isEmpty", "size", "add", "clear", "contains", "remove", "putAll", "entrySet", "containsKey", "containsValue", "values", "elements",
        "keys", "get", "put"};

    /// <summary>
    /// Names added on top of the map list for ConcurrentHashMap only.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> ConcurrentMapMethods = new System.Collections.Generic.List<string>() { "putIfAbsent" };

    /// <summary>
    /// Names for ArrayList and Vector, applied after the shared collection names. None of them is
    /// in CollectionMethods, so no name is rewritten by two passes in one conversion.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> ListMethods = new System.Collections.Generic.List<string>()
    {"trimToSize", "indexOf", "ensureCapacity", "set", "get", "addAll", "removeRange", "firstElement", "lastElement",
        "addElement", "copyInto", "setElementAt", "elementAt", "removeAllElements", "removeElement", "removeElementAt", "setSize",
        "insertElementAt"};

    /// <summary>
    /// Names for LinkedList and Queue. peek is also in StackMethods, but the two lists never run in
    /// the same conversion.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> QueueMethods = new System.Collections.Generic.List<string>()
    {"poll", "offer", "peek", "element", "addFirst", "addLast", "getFirst", "getLast", "removeFirst", "removeLast"};

    private static readonly System.Collections.Generic.List<string> SortedSetMethods = new System.Collections.Generic.List<string>() { "first", "last" };

    /// <summary>
    /// Stack names. The Stack method empty is a separate entry from isEmpty in CollectionMethods.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> StackMethods = new System.Collections.Generic.List<string>() { "search", "peek", "pop", "push", "empty" };

    /// <summary>
    /// Shared names, rewritten before the list, queue, sorted-set and stack names and used alone
    /// for HashSet.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> CollectionMethods = new System.Collections.Generic.List<string>()
    {"toArray", "isEmpty", "size", "add", "clear", "contains", "remove", "retainAll", "removeAll", "containsAll"};

    /// <summary>
    /// Type names are matched exactly, in both the java.util form and the simple form. Any other
    /// value, such as a generic form like ArrayList&lt;String&gt; or null, matches no case and
    /// leaves code unchanged.
    /// </summary>
    public static void ConvertMethodCalls(ref string code, string typeName)
    {
        switch (typeName)
        {
            case "java.util.LinkedList":
            case "LinkedList":
            case "java.util.Queue":
            case "Queue":
                ConvertQueueMethods(ref code);
                break;
            case "java.util.TreeSet":
            case "TreeSet":
                ConvertSortedSetMethods(ref code);
                break;
            case "java.util.ArrayList":
            case "ArrayList":
            case "java.util.Vector":
            case "Vector":
                ConvertListMethods(ref code);
                break;
            case "java.util.Map":
            case "Map":
            case "java.util.HashMap":
            case "HashMap":
            case "java.util.Hashtable":
            case "Hashtable":
            case "java.util.EnumMap":
            case "EnumMap":
            case "java.util.TreeMap":
            case "TreeMap":
                ConvertMapMethods(ref code);
                break;
            case "java.util.concurrent.ConcurrentHashMap":
            case "ConcurrentHashMap":
                ConvertConcurrentMapMethods(ref code);
                break;
            case "java.util.HashSet":
            case "HashSet":
                ConvertSetMethods(ref code);
                break;
            case "java.util.Stack":
            case "Stack":
                ConvertStackMethods(ref code);
                break;
        }
    }

    private static void ConvertMapMethods(ref string code)
    {
        foreach (string methodName in MapMethods)
        {
            // Names that the converted code declares itself are skipped, so a user-defined member
            // with the same name is not redirected to the helper class.
            if (!ConversionContext.DeclaredNames.IsDeclared(methodName))
            {
                // Each rewrite works on the result of the one before, so code holds every change
                // made so far.
                code = StringHelper.ReplaceWord(code, methodName, App.HelperClassName + "." + methodName, true, true);
            }
        }
    }

    private static void ConvertConcurrentMapMethods(ref string code)
    {
        // Map names go first and then putIfAbsent, so a ConcurrentHashMap has 15 map names plus
        // this one checked.
        ConvertMapMethods(ref code);
        foreach (string methodName in ConcurrentMapMethods)
        {
            if (!ConversionContext.DeclaredNames.IsDeclared(methodName))
            {
                code = StringHelper.ReplaceWord(code, methodName, App.HelperClassName + "." + methodName, true, true);
            }
        }
    }

    private static void ConvertSetMethods(ref string code)
    {
        // HashSet has no list of its own and gets only the shared collection names.
        ConvertCollectionMethods(ref code);
    }

    private static void ConvertListMethods(ref string code)
    {
        ConvertCollectionMethods(ref code);
        foreach (string methodName in ListMethods)
        {
            if (!ConversionContext.DeclaredNames.IsDeclared(methodName))
            {
                code = StringHelper.ReplaceWord(code, methodName, App.HelperClassName + "." + methodName, true, true);
            }
        }
    }

    private static void ConvertQueueMethods(ref string code)
    {
        ConvertCollectionMethods(ref code);
        foreach (string methodName in QueueMethods)
        {
            if (!ConversionContext.DeclaredNames.IsDeclared(methodName))
            {
                code = StringHelper.ReplaceWord(code, methodName, App.HelperClassName + "." + methodName, true, true);
            }
        }
    }

    private static void ConvertSortedSetMethods(ref string code)
    {
        // TreeSet adds first and last after the shared names.
        ConvertCollectionMethods(ref code);
        foreach (string methodName in SortedSetMethods)
        {
            if (!ConversionContext.DeclaredNames.IsDeclared(methodName))
            {
                code = StringHelper.ReplaceWord(code, methodName, App.HelperClassName + "." + methodName, true, true);
            }
        }
    }

    private static void ConvertStackMethods(ref string code)
    {
        ConvertCollectionMethods(ref code);
        foreach (string methodName in StackMethods)
        {
            if (!ConversionContext.DeclaredNames.IsDeclared(methodName))
            {
                code = StringHelper.ReplaceWord(code, methodName, App.HelperClassName + "." + methodName, true, true);
            }
        }
    }

    /// <summary>
    /// Shared pass run before every non-map list here. All its names are distinct from the
    /// type-specific lists it is combined with.
    /// </summary>
    private static void ConvertCollectionMethods(ref string code)
    {
        foreach (string methodName in CollectionMethods)
        {
            if (!ConversionContext.DeclaredNames.IsDeclared(methodName))
            {
                code = StringHelper.ReplaceWord(code, methodName, App.HelperClassName + "." + methodName, true, true);
            }
        }
    }
}
