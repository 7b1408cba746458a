/*
 * Rewrites one line of Java source text at a time, in place through a ref string, replacing
 * java.io and java.nio file, path and stream usages with System.IO and System.Text equivalents.
 * ConvertFileClasses runs a fixed sequence of passes over the same line: member-call rewrites
 * handed to _g2252._g2275, then one search loop per Java type whose constructions are rebuilt as
 * FileStream, StreamWriter or StreamReader. Each pass sees the text left by the passes before it,
 * so the order of passes matters. ConvertWriteCall and ConvertReadCall rewrite a single call found
 * at a given dot position, and ConvertCharset turns a charset argument into a System.Text.Encoding
 * member for the other methods. Every search loop returns early when App._g84 is set, leaving
 * whatever rewrites were already made.
 */
using System.Collections.Generic;

internal static class FileIoConverter
{
    /// <summary>
    /// Works in three stages on the line: fixed-string rewrites of the separator constants and of
    /// Paths.get, then a scan of resolve calls, then scans of Files.writeString and
    /// Files.readString calls. An early return on App._g84 keeps the rewrites already made.
    /// </summary>
    private static void ConvertPathsAndFiles(ref string line)
    {
        // "File.separatorChar" is the tail of "java.io.File.separatorChar", so the qualified form
        // is rewritten before the short one. Both rewrites run only when the short text is
        // present, which also covers the qualified form.
        if (Copyright_LorriVik_g2506._g2515(line, "File.separatorChar") > -1)
        {
            line = _g2538._g2580(line, "java.io.File.separatorChar", "System.IO.Path.DirectorySeparatorChar", true, true);
            line = _g2538._g2580(line, "File.separatorChar", "System.IO.Path.DirectorySeparatorChar", true, true);
        }
        if (Copyright_LorriVik_g2506._g2515(line, "File.pathSeparatorChar") > -1)
        {
            // Same qualified-then-short order as for the directory separator, with the Java path
            // separator mapped to System.IO.Path.PathSeparator.
            line = _g2538._g2580(line, "java.io.File.pathSeparatorChar", "System.IO.Path.PathSeparator", true, true);
            line = _g2538._g2580(line, "File.pathSeparatorChar", "System.IO.Path.PathSeparator", true, true);
        }
        // Shortening the qualified Paths.get first means the next line and the resolve loop below
        // only have to match the short form.
        line = _g2538._g2580(line, "java.nio.file.Paths.get", "Paths.get", true, true);
        // The whole chain Paths.get("").toAbsolutePath().toString() becomes
        // System.IO.Environment.CurrentDirectory. A chain that continues with .resolve( does not
        // match this text and is left for the loop below.
        line = _g2538._g2580(line, "Paths.get(\"\").toAbsolutePath().toString()", "System.Environment.CurrentDirectory", true, true);
        // pos starts at -1 so the first search begins at index 0. Each later search begins one
        // past the previous match, so a match the loop skips is not found again at the same index.
        int pos = -1;
        while ((pos = _g2538._g2583(line, ".resolve(", pos + 1, false, true)) > -1)
        {
            // Returning here leaves line with only the rewrites completed so far.
            if (App._g84)
                return;
            int openParen = line.IndexOf('(', pos);
            int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
            // Only a resolve call directly followed by .toString() is rewritten. The replacement
            // System.IO.Path.Combine already returns a string, so the toString call is swallowed
            // into the replaced span.
            if (closeParen > -1 && _g2538.Copyright_LorriVik_g2561(line, closeParen + 1, ".toString()", false, true, true))
            {
                string argument = _g148._g154(line, openParen, closeParen);
                // The argument must be non-empty and split on ',' into exactly one part. A resolve
                // with several arguments is left as it is.
                if (argument.Length > 0 && _g2538._g2582(argument, ',', false).Length == 1)
                {
                    // ".toString()" is 11 characters long. If resolve's ')' is at index c, then
                    // the dot is at c + 1 and the last ')' is at c + 11, so end = c + 12 is one
                    // past the whole chain.
                    int end = closeParen + ".toString()".Length + 1;
                    // First shape: Paths.get("").toAbsolutePath().resolve("a").toString() becomes
                    // System.IO.Path.Combine(Environment.CurrentDirectory, "a"). The span starts
                    // at the Paths.get located by _g2517 and runs to end.
                    if (_g2538._g2562(line, pos - 1, "Paths.get(\"\").toAbsolutePath()", false, true, true))
                    {
                        int start = Copyright_LorriVik_g2506._g2517(line, "Paths.get", pos);
                        line = _g2538._g2578(line, start, end - start, "System.IO.Path.Combine(Environment.CurrentDirectory, " + argument + ")");
                    }
                    else if (_g2538.Copyright_LorriVik_g2601(line, pos - 1) == ')')
                    {
                        // Second shape: a ')' sits just before .resolve. innerClose is that ')'
                        // and innerOpen is its partner. The rewrite happens only if Paths.get
                        // stands right before innerOpen.
                        int innerClose = line.LastIndexOf(')', pos - 1);
                        int innerOpen = _g148.Copyright_LorriVik_g161(line, innerClose);
                        if (innerOpen > -1 && _g2538._g2562(line, innerOpen - 1, "Paths.get", false, true, true))
                        {
                            string baseArgument = _g148._g154(line, innerOpen, innerClose);
                            // The base argument is also held to a single comma part. For example,
                            // Paths.get(dir).resolve(name).toString() becomes
                            // System.IO.Path.Combine(dir, name).
                            if (baseArgument.Length > 0 && _g2538._g2582(baseArgument, ',', false).Length == 1)
                            {
                                // The replaced span runs from the Paths.get at getStart through
                                // end, so the get, resolve and toString calls are all replaced by
                                // the single Combine call.
                                int getStart = Copyright_LorriVik_g2506._g2517(line, "Paths.get", innerOpen);
                                line = _g2538._g2578(line, getStart, end - getStart, "System.IO.Path.Combine(" + baseArgument + ", " + argument + ")");
                            }
                        }
                    }
                }
            }
        }
        // Shortening the qualified name first lets the loop search for a single pattern.
        line = _g2538._g2580(line, "java.nio.file.Files.writeString", "Files.writeString", true, true);
        pos = -1;
        while ((pos = _g2538._g2584(line, "Files.writeString(", pos + 1, true)) > -1)
        {
            if (App._g84)
                return;
            int openParen = line.IndexOf('(', pos);
            int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
            if (closeParen > -1)
            {
                string[] args = _g2538._g2582(_g148._g154(line, openParen, closeParen), ',', false);
                // With two arguments, only the 17 characters of "Files.writeString" are replaced.
                // The parentheses and arguments stay, because File.WriteAllText takes the path and
                // text in the same order.
                if (args.Length == 2)
                {
                    line = _g2538._g2578(line, pos, "Files.writeString".Length, "System.IO.File.WriteAllText");
                }
                else if (args.Length == 3)
                {
                    // With three arguments, the whole call is rebuilt and the third argument goes
                    // through ConvertCharset. ++closeParen turns the index of ')' into an
                    // exclusive end, so the length covers the call through its ')'. Other argument
                    // counts leave the call unchanged.
                    string path = args[0].Trim();
                    string text = args[1].Trim();
                    string encoding = ConvertCharset(args[2].Trim());
                    line = _g2538._g2578(line, pos, ++closeParen - pos, "System.IO.File.WriteAllText(" + path + ", " + text + ", " + encoding + ")");
                }
            }
        }
        // Same approach as for writeString: shorten the qualified name, then rename or rebuild
        // each call by its argument count.
        line = _g2538._g2580(line, "java.nio.file.Files.readString", "Files.readString", true, true);
        pos = -1;
        while ((pos = _g2538._g2584(line, "Files.readString(", pos + 1, true)) > -1)
        {
            if (App._g84)
                return;
            int openParen = line.IndexOf('(', pos);
            int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
            if (closeParen > -1)
            {
                string[] args = _g2538._g2582(_g148._g154(line, openParen, closeParen), ',', false);
                if (args.Length == 1)
                {
                    // With a single path argument, renaming the method name is enough.
                    line = _g2538._g2578(line, pos, "Files.readString".Length, "System.IO.File.ReadAllText");
                }
                else if (args.Length == 2)
                {
                    // With a path and a charset, the call is rebuilt with the charset mapped by
                    // ConvertCharset. For example, Files.readString(p, StandardCharsets.UTF_8)
                    // becomes System.IO.File.ReadAllText(p, System.Text.Encoding.UTF8).
                    string path = args[0].Trim();
                    string encoding = ConvertCharset(args[1].Trim());
                    line = _g2538._g2578(line, pos, ++closeParen - pos, "System.IO.File.ReadAllText(" + path + ", " + encoding + ")");
                }
            }
        }
        // When App._g4 is set, finding "Path." or "File." anywhere in the rewritten line leads to
        // a _g3138 call with the bare name "Path" or "File".
        if (App._g4)
        {
            if (Copyright_LorriVik_g2506._g2515(line, "Path.") > -1)
                Copyright_LorriVik_g3131._g3138("Path");
            if (Copyright_LorriVik_g2506._g2515(line, "File.") > -1)
                Copyright_LorriVik_g3131._g3138("File");
        }
    }

    public static void ConvertFileClasses(ref string line)
    {
        // Each Java member call is handed to _g2252._g2275 twice with the same .NET target and
        // trailing 1: once with type "java.io.File" and once with "File".
        _g2252._g2275(ref line, "mkdirs()", "System.IO.Directory.CreateDirectory", "java.io.File", 1);
        _g2252._g2275(ref line, "mkdirs()", "System.IO.Directory.CreateDirectory", "File", 1);
        _g2252._g2275(ref line, "mkdir()", "System.IO.Directory.CreateDirectory", "java.io.File", 1);
        _g2252._g2275(ref line, "mkdir()", "System.IO.Directory.CreateDirectory", "File", 1);
        _g2252._g2275(ref line, "getName()", "System.IO.Path.GetFileName", "java.io.File", 1);
        _g2252._g2275(ref line, "getName()", "System.IO.Path.GetFileName", "File", 1);
        _g2252._g2275(ref line, "getParent()", "System.IO.Path.GetDirectoryName", "java.io.File", 1);
        _g2252._g2275(ref line, "getParent()", "System.IO.Path.GetDirectoryName", "File", 1);
        _g2252._g2275(ref line, "isFile()", "System.IO.File.Exists", "java.io.File", 1);
        _g2252._g2275(ref line, "isFile()", "System.IO.File.Exists", "File", 1);
        _g2252._g2275(ref line, "isDirectory()", "System.IO.Directory.Exists", "java.io.File", 1);
        _g2252._g2275(ref line, "isDirectory()", "System.IO.Directory.Exists", "File", 1);

        // Without shortening this method reference first, "list(java.io.File::isFile)" would not
        // contain the literal "list(File::isFile)" that the next two calls search for.
        line = _g2538._g2580(line, "java.io.File::isFile", "File::isFile", true, true);
        _g2252._g2275(ref line, "list(File::isFile)", "System.IO.Directory.GetFiles", "java.io.File", 1);
        _g2252._g2275(ref line, "list(File::isFile)", "System.IO.Directory.GetFiles", "File", 1);

        // Shortened for the same reason, so the literal "list(File::isFile)" pattern… rather,
        // "list(File::isDirectory)", matches.
        line = _g2538._g2580(line, "java.io.File::isDirectory", "File::isDirectory", true, true);
        _g2252._g2275(ref line, "list(File::isDirectory)", "System.IO.Directory.GetDirectories", "java.io.File", 1);
        _g2252._g2275(ref line, "list(File::isDirectory)", "System.IO.Directory.GetDirectories", "File", 1);

        _g2252._g2275(ref line, "getAbsolutePath()", "System.IO.Path.GetFullPath", "java.io.File", 1);
        _g2252._g2275(ref line, "getAbsolutePath()", "System.IO.Path.GetFullPath", "File", 1);

        // new File().exists()
        List<string> fileTypes = new List<string>();
        // The short type name is searched before the qualified one. Both go through the same loop
        // body.
        fileTypes.Add("File");
        fileTypes.Add("java.io.File");
        foreach (string typeName in fileTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                // At least one character must follow the constructor's ')' for any of the
                // follow-up calls tested below to be present.
                if (closeParen != -1 && closeParen + 1 < line.Length)
                {
                    bool isExists = false;
                    bool isDelete = false;
                    int start;
                    // Four shapes are accepted: a construction followed directly by .exists() or
                    // .delete(), or wrapped in parentheses and followed by ").exists()" or
                    // ").delete()". Any other follow-up reaches the final continue, which leaves
                    // the text and resumes the search at pos + 1.
                    if (_g2538.Copyright_LorriVik_g2561(line, closeParen + 1, ".exists()", false, true, true))
                    {
                        isExists = true;
                        start = pos;
                    }
                    else if (_g2538.Copyright_LorriVik_g2561(line, closeParen + 1, ").exists()", false, true, true))
                    {
                        isExists = true;
                        // The wrapped shape also needs '(' immediately before the construction.
                        // start then moves back to that '(', so the wrapping parenthesis is
                        // replaced too.
                        if (_g2538.Copyright_LorriVik_g2601(line, pos - 1) != '(')
                        {
                            continue;
                        }
                        start = line.LastIndexOf('(', pos);
                    }
                    else if (_g2538.Copyright_LorriVik_g2561(line, closeParen + 1, ".delete()", false, true, true))
                    {
                        isDelete = true;
                        start = pos;
                    }
                    else if (_g2538.Copyright_LorriVik_g2561(line, closeParen + 1, ").delete()", false, true, true))
                    {
                        isDelete = true;
                        if (_g2538.Copyright_LorriVik_g2601(line, pos - 1) != '(')
                        {
                            continue;
                        }
                        start = line.LastIndexOf('(', pos);
                    }
                    else
                    {
                        continue;
                    }
                    int end;
                    if (isExists)
                    {
                        // For exists, end is one past "exists()". For example, with "exists()"
                        // starting at index 20, end = 20 + 8 = 28.
                        end = Copyright_LorriVik_g2506._g2515(line, "exists()", closeParen) + "exists()".Length;
                    }
                    else
                    {
                        // For delete, the "- 1" makes end the index of delete()'s own ')' rather
                        // than one past it. This value is only used in the position tests further
                        // down.
                        end = Copyright_LorriVik_g2506._g2515(line, "delete()", closeParen) + "delete()".Length - 1;
                    }
                    string argument = _g148._g154(line, openParen, closeParen);
                    // Only a construction with a single non-empty argument is converted.
                    if (argument.Length != 0 && _g2538._g2582(argument, ',', false).Length == 1)
                    {
                        if (isExists)
                        {
                            // Both Directory.Exists and File.Exists are tested, so the result is
                            // true for a directory as well as a file. For example,
                            // "(F(p)).exists()" becomes "System.IO.Directory.Exists(p) ||
                            // System.IO.File.Exists(p)", where F stands for the matched
                            // construction.
                            line = _g2538._g2578(line, start, end - start, "System.IO.Directory.Exists(" + argument + ") || System.IO.File.Exists(" + argument + ")");
                        }
                        else if (isDelete)
                        {
                            if (line.Substring(0, pos).Trim().Length == 0 || line.Substring(0, pos).Trim() == "(")
                            {
                                // With App._g18 set, the If/Then/Else form is produced, and only
                                // when delete()'s ')' is the last character of the line. Otherwise
                                // exactly one character must follow that ')', and the generated
                                // statement ends with its own ';'. Directories are deleted with
                                // the recursive flag set to true.
                                if (App._g18)
                                {
                                    if (end == line.Length - 1)
                                    {
                                        line = _g2538.Copyright_LorriVik_g2556(line) + "If System.IO.Directory.Exists(" + argument + ") Then System.IO.Directory.Delete(" + argument + ", True) Else System.IO.File.Delete(" + argument + ")";
                                    }
                                }
                                else if (end == line.Length - 2)
                                {
                                    line = _g2538.Copyright_LorriVik_g2556(line) + "if (System.IO.Directory.Exists(" + argument + ")) System.IO.Directory.Delete(" + argument + ", true); else System.IO.File.Delete(" + argument + ");";
                                }
                            }
                        }
                    }
                }
            }
        }
        // new FileOutputStream()
        List<string> outputStreamTypes = new List<string>();
        // FileOutputStream constructions become FileStream objects opened with FileMode.Create and
        // FileAccess.Write.
        outputStreamTypes.Add("FileOutputStream");
        outputStreamTypes.Add("java.io.FileOutputStream");
        foreach (string typeName in outputStreamTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                if (closeParen != -1)
                {
                    string argument = _g148._g154(line, openParen, closeParen);
                    if (argument.Length != 0 && _g2538._g2582(argument, ',', false).Length == 1)
                    {
                        string path = argument;
                        // An argument recognised by _g2510 as a File construction is unwrapped to
                        // that construction's own argument, but only when the File construction's
                        // ')' is the argument's last character. For example, File(p) inside
                        // FileOutputStream(...) yields plain p.
                        if (Copyright_LorriVik_g2506._g2510(path, App.Copyright_LorriVik_g66 + " File(") || Copyright_LorriVik_g2506._g2510(path, App.Copyright_LorriVik_g66 + " java.io.File("))
                        {
                            int innerOpen = path.IndexOf('(');
                            int innerClose = _g148.Copyright_LorriVik_g156(path, innerOpen);
                            if (innerClose == path.Length - 1)
                            {
                                path = _g148._g154(path, innerOpen, innerClose);
                            }
                        }
                        // ++closeParen makes the span reach through the outer ')', so the whole
                        // construction is replaced.
                        line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.FileStream(" + path + ", System.IO.FileMode.Create, System.IO.FileAccess.Write)");
                    }
                }
            }
        }
        // new FileInputStream()
        List<string> inputStreamTypes = new List<string>();
        inputStreamTypes.Add("FileInputStream");
        inputStreamTypes.Add("java.io.FileInputStream");
        foreach (string typeName in inputStreamTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                if (closeParen != -1)
                {
                    string argument = _g148._g154(line, openParen, closeParen);
                    if (argument.Length != 0 && _g2538._g2582(argument, ',', false).Length == 1)
                    {
                        string path = argument;
                        if (Copyright_LorriVik_g2506._g2510(path, App.Copyright_LorriVik_g66 + " File(") || Copyright_LorriVik_g2506._g2510(path, App.Copyright_LorriVik_g66 + " java.io.File("))
                        {
                            int innerOpen = path.IndexOf('(');
                            int innerClose = _g148.Copyright_LorriVik_g156(path, innerOpen);
                            if (innerClose == path.Length - 1)
                            {
                                path = _g148._g154(path, innerOpen, innerClose);
                            }
                        }
                        // Read streams get FileMode.Open and FileAccess.Read. Otherwise this loop
                        // matches the FileOutputStream loop above.
                        line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.FileStream(" + path + ", System.IO.FileMode.Open, System.IO.FileAccess.Read)");
                    }
                }
            }
        }
        // new BufferedWriter()
        List<string> bufferedWriterTypes = new List<string>();
        bufferedWriterTypes.Add("BufferedWriter");
        bufferedWriterTypes.Add("java.io.BufferedWriter");
        // This loop runs before the OutputStreamWriter and FileWriter loops. A nested writer is
        // therefore still in its original text here and can be collapsed with the BufferedWriter
        // into one StreamWriter. If those loops ran first, the inner text would no longer start
        // with those type names.
        foreach (string typeName in bufferedWriterTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                if (closeParen != -1)
                {
                    string argument = _g148._g154(line, openParen, closeParen);
                    if (argument.Length != 0 && _g2538._g2582(argument, ',', false).Length == 1)
                    {
                        string inner = argument;
                        // A wrapped OutputStreamWriter with one argument becomes
                        // StreamWriter(stream). With two arguments, the second is mapped by
                        // ConvertCharset. Other counts leave the BufferedWriter unchanged.
                        if (Copyright_LorriVik_g2506._g2510(inner, App.Copyright_LorriVik_g66 + " OutputStreamWriter(") || Copyright_LorriVik_g2506._g2510(inner, App.Copyright_LorriVik_g66 + " java.io.OutputStreamWriter("))
                        {
                            int innerOpen = inner.IndexOf('(');
                            int innerClose = _g148.Copyright_LorriVik_g156(inner, innerOpen);
                            if (innerClose == inner.Length - 1)
                            {
                                string[] innerArgs = _g2538._g2582(_g148._g154(inner, innerOpen, innerClose), ',', false);
                                if (innerArgs.Length == 1)
                                {
                                    line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamWriter(" + innerArgs[0].Trim() + ")");
                                }
                                else if (innerArgs.Length == 2)
                                {
                                    string writerArgs = innerArgs[0].Trim() + ", " + ConvertCharset(innerArgs[1].Trim());
                                    line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamWriter(" + writerArgs + ")");
                                }
                            }
                        }
                        else if (Copyright_LorriVik_g2506._g2510(inner, App.Copyright_LorriVik_g66 + " FileWriter(") || Copyright_LorriVik_g2506._g2510(inner, App.Copyright_LorriVik_g66 + " java.io.FileWriter("))
                        {
                            // A wrapped FileWriter is collapsed only with a single argument. With
                            // other counts, the outer BufferedWriter text stays, and the later
                            // FileWriter loop sees only the inner construction.
                            int innerOpen = inner.IndexOf('(');
                            int innerClose = _g148.Copyright_LorriVik_g156(inner, innerOpen);
                            if (innerClose == inner.Length - 1)
                            {
                                string[] innerArgs = _g2538._g2582(_g148._g154(inner, innerOpen, innerClose), ',', false);
                                if (innerArgs.Length == 1)
                                {
                                    line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamWriter(" + innerArgs[0].Trim() + ")");
                                }
                            }
                        }
                    }
                }
            }
        }
        // new OutputStreamWriter()
        List<string> outputStreamWriterTypes = new List<string>();
        // A standalone OutputStreamWriter is not held to a single argument. One argument is passed
        // on as written, and two arguments get the charset mapped, for example (s, "UTF-8") giving
        // (s, System.Text.Encoding.UTF8).
        outputStreamWriterTypes.Add("OutputStreamWriter");
        outputStreamWriterTypes.Add("java.io.OutputStreamWriter");
        foreach (string typeName in outputStreamWriterTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                if (closeParen != -1)
                {
                    string argument = _g148._g154(line, openParen, closeParen);
                    if (argument.Length != 0)
                    {
                        string[] args = _g2538._g2582(argument, ',', false);
                        if (args.Length == 1)
                        {
                            line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamWriter(" + argument + ")");
                        }
                        else if (args.Length == 2)
                        {
                            string writerArgs = args[0].Trim() + ", " + ConvertCharset(args[1].Trim());
                            line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamWriter(" + writerArgs + ")");
                        }
                    }
                }
            }
        }
        // new BufferedReader()
        List<string> bufferedReaderTypes = new List<string>();
        bufferedReaderTypes.Add("BufferedReader");
        bufferedReaderTypes.Add("java.io.BufferedReader");
        // Mirrors the BufferedWriter loop for readers, and runs before the InputStreamReader and
        // FileReader loops for the same reason.
        foreach (string typeName in bufferedReaderTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                if (closeParen != -1)
                {
                    string argument = _g148._g154(line, openParen, closeParen);
                    if (argument.Length != 0 && _g2538._g2582(argument, ',', false).Length == 1)
                    {
                        string inner = argument;
                        if (Copyright_LorriVik_g2506._g2510(inner, App.Copyright_LorriVik_g66 + " InputStreamReader(") || Copyright_LorriVik_g2506._g2510(inner, App.Copyright_LorriVik_g66 + " java.io.InputStreamReader("))
                        {
                            int innerOpen = inner.IndexOf('(');
                            int innerClose = _g148.Copyright_LorriVik_g156(inner, innerOpen);
                            if (innerClose == inner.Length - 1)
                            {
                                // Up to two inner arguments are taken. As with the writers, the
                                // second becomes an Encoding through ConvertCharset.
                                string[] innerArgs = _g2538._g2582(_g148._g154(inner, innerOpen, innerClose), ',', false);
                                if (innerArgs.Length == 1)
                                {
                                    line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamReader(" + innerArgs[0].Trim() + ")");
                                }
                                else if (innerArgs.Length == 2)
                                {
                                    string readerArgs = innerArgs[0].Trim() + ", " + ConvertCharset(innerArgs[1].Trim());
                                    line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamReader(" + readerArgs + ")");
                                }
                            }
                        }
                        else if (Copyright_LorriVik_g2506._g2510(inner, App.Copyright_LorriVik_g66 + " FileReader(") || Copyright_LorriVik_g2506._g2510(inner, App.Copyright_LorriVik_g66 + " java.io.FileReader("))
                        {
                            // A wrapped FileReader is collapsed only when it has one argument.
                            int innerOpen = inner.IndexOf('(');
                            int innerClose = _g148.Copyright_LorriVik_g156(inner, innerOpen);
                            if (innerClose == inner.Length - 1)
                            {
                                string[] innerArgs = _g2538._g2582(_g148._g154(inner, innerOpen, innerClose), ',', false);
                                if (innerArgs.Length == 1)
                                {
                                    line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamReader(" + innerArgs[0].Trim() + ")");
                                }
                            }
                        }
                    }
                }
            }
        }
        // new InputStreamReader()
        List<string> inputStreamReaderTypes = new List<string>();
        inputStreamReaderTypes.Add("InputStreamReader");
        inputStreamReaderTypes.Add("java.io.InputStreamReader");
        // A standalone InputStreamReader with one or two arguments becomes a StreamReader. The
        // first argument is trimmed in both cases.
        foreach (string typeName in inputStreamReaderTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                if (closeParen != -1)
                {
                    string argument = _g148._g154(line, openParen, closeParen);
                    if (argument.Length != 0)
                    {
                        string[] args = _g2538._g2582(argument, ',', false);
                        if (args.Length == 1)
                        {
                            line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamReader(" + args[0].Trim() + ")");
                        }
                        else if (args.Length == 2)
                        {
                            string readerArgs = args[0].Trim() + ", " + ConvertCharset(args[1].Trim());
                            line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamReader(" + readerArgs + ")");
                        }
                    }
                }
            }
        }
        // new FileReader()
        List<string> fileReaderTypes = new List<string>();
        fileReaderTypes.Add("FileReader");
        fileReaderTypes.Add("java.io.FileReader");
        // A FileReader becomes a StreamReader over its path, with a wrapping File construction
        // unwrapped as in the stream loops.
        foreach (string typeName in fileReaderTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                if (closeParen != -1)
                {
                    string argument = _g148._g154(line, openParen, closeParen);
                    if (argument.Length != 0 && _g2538._g2582(argument, ',', false).Length == 1)
                    {
                        string path = argument;
                        if (Copyright_LorriVik_g2506._g2510(path, App.Copyright_LorriVik_g66 + " File(") || Copyright_LorriVik_g2506._g2510(path, App.Copyright_LorriVik_g66 + " java.io.File("))
                        {
                            int innerOpen = path.IndexOf('(');
                            int innerClose = _g148.Copyright_LorriVik_g156(path, innerOpen);
                            if (innerClose == path.Length - 1)
                            {
                                path = _g148._g154(path, innerOpen, innerClose);
                            }
                        }
                        line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamReader(" + path + ")");
                    }
                }
            }
        }
        // new FileWriter()
        List<string> fileWriterTypes = new List<string>();
        fileWriterTypes.Add("FileWriter");
        fileWriterTypes.Add("java.io.FileWriter");
        // A FileWriter becomes a StreamWriter over its path. Only single-argument forms are
        // converted.
        foreach (string typeName in fileWriterTypes)
        {
            int pos = -1;
            while ((pos = _g2538._g2584(line, App.Copyright_LorriVik_g66 + " " + typeName + "(", pos + 1, true)) > -1)
            {
                if (App._g84)
                    return;
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
                if (closeParen != -1)
                {
                    string argument = _g148._g154(line, openParen, closeParen);
                    if (argument.Length != 0 && _g2538._g2582(argument, ',', false).Length == 1)
                    {
                        string path = argument;
                        if (Copyright_LorriVik_g2506._g2510(path, App.Copyright_LorriVik_g66 + " File(") || Copyright_LorriVik_g2506._g2510(path, App.Copyright_LorriVik_g66 + " java.io.File("))
                        {
                            int innerOpen = path.IndexOf('(');
                            int innerClose = _g148.Copyright_LorriVik_g156(path, innerOpen);
                            if (innerClose == path.Length - 1)
                            {
                                path = _g148._g154(path, innerOpen, innerClose);
                            }
                        }
                        line = _g2538._g2578(line, pos, ++closeParen - pos, App.Copyright_LorriVik_g66 + " System.IO.StreamWriter(" + path + ")");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns C# expression text for a charset argument, or the input unchanged when it is not
    /// recognised.
    /// </summary>
    private static string ConvertCharset(string charset)
    {
        if (_g2538.Copyright_LorriVik_g2566(charset))
        {
            // When _g2566 accepts the text, its first and last characters are dropped before the
            // switch. For example, "\"UTF-8\"" gives UTF-8, which maps to
            // System.Text.Encoding.UTF8. The spellings listed are matched exactly, with no case
            // folding beyond the variants written out.
            switch (charset.Substring(1, charset.Length - 2))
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

                // An unlisted name such as "\"ISO-8859-1\"" comes back as the original text,
                // delimiters included.
                default:
                    return charset;
            }
        }
        else if (Copyright_LorriVik_g2506._g2512(charset, ".US_ASCII"))
        {
            // Text not accepted by _g2566 is tested with _g2512 against .US_ASCII, .UTF_16BE,
            // .UTF_16LE and .UTF_8, in that order. UTF_16LE maps to Encoding.Unicode, which is
            // little-endian UTF-16 in .NET.
            return "System.Text.Encoding.ASCII";
        }
        else if (Copyright_LorriVik_g2506._g2512(charset, ".UTF_16BE"))
        {
            return "System.Text.Encoding.BigEndianUnicode";
        }
        else if (Copyright_LorriVik_g2506._g2512(charset, ".UTF_16LE"))
        {
            return "System.Text.Encoding.Unicode";
        }
        else if (Copyright_LorriVik_g2506._g2512(charset, ".UTF_8"))
        {
            return "System.Text.Encoding.UTF8";
        }
        // Anything else, such as a variable holding a charset, is returned as written.
        return charset;
    }

    /// <summary>
    /// Rewrites the call that begins at dotIndex on a writer or stream variable. close and flush
    /// are tried first through _g2252._g2257, and a successful rename ends the method.
    /// viaBaseStream routes byte writes through BaseStream.
    /// </summary>
    public static void ConvertWriteCall(ref string line, int startIndex, int dotIndex, bool viaBaseStream)
    {
        if (_g2252._g2257(ref line, dotIndex, "close", "Close", 0))
        {
            return;
        }
        if (_g2252._g2257(ref line, dotIndex, "flush", "Flush", 0))
        {
            return;
        }
        // The dotIndex < line.Length test keeps the match from being tried past the end of the
        // line.
        if (dotIndex < line.Length && _g2538.Copyright_LorriVik_g2561(line, dotIndex, ".write(", false, true, true))
        {
            int openParen = line.IndexOf('(', dotIndex);
            int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
            if (closeParen > -1)
            {
                string[] args = _g2538._g2582(_g148._g154(line, openParen, closeParen), ',', false);
                if (args.Length == 1)
                {
                    string argument = args[0].Trim();
                    _g197 argumentType;
                    string typeName;
                    string qualifier;
                    string arraySuffix;
                    // The single argument's type is resolved by _g2972._g2650 and _g3042. If
                    // resolution fails, the type is _g197.None and only the array suffix reported
                    // by _g2650 can still matter.
                    if (_g2972._g2650(argument, out typeName, out qualifier, out arraySuffix, false, false))
                    {
                        argumentType = _g2972._g3042(typeName);
                    }
                    else
                    {
                        argumentType = _g197.None;
                    }
                    // An SByte array is written whole. For "out.write(buf)", dotIndex is 3 and
                    // closeParen is 13, so the span from 4 with length 10 covers "write(buf)" and
                    // becomes "Write(buf, 0, buf.Length)".
                    if (arraySuffix.Length > 0 && argumentType == _g197.SByte)
                    {
                        if (viaBaseStream)
                        {
                            line = _g2538._g2578(line, dotIndex + 1, closeParen - dotIndex, "BaseStream.Write(" + argument + ", 0, " + argument + ".Length)");
                            return;
                        }
                        line = _g2538._g2578(line, dotIndex + 1, closeParen - dotIndex, "Write(" + argument + ", 0, " + argument + ".Length)");
                        return;
                    }
                    // Through BaseStream, a String argument keeps a plain Write on the writer
                    // itself. Any other single value goes to BaseStream.WriteByte.
                    if (viaBaseStream)
                    {
                        if (argumentType == _g197.String)
                        {
                            line = _g2538._g2578(line, dotIndex + 1, "write".Length, "Write");
                            return;
                        }
                        line = _g2538._g2578(line, dotIndex + 1, "write".Length, "BaseStream.WriteByte");
                        return;
                    }
                    // Without BaseStream routing, a non-array single value becomes WriteByte. Only
                    // the method name is replaced and the argument stays.
                    line = _g2538._g2578(line, dotIndex + 1, "write".Length, "WriteByte");
                    return;
                }
                if (args.Length == 3)
                {
                    string text = args[0].Trim();
                    string textTypeName;
                    string textQualifier;
                    string textArraySuffix;
                    if (_g2972._g2650(text, out textTypeName, out textQualifier, out textArraySuffix, false, false) && textArraySuffix.Length == 0 && _g2972._g3042(textTypeName) == _g197.String)
                    {
                        // A string with an offset and a count becomes one Substring write. For
                        // example, "w.write(s, 2, 5)" becomes "w.Write(s.Substring(2, 5))".
                        line = _g2538._g2578(line, dotIndex + 1, closeParen - dotIndex, "Write(" + text + ".Substring(" + args[1].Trim() + ", " + args[2].Trim() + "))");
                        return;
                    }
                    // Any other three-argument write keeps its arguments, and only the method name
                    // is capitalised.
                    line = _g2538._g2578(line, dotIndex + 1, "write".Length, "Write");
                }
            }
            // Write calls with two or with more than three arguments are left unchanged.
            return;
        }
    }

    /// <summary>
    /// The reader counterpart of ConvertWriteCall. close and read are tried through _g2252._g2257,
    /// and readLine is tried only when isBufferedReader is true. The first one that succeeds ends
    /// the method.
    /// </summary>
    public static void ConvertReadCall(ref string line, int startIndex, int dotIndex, bool isBufferedReader)
    {
        if (_g2252._g2257(ref line, dotIndex, "close", "Close", 0))
        {
            return;
        }
        if (_g2252._g2257(ref line, dotIndex, "read", "Read", 0))
        {
            return;
        }
        if (isBufferedReader && _g2252._g2257(ref line, dotIndex, "readLine", "ReadLine", 0))
        {
            return;
        }
        // A .read( call with arguments is handled only if none of the renames above returned.
        if (dotIndex < line.Length && _g2538.Copyright_LorriVik_g2561(line, dotIndex, ".read(", false, true, true))
        {
            int openParen = line.IndexOf('(', dotIndex);
            int closeParen = _g148.Copyright_LorriVik_g156(line, openParen);
            if (closeParen > -1)
            {
                string[] args = _g2538._g2582(_g148._g154(line, openParen, closeParen), ',', false);
                if (args.Length == 1)
                {
                    string buffer = args[0].Trim();
                    // A single buffer argument gets an explicit range. For example, "r.read(buf)"
                    // becomes "r.Read(buf, 0, buf.Length)".
                    line = _g2538._g2578(line, dotIndex + 1, closeParen - dotIndex, "Read(" + buffer + ", 0, " + buffer + ".Length)");
                    return;
                }
                if (args.Length == 3)
                {
                    // With three arguments, they already supply the buffer, offset and count, so
                    // only the name is capitalised. Other counts are left unchanged.
                    line = _g2538._g2578(line, dotIndex + 1, "read".Length, "Read");
                }
            }
            return;
        }
    }
}
