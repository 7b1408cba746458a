/*
 * Converts Java source text into VB.NET source text in two passes over a list of lines. MainPass
 * reads the lines one at a time and runs each through a long chain of converters. It tracks open
 * blocks and per-method facts in a ConversionState, and it collects Imports and hoisted
 * declarations, which it prepends as a header. FinalPass takes MainPass output and rewrites
 * keywords, operators, nullable types, attributes and line joins. It also turns getter and setter
 * methods, which carry markers in their trailing comments, into VB Property blocks, and it
 * prepends Option Infer and any missing Imports. Both passes edit the line list while walking it,
 * inserting generated lines ahead of the cursor or overwriting lines with the literal "ignore" so
 * that later iterations skip them. ConvertNested runs MainPass on a fragment and can share a
 * caller's ConversionState through a static stack, while a top-level MainPass resets the shared
 * ProgramContext and ScopeTracker singletons before it starts.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LorriVik;

/// <summary>
/// Has no instance data: MainPass, FinalPass and ConvertNested share only the static state stack
/// below and the singleton contexts they reach through the various Current properties.
/// </summary>
internal static class SourceConverter
{
    /// <summary>
    /// Holds the ConversionState of each active ConvertNested call, innermost on top. A null entry
    /// is allowed and makes MainPass build a fresh state. Each push in ConvertNested is paired with
    /// a pop in its finally block, so the stack depth returns to its old value even when a nested
    /// pass throws.
    /// </summary>
    private static readonly Stack<ConversionState> stateStack = new Stack<ConversionState>();

    /// <summary>
    /// Mutable state for one conversion run. MainPass creates one for a top-level pass, and a
    /// nested pass reuses the parent's instance so that block nesting and method facts carry across
    /// the fragment boundary.
    /// </summary>
    internal class ConversionState
    {
        /// <summary>
        /// Stack of open blocks, innermost on top. Statement handlers push an entry when they see a
        /// header such as if, while, catch or a method signature, and ConvertBraces matches the
        /// next opening brace against the top entry's BraceState and pops on closing braces.
        /// </summary>
        public Stack<CodeBlock> Blocks = new Stack<CodeBlock>();
        /// <summary>
        /// Maps alias names to qualified names, filled while import statements are converted. Each
        /// line is expanded through this map before conversion and, for ImportAliases, restored
        /// afterwards, so converters see full names while the output keeps the alias.
        /// </summary>
        public Dictionary<string, string> ImportAliases = new Dictionary<string, string>();
        public Dictionary<string, string> StaticImportAliases = new Dictionary<string, string>();
        /// <summary>
        /// True while lines belong to an enum body. MainPass then routes every non-brace line to
        /// EnumState.ConvertMember. The flag is set by an enum header and cleared when
        /// ConvertBraces closes the enum type or block.
        /// </summary>
        public bool InEnum;
        /// <summary>
        /// Receives every top-level output line, each attribute string and each inheritance string
        /// through Process. At the end of a top-level MainPass, Flush returns the text that goes at
        /// the head of the result. ConvertAPIDeclaration clears it.
        /// </summary>
        public DeclarationTracker PendingDeclarations = new DeclarationTracker();
        /// <summary>
        /// When true, lines skip declaration classification and are treated as statements (form
        /// Other). Method headers, any statement line, try and do set it, and EndMethodBody clears
        /// it. A nested pass starts from the value given by its caller.
        /// </summary>
        public bool InMethodBody;
        /// <summary>
        /// Set when the converted method name equals the VB New keyword. While it is set, leading
        /// Me( and MyBase( calls are rewritten to Me.New( and MyBase.New(, and EndMethodBody
        /// appends enum constructor code.
        /// </summary>
        public bool IsConstructor;
        public EnumConverter EnumState = new EnumConverter();
        public bool IsStatic;
        public string MethodName = "";
        public string ReturnType = "";
        /// <summary>
        /// Comes from the annotations on the current line, and is written by ExtractAnnotations on
        /// every line that reaches it. Abstract and interface member conversion reset it right
        /// after use, and EndMethodBody resets it when a method closes.
        /// </summary>
        public bool IsOverride;
        /// <summary>
        /// Holds the name of a bare "name:" label line. Such a line produces no output of its own;
        /// the name is kept here.
        /// </summary>
        public string PendingLabel = "";
        /// <summary>
        /// Built from the return type details of the current method header and used to rewrite the
        /// expression of each Return statement. It stays null when the signature gives no return
        /// type information, and EndMethodBody resets it so that it never carries over into the
        /// next method.
        /// </summary>
        public ReturnValueAdapter ReturnAdapter;
    }

    /// <summary>
    /// Converts a code fragment with MainPass in nested mode. Nested mode prepends no default
    /// package, resets no global trackers, emits no pending warnings and does not update
    /// App.CurrentSourceLine. The fragment starts inside a method body unless the caller says
    /// otherwise.
    /// </summary>
    public static string ConvertNested(string source, bool startInMethodBody = true, ConversionState parentState = null, bool trackIndent = false)
    {
        try
        {
            // Pushing parentState, even when it is null, keeps the push and the pop in the finally
            // block balanced. MainPass treats a null top entry as a request for fresh state.
            stateStack.Push(parentState);

            return MainPass(source, true, trackIndent, startInMethodBody, "");
        }
        finally { stateStack.Pop(); }
    }

    /// <summary>
    /// Converts source one line at a time and returns the joined VB text, with any flushed
    /// declarations and Imports in front. Each line goes through a fixed chain of steps, and a step
    /// can drop the line, stop conversion early with the line as it stands, or insert new lines
    /// after it. Those inserted lines are still ahead of the cursor, so the same loop converts them
    /// later. The method returns an empty string as soon as App.Cancelled is seen.
    /// </summary>
    public static string MainPass(string source, bool isNested, bool trackIndent, bool startInMethodBody, string fileName)
    {
        // Milliseconds from Environment.TickCount. The value is only used to report the elapsed
        // time to the profiler at the end.
        int startTime = Environment.TickCount;

        // Converted Imports lines are collected here instead of being written inline. They are
        // emitted in the header, after any flushed declarations and before the body.
        List<string> importLines = new List<string>();
        StringBuilder output = new StringBuilder();

        ConversionState state;
        // Only a nested call with a non-null state on the stack shares that state. A top-level
        // call always builds its own state, even if the stack is not empty.
        if (isNested && stateStack.Count > 0 && stateStack.Peek() != null)
        {
            state = stateStack.Peek();
        }
        else
        {
            state = new ConversionState();
            state.InMethodBody = startInMethodBody;
        }

        // Set by a package statement. From then on, every non-empty, non-package line gets one
        // extra indent, and End Namespace is appended when the pass ends or when the next package
        // statement is seen.
        bool inNamespace = false;
        string namespaceIndent = "";

        ImportRegistry imports = new ImportRegistry();
        bool packageAdded = false;

        // The prepended package line is handled by ConvertPackageStatement like any other line.
        // For example, with DefaultPackage "app" and no package token in the source, the text
        // gains "package app;" as its first line.
        if (!isNested)
        {
            if (Options.Translation.DefaultPackage.Length > 0 && StringUtils.IndexOfToken(source, JavaKeywords.Package, 0, true) == -1)
            {
                packageAdded = true;
                source = "package " + Options.Translation.DefaultPackage + ";\r\n" + source;
            }

            // A top-level pass starts from clean shared context and scopes. A nested pass keeps
            // whatever type and method context its caller has built.
            ProgramContext.Current.Reset();
            ScopeTracker.ResetAll();
            ScopeTracker.ResetType();
            ScopeTracker.ResetMethod();
        }

        List<string> lines = new List<string>(StringUtils.SplitLines(source));
        bool profiling = Profiler.IsEnabled;
        // The index starts at -1 and is incremented at the top of each iteration, so every
        // continue moves to the next line. The bound is read again on every iteration because
        // handlers insert lines, and some handlers step the index back so that the same position
        // is converted again.
        int index = -1;
        while (index < lines.Count - 1)
        {
            if (App.Cancelled)
                return "";

            // Warnings collected for the line are tied to the current line, and only in top-level
            // passes.
            if (!isNested)
            {
                Warnings.BeginLine();
            }

            // These are per-line outputs filled by the steps below: the trailing comment to
            // re-attach, the Inherits and Implements text to place after a type header, the
            // attribute text to place before the line, and a flag that pops a do-while block once
            // the line has been written.
            string comment = "";
            string inheritance = "";
            string attributes = "";
            bool closeBlock = false;
            DeclarationFormType form = DeclarationFormType.Other;

            // An exception in one line is reported through Warnings.ReportError, and the loop goes
            // on with the next line.
            try
            {
                // The increment happens inside the try block, so a line that throws is still
                // passed over on the next iteration.
                index++;
                // This is the position after which handlers insert generated lines. It starts at
                // the current line and is advanced by reference each time a handler inserts a
                // line, so several insertions stay in order.
                int insertIndex = index;
                string line = lines[index].TrimEnd('\r');

                // Handlers mark consumed lines this way: merged case labels, skipped blank lines
                // after imports, and moved or collapsed property lines.
                if (line == "ignore")
                {
                    continue;
                }

                if (!isNested)
                {
                    App.CurrentSourceLine = line;
                }

                if (profiling)
                {
                    Profiler.TraceLine(line, "MainPass", fileName, isNested);
                }

                // The single | evaluates both operands. With bool operands this gives the same
                // result as ||.
                if (!isNested | trackIndent)
                {
                    StringUtils.CurrentIndent = StringUtils.GetIndent(line);
                }

                // Package lines are not indented here, so that the Namespace line itself stays at
                // the outer level while its contents move one level in.
                if (inNamespace && !isNested && line.Length > 0 && !StringUtils.StartsWithToken(line, 0, JavaKeywords.Package, true, true, true))
                {
                    line = CodeConstants.Indent + line;
                }

                bool skipOutput = false;
                // This block runs once and serves as a breakable scope. A break with skipOutput
                // still false writes the line as it stands, while setting skipOutput before the
                // break drops the line entirely.
                do
                {
                    // Comment lines and blank lines skip conversion and are written unchanged.
                    if (StringUtils.StartsWithToken(line, 0, CommentHandler.Marker, true, true, true) || line.Trim().Length == 0)
                        break;

                    ScopeTracker.ResetLine();

                    // The trailing comment is cut off before conversion so that no converter
                    // rewrites its text. It is appended again after the converted line.
                    CommentHandler.ExtractTrailingComment(ref line, out comment);

                    if (Options.Output.LineTracking)
                    {
                        Options.Output.TrackLine(line, lines, index, ref insertIndex);
                    }

                    // Aliased names are expanded before conversion so that type and member lookups
                    // see qualified names.
                    TypeResolver.Current.ApplyImportAliases(ref line, state.ImportAliases);
                    TypeResolver.Current.ApplyImportAliases(ref line, state.StaticImportAliases);

                    if (!isNested)
                    {
                        App.CurrentLine = line;
                    }

                    line = StringUtils.ReplaceWord(line, "java.util.@function", "java.util.function", true, true);

                    // Import lines skip member and type replacement so that the imported name
                    // reaches ConvertImportStatement as written.
                    if (!StringUtils.StartsWithToken(line, 0, "import ", true, true, true))
                    {
                        MemberReplacements.ConvertMembers(ref line, lines, index);
                        MemberReplacements.ConvertFields(ref line);
                        TypeReplacements.ConvertTypes(ref line, false);
                        StatementConverter.ConvertStreams(ref line);
                    }

                    DeclarationConverter.ConvertAnnotations(ref line, lines, index);

                    // An anonymous class creation is tried three ways. A functional interface
                    // becomes a lambda head, Thread goes to ConvertThread, and anything else goes
                    // to the general AnonymousClassConverter.Convert. If none succeeds, the line
                    // and its block are commented out with a warning, and the commented line is
                    // written.
                    if (AnonymousClassConverter.TryFind(line, lines, index, out string baseTypeName, out string typeArguments, out int nameEnd, out int bodyStart, out int bodyEnd))
                    {
                        bool converted = false;
                        if (Options.Translation.ConvertFunctionalInterfaces && DeclarationForm.IsFunctionalInterface(baseTypeName))
                        {
                            if (DeclarationConverter.TryGetLambdaParameters(lines, bodyStart, bodyEnd, out string lambdaParameters))
                            {
                                // The text up to nameEnd is kept and the rest is replaced with a
                                // lambda head built from the single method's parameters. For
                                // example, a body method taking a and b gives "(a, b) ->".
                                line = line.Substring(0, nameEnd) + "(" + lambdaParameters + ") ->";
                                converted = true;
                            }
                        }
                        else if (baseTypeName == "Thread" || baseTypeName == "System.Threading.Thread" || baseTypeName == "java.lang.Thread")
                        {
                            StatementConverter.ConvertThread(ref line, lines, bodyStart, bodyEnd, out converted);
                        }
                        if (!converted && !AnonymousClassConverter.Convert(ref line, state.InMethodBody, state.IsStatic, state.ImportAliases, state.StaticImportAliases, baseTypeName, typeArguments, lines, index, nameEnd))
                        {
                            BlockCommenter.CommentOut(ref line, lines, index);
                            Warnings.Add(WarningType.AnonymousInnerClassCouldNotBeConverted);
                            break;
                        }
                    }

                    // Annotations are moved out of the line into the attributes text. As a side
                    // effect, state.IsOverride is set from this line's annotations.
                    DeclarationConverter.ExtractAnnotations(ref line, isNested, state.InEnum, out attributes, out state.IsOverride, out bool isAnnotationDefinition, out _);

                    // Annotation type definitions are commented out with a warning. Nothing else
                    // runs for the line after that, and the commented text is written.
                    if (isAnnotationDefinition)
                    {
                        Warnings.Add(WarningType.AnnotationDefinitions);
                        BlockCommenter.CommentOut(ref line, lines, index);
                    }
                    else
                    {
                        PreprocessorDirectives.Track(line, lines, index);

                        // Initializer blocks are handled on their own and may move the index. When
                        // the call returns true, the line is not written here.
                        if (DeclarationConverter.TryConvertInitializerBlock(ref line, lines, ref index, out bool isInitializerBlock))
                        {
                            skipOutput = true;
                            break;
                        }

                        // A line reported as an initializer block but not converted skips all
                        // further conversion and is written as it stands.
                        if (!isInitializerBlock)
                        {
                            MemberConverter.ConvertModifiers(ref line);

                            // Declarations inside interfaces are not hoisted.
                            if (ProgramContext.Current.TypeKind != TypeKind.InterfaceType)
                            {
                                HoistedDeclarations.Collect(ref line, lines, index, ref insertIndex, state, output);
                            }

                            ControlFlow.Normalize(ref line, out _);
                            // Braces and block keywords (else, try, finally, do, break) are
                            // handled first. When ConvertBraces reports the line as handled, it
                            // has already written what it needs, and the line itself is dropped.
                            ConvertBraces(ref line, state, out bool isBlockDelimiter, out bool braceHandled, isNested, output, lines, ref index, ref insertIndex, ref comment, ref closeBlock);

                            if (braceHandled)
                            {
                                skipOutput = true;
                                break;
                            }

                            if (!isBlockDelimiter)
                            {
                                bool convertAsMember = false;

                                // Enum members have their own converter, which can drop the line
                                // or finish it. A finished line is written without the general
                                // member path.
                                if (state.InEnum)
                                {
                                    bool skipEnumLine = false;
                                    bool enumLineDone = false;

                                    state.EnumState.ConvertMember(ref line, state, lines, index, output, ref attributes, ref comment, ref skipEnumLine, ref enumLineDone);

                                    if (skipEnumLine)
                                    {
                                        skipOutput = true;
                                        break;
                                    }
                                    if (enumLineDone)
                                        break;
                                }
                                else if (ProgramContext.Current.TypeKind == TypeKind.InterfaceType)
                                {
                                    bool interfaceLineDone = false;

                                    // Members that the classifier accepts as convertible set
                                    // convertAsMember and then continue through the general path
                                    // below. Default, private and static interface methods, and
                                    // interface fields, are commented out and finished here.
                                    ConvertInterfaceMember(ref line, state, lines, index, ref convertAsMember, ref comment, ref interfaceLineDone);

                                    if (interfaceLineDone)
                                        break;
                                }

                                if (ProgramContext.Current.TypeKind != TypeKind.InterfaceType || convertAsMember)
                                {
                                    // The trailing semicolon is removed before further conversion,
                                    // but the fact is remembered for the block check and the
                                    // empty-loop case of while.
                                    bool endsWithSemicolon = TextHelper.EndsWith(line, ';');
                                    if (endsWithSemicolon)
                                    {
                                        line = line.TrimEnd(';', ' ');
                                    }

                                    // A line made only of semicolons becomes empty here and is
                                    // written as a whitespace-only line.
                                    if (line.Trim().Length == 0)
                                    {
                                        break;
                                    }

                                    bool isField = false;
                                    bool isLambda = false;

                                    // The semicolon is put back for this check so the helper sees
                                    // the statement as written.
                                    bool hasBlock = BlockCommenter.IsFollowedByBlock(line + (endsWithSemicolon ? ";" : ""), lines, index);

                                    // Inside a method body every line is a statement. Declaration
                                    // forms are only classified at type level.
                                    if (state.InMethodBody)
                                    {
                                        form = DeclarationFormType.Other;
                                    }
                                    else
                                    {
                                        form = DeclarationForm.Classify(line, hasBlock, ProgramContext.Current.GetTypeName());

                                        bool formSkipsOutput = false;
                                        bool formDone = false;
                                        // Each declaration form has its own converter.
                                        // formSkipsOutput marks forms whose converter has already
                                        // written or collected the line (API declarations and
                                        // imports). formDone marks forms whose converted line is
                                        // final (records and packages).
                                        switch (form)
                                        {
                                            case DeclarationFormType.AbstractMethodHeader:
                                                ConvertAbstractMethodHeader(ref line, state, lines, index, ref comment);
                                                break;
                                            case DeclarationFormType.APIDeclaration:
                                                ConvertAPIDeclaration(ref line, state, output);
                                                formSkipsOutput = true;
                                                break;
                                            case DeclarationFormType.MethodHeader:
                                                ConvertMethodHeader(ref line, state, lines, index, ref comment);
                                                break;
                                            case DeclarationFormType.ClassHeader:
                                                ConvertClassHeader(ref line, state, lines, index, inNamespace, ref attributes, ref inheritance);
                                                break;
                                            case DeclarationFormType.InterfaceHeader:
                                                ConvertInterfaceHeader(ref line, state, lines, index, ref inheritance);
                                                break;
                                            case DeclarationFormType.RecordHeader:
                                                Warnings.Add(WarningType.RecordsNotConverted);
                                                BlockCommenter.CommentOut(ref line, lines, index);
                                                formDone = true;
                                                break;
                                            case DeclarationFormType.EnumHeader:
                                                // InEnum is set before ConvertHeader runs, and
                                                // ConvertHeader can change form by reference.
                                                state.InEnum = true;
                                                state.EnumState.ConvertHeader(ref line, state, ref form);
                                                break;
                                            case DeclarationFormType.FieldDeclaration:
                                                // A transient field gets the System.NonSerialized
                                                // attribute, which is added to any attributes the
                                                // line already has.
                                                MemberConverter.ConvertFieldDeclaration(ref line, ProgramContext.Current.GetTypeName(), false, ProgramContext.Current.FieldNames, lines, fileName, out bool isTransient, state.ImportAliases, state.StaticImportAliases);
                                                if (isTransient)
                                                {
                                                    AddAttribute(ref attributes, "System.NonSerialized");
                                                }
                                                isField = true;
                                                // Anonymous classes queued while converting the
                                                // field initializer are inserted after the field, at
                                                // insertIndex.
                                                AnonymousClassConverter.AppendPending(lines, ref insertIndex);
                                                break;
                                            case DeclarationFormType.ImportStatement:
                                                ConvertImportStatement(ref line, lines, index, output, state, imports, importLines);
                                                formSkipsOutput = true;
                                                break;
                                            case DeclarationFormType.PackageStatement:
                                                ConvertPackageStatement(ref line, output, packageAdded, isNested, ref inNamespace, ref namespaceIndent);
                                                formDone = true;
                                                break;
                                        }

                                        if (formSkipsOutput)
                                        {
                                            skipOutput = true;
                                            break;
                                        }
                                        if (formDone)
                                            break;
                                    }

                                    if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration)
                                    {
                                        MemberConverter.ConvertLocalDeclarations(ref line, state);
                                    }

                                    // A statement seen at type level also switches the state into
                                    // method-body mode. Later lines then skip classification until
                                    // EndMethodBody clears the flag.
                                    if (form == DeclarationFormType.Other)
                                    {
                                        state.InMethodBody = true;

                                        // Local class declarations are commented out with a
                                        // warning and written as comments.
                                        if (StringUtils.IsTokenAt(line, 0, JavaKeywords.Class, true, false, true))
                                        {
                                            Warnings.Add(WarningType.LocalClasses);
                                            BlockCommenter.CommentOut(ref line, lines, index);
                                            break;
                                        }

                                        if (StringUtils.StartsWithToken(line, 0, "assert", true, false, true))
                                        {
                                            DeclarationConverter.ConvertAssert(ref line);
                                        }
                                        else if (SourceScanner.IsLambdaStart(line))
                                        {
                                            MemberConverter.ConvertLambda(ref line, state, lines, ref insertIndex);
                                            isLambda = true;
                                        }
                                        else if (ControlFlow.IsIf(line))
                                        {
                                            ControlFlow.EnsureBraces(lines, index);

                                            StatementConverter.ConvertCondition(ref line);

                                            // There are two replacements, one for the keyword
                                            // followed by a space and one for the keyword written
                                            // directly against the parenthesis.
                                            line = StringUtils.ReplaceToken(line, JavaKeywords.If + " (", VbKeywords.If + " ", false, false, true);
                                            line = StringUtils.ReplaceToken(line, JavaKeywords.If + "(", VbKeywords.If + " ", false, false, true);
                                            line = StringUtils.RemoveLast(line, ')');
                                            line = line + " " + VbKeywords.Then;

                                            // The block is pushed now, so the opening brace that
                                            // EnsureBraces guarantees can be matched against it in
                                            // ConvertBraces.
                                            state.Blocks.Push(new CodeBlock(BlockKind.IfBlock, StringUtils.GetIndent(line), state));
                                        }
                                        else if (ControlFlow.IsElseIf(line))
                                        {
                                            // An else-if goes through the same condition rewrite
                                            // as if, but its braces are not forced here. The check
                                            // after conversion opens a nested If when its body
                                            // starts with another if.
                                            StatementConverter.ConvertCondition(ref line);

                                            line = StringUtils.ReplaceToken(line, JavaKeywords.ElseIf + " (", VbKeywords.ElseIf + " ", false, false, true);
                                            line = StringUtils.ReplaceToken(line, JavaKeywords.ElseIf + "(", VbKeywords.ElseIf + " ", false, false, true);
                                            line = StringUtils.RemoveLast(line, ')');
                                            line = line + " " + VbKeywords.Then;

                                            state.Blocks.Push(new CodeBlock(BlockKind.ElseIfBlock, StringUtils.GetIndent(line), state));
                                        }
                                        else if (ControlFlow.IsFor(line))
                                        {
                                            ControlFlow.EnsureBraces(lines, index);
                                            // A loop that ForLoop converts into a Do While also
                                            // gets assignments inside its condition hoisted out of
                                            // the condition.
                                            ConvertForLoop(ref line, state, output, lines, index);
                                            if (StringUtils.StartsWithToken(line, 0, "Do While", true, true, true))
                                            {
                                                LoopConditionHelper.HoistAssignments(ref line, lines, index);
                                            }
                                        }
                                        else if (ControlFlow.IsWhile(line, out bool isWhile, out bool isDoWhileEnd))
                                        {
                                            if (isWhile)
                                            {
                                                StatementConverter.ConvertCondition(ref line);

                                                // An empty-bodied "while (cond);" gets an indented
                                                // lone ';' inserted as its body. The flag is then
                                                // cleared so that the body does not depend on the
                                                // removed semicolon.
                                                if (endsWithSemicolon)
                                                {
                                                    lines.Insert(index + 1, StringUtils.GetIndent(line) + CodeConstants.Indent + ";");
                                                    endsWithSemicolon = false;
                                                }

                                                ControlFlow.EnsureBraces(lines, index);

                                                string whileKeyword = VbKeywords.While + " ";
                                                line = StringUtils.ReplaceToken(line, JavaKeywords.While + " (", whileKeyword, false, false, true);
                                                line = StringUtils.ReplaceToken(line, JavaKeywords.While + "(", whileKeyword, false, false, true);
                                                line = StringUtils.RemoveLast(line, ')');

                                                CodeBlock whileBlock = new CodeBlock(BlockKind.WhileBlock, StringUtils.GetIndent(line), state);
                                                state.Blocks.Push(whileBlock);
                                                LoopConditionHelper.HoistAssignments(ref line, lines, index);
                                            }
                                            else if (isDoWhileEnd)
                                            {
                                                StatementConverter.ConvertCondition(ref line);

                                                // Only when the innermost block is a do-while is
                                                // closeBlock set, which pops that block after the
                                                // line is written. The converter is told whether the
                                                // brace shares the line ("}while") and gets the
                                                // block's PendingCode.
                                                if (state.Blocks.Count > 0)
                                                {
                                                    CodeBlock doBlock = state.Blocks.Peek();
                                                    if (doBlock.Kind == BlockKind.DoWhileBlock)
                                                    {
                                                        closeBlock = true;
                                                        VbSyntaxConverter.ConvertDoWhileCondition(ref line, TextHelper.StartsWith(TextHelper.RemoveWhitespace(line.TrimStart()), "}while"), doBlock.PendingCode, output);
                                                    }
                                                }
                                            }
                                        }
                                        else if (StringUtils.StartsWithToken(line, 0, VbKeywords.Return, true, false, true))
                                        {
                                            // The returned expression, cut after the Return
                                            // keyword and stripped of trailing semicolons and
                                            // spaces, is given to the adapter. The line is rebuilt
                                            // only when Adapt reports a change. For example,
                                            // "Return x;" passes "x".
                                            if (state.ReturnAdapter != null)
                                            {
                                                int returnIndex = TextHelper.IndexOf(line, VbKeywords.Return);
                                                if (returnIndex > -1)
                                                {
                                                    string returnValue = line.Substring(returnIndex + VbKeywords.Return.Length).TrimStart().TrimEnd(';', ' ');

                                                    if (state.ReturnAdapter.Adapt(ref returnValue))
                                                    {
                                                        line = StringUtils.GetIndent(line) + VbKeywords.Return + " " + returnValue;
                                                    }
                                                }
                                            }
                                        }
                                        else if (StringUtils.StartsWithToken(line, 0, JavaKeywords.Catch, true, false, true))
                                        {
                                            // The current block depth is passed to ConvertCatch
                                            // before the catch block is pushed.
                                            MemberConverter.ConvertCatch(ref line, state.Blocks.Count);

                                            state.Blocks.Push(new CodeBlock(BlockKind.CatchBlock, StringUtils.GetIndent(line), state));
                                        }
                                        else if (StringUtils.StartsWithToken(line, 0, JavaKeywords.Throw, true, false, true))
                                        {
                                            line = StringUtils.ReplaceToken(line, JavaKeywords.Throw, VbKeywords.Throw, false, false, true);
                                        }
                                        else if (StringUtils.StartsWithToken(line, 0, JavaKeywords.Case, true, false, true))
                                        {
                                            DeclarationConverter.ConvertCaseExpression(ref line);

                                            // If the run of case labels leads straight into
                                            // "default:", the merged label line is dropped. Those
                                            // labels have no body of their own, and the default
                                            // line that follows becomes Case Else.
                                            ConvertCaseLabel(ref line, state, lines, index, out bool reachesDefault);

                                            if (reachesDefault)
                                            {
                                                skipOutput = true;
                                                break;
                                            }
                                        }
                                        else if (hasBlock && StringUtils.StartsWithToken(line, 0, JavaKeywords.Switch, true, false, true))
                                        {
                                            // The switch block is pushed before ConvertSwitch
                                            // runs. ConvertSwitch records the switch type on the
                                            // block, which ConvertCaseLabel later uses to qualify
                                            // bare case values.
                                            CodeBlock switchBlock = new CodeBlock(BlockKind.SwitchBlock, StringUtils.GetIndent(line), state);
                                            state.Blocks.Push(switchBlock);
                                            switchBlock.ConvertSwitch(ref line);
                                            VbSyntaxConverter.ConvertSelectCase(ref line);
                                        }
                                        else if (TextHelper.RemoveWhitespace(line) == JavaKeywords.Default + ":")
                                        {
                                            VbSyntaxConverter.MarkDefaultCase(lines, index);

                                            // When the default case is moved elsewhere in the
                                            // list, the index is stepped back so that whatever
                                            // line now sits at this position is converted on the
                                            // next iteration.
                                            if (VbSyntaxConverter.MoveDefaultCase(lines, index))
                                            {
                                                index--;
                                                skipOutput = true;
                                                break;
                                            }

                                            if (ControlFlow.HasFallThrough(line, lines, index))
                                            {
                                                Warnings.Add(WarningType.FallThroughFromNonEmptyCase);
                                            }

                                            // "default:" becomes Case Else without the trailing
                                            // colon, and the resolver's block depth is set to the
                                            // current stack size.
                                            line = StringUtils.ReplaceToken(line, JavaKeywords.Default, VbKeywords.CaseElse, false, false, true);
                                            line = line.TrimEnd(':');

                                            TypeResolver.Current.SetBlockDepth(state.Blocks.Count);
                                        }
                                        else if (TextHelper.EndsWith(line, ':') && WordHelper.IsIdentifier(line.TrimEnd(':').Trim()))
                                        {
                                            state.PendingLabel = line.TrimEnd(':').TrimEnd();
                                            skipOutput = true;
                                            break;
                                        }
                                        else if (StringUtils.StartsWithToken(line, 0, JavaKeywords.Break, true, false, true))
                                        {
                                            // A labelled break becomes a GoTo aimed at the label
                                            // with BreakLabelSuffix appended. For example, "break
                                            // outer;" becomes "GoTo outer" followed by the suffix.
                                            line = StringUtils.ReplaceToken(line, JavaKeywords.Break, "GoTo", false, false, true);
                                            line = line.TrimEnd(';').TrimEnd() + DeclarationForm.BreakLabelSuffix;
                                        }
                                        else if (StringUtils.StartsWithToken(line, 0, JavaKeywords.Continue, true, false, true))
                                        {
                                            line = StringUtils.ReplaceToken(line, JavaKeywords.Continue, "GoTo", false, false, true);
                                            line = line.TrimEnd(';').TrimEnd() + DeclarationForm.ContinueLabelSuffix;
                                        }
                                        else if (StringUtils.StartsWithToken(line, 0, "synchronized", true, false, true))
                                        {
                                            MemberConverter.ConvertSynchronized(ref line);

                                            state.Blocks.Push(new CodeBlock(BlockKind.LockBlock, StringUtils.GetIndent(line), state));
                                        }
                                        else if (hasBlock && StringUtils.StartsWithToken(line, 0, JavaKeywords.Try, true, false, true))
                                        {
                                            // A try that uses resources is pushed as a
                                            // resource-management block so that its closing can
                                            // differ. The break skips the rest of the pipeline,
                                            // and the converted try line is written as it stands.
                                            StatementConverter.ConvertTry(ref line, lines, index, output, out bool usesResources);
                                            if (usesResources)
                                            {
                                                state.Blocks.Push(new CodeBlock(BlockKind.TryWithResourceManagementBlock, StringUtils.GetIndent(line), state));
                                            }
                                            else
                                            {
                                                state.Blocks.Push(new CodeBlock(BlockKind.TryBlock, StringUtils.GetIndent(line), state));
                                            }
                                            break;
                                        }
                                        else if (hasBlock && StringUtils.StartsWithToken(line, 0, "Using ", true, false, true))
                                        {
                                            state.Blocks.Push(new CodeBlock(BlockKind.UsingBlock, StringUtils.GetIndent(line), state));
                                        }

                                        if (!isNested)
                                        {
                                            // When the statement is split into a conditional
                                            // block, the current top block is closed and its body
                                            // reopened, and an If block is pushed for the new
                                            // branch. This runs only in top-level passes.
                                            DeclarationConverter.ConvertConditionalBlock(ref line, output, lines, index, out bool startsConditionalBlock);
                                            if (startsConditionalBlock)
                                            {
                                                state.Blocks.Peek().Close();
                                                state.Blocks.Peek().OpenBody();
                                                state.Blocks.Push(new CodeBlock(BlockKind.IfBlock, StringUtils.GetIndent(line), state));
                                            }
                                        }

                                        // A conditional assignment that needs its own If block
                                        // uses the same close, reopen and push sequence as the
                                        // conditional block above.
                                        VbSyntaxConverter.ConvertConditionalAssignment(ref line, lines, index, output, out bool startsAssignmentBlock);
                                        if (startsAssignmentBlock)
                                        {
                                            state.Blocks.Peek().Close();
                                            state.Blocks.Peek().OpenBody();
                                            state.Blocks.Push(new CodeBlock(BlockKind.IfBlock, StringUtils.GetIndent(line), state));
                                        }

                                        string memberPrefix = ProgramContext.Current.MemberPrefix;
                                        if (memberPrefix.Length > 0)
                                        {
                                            PrefixApplier.Apply(ref line, memberPrefix);
                                        }

                                        // Lambda and field lines are flagged so the assignment
                                        // converter treats them as declarations rather than plain
                                        // statements.
                                        StatementConverter.ConvertAssignments(ref line, isLambda | isField);
                                        StatementConverter.ConvertIncrementDecrement(ref line);

                                        // In constructors, "Me (" and "MyBase (" are first written
                                        // without the space. A line that then starts with either
                                        // call is rewritten to call New, so "Me(1, 2)" becomes
                                        // "Me.New(1, 2)".
                                        if (state.IsConstructor)
                                        {
                                            line = StringUtils.ReplaceToken(line, VbKeywords.Me + " (", VbKeywords.Me + "(", false, false, true);
                                            line = StringUtils.ReplaceToken(line, VbKeywords.MyBase + " (", VbKeywords.MyBase + "(", false, false, true);
                                            if (StringUtils.StartsWithToken(line, 0, VbKeywords.Me + "(", true, true, true))
                                            {
                                                line = StringUtils.ReplaceWord(line, VbKeywords.Me, VbKeywords.Me + "." + VbKeywords.New, false, true);
                                            }
                                            if (StringUtils.StartsWithToken(line, 0, VbKeywords.MyBase + "(", true, true, true))
                                            {
                                                line = StringUtils.ReplaceWord(line, VbKeywords.MyBase, VbKeywords.MyBase + "." + VbKeywords.New, false, true);
                                            }
                                        }
                                    }

                                    if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration || form == DeclarationFormType.AbstractMethodHeader || form == DeclarationFormType.MethodHeader)
                                    {
                                        ImportManager.ConvertQualifiedNames(ref line, isLambda | isField);
                                    }

                                    if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration)
                                    {
                                        if (App.IsSnippet)
                                        {
                                            SnippetTracker.Record(line);
                                        }

                                        DeclarationConverter.ConvertVarargs(ref line);
                                        // Statements and fields go through these expression
                                        // converters in this order. Each one works on the result
                                        // of the one before.
                                        StatementConverter.ConvertImportedMembers(ref line, imports, state.InEnum);
                                        StatementConverter.ConvertStringMethods(ref line);

                                        StatementConverter.ConvertNewArrays(ref line);
                                        if (form == DeclarationFormType.Other)
                                        {
                                            VbSyntaxConverter.ConvertIncrements(ref line);
                                        }

                                        MemberConverter.ConvertArrays(ref line, output, lines, index, state);
                                        StatementConverter.ConvertBitwise(ref line);

                                        // ConvertEquality runs only when the line contains == or
                                        // !=.
                                        if (TextHelper.IndexOf(line, "==") > -1 || TextHelper.IndexOf(line, "!=") > -1)
                                        {
                                            MemberConverter.ConvertEquality(ref line);
                                        }
                                        VbSyntaxConverter.ConvertStringConcatenation(ref line);
                                        VbSyntaxConverter.ConvertNullChecks(ref line, lines, index, false);
                                        MemberConverter.ConvertCasts(ref line);
                                        MemberConverter.ConvertInstanceOf(ref line);
                                    }

                                    // The resolver steps share the current type name and lambda or
                                    // field flag. Local references are resolved only for
                                    // statements, not for field declarations.
                                    if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration)
                                    {
                                        TypeResolver.Current.ResolveObjectCreations(ref line, false);
                                        TypeResolver.Current.ResolveMethodCalls(ref line, false);

                                        string typeName = ProgramContext.Current.GetTypeName();

                                        TypeResolver.Current.ResolveFieldReferences(ref line, typeName, isLambda | isField, state);
                                        TypeResolver.Current.ResolveStaticReferences(ref line, typeName, isLambda | isField, state);
                                        TypeResolver.Current.ResolveMemberReferences(ref line, typeName, isLambda | isField, state);
                                        if (form == DeclarationFormType.Other)
                                            TypeResolver.Current.ResolveLocalReferences(ref line, typeName, isLambda, state);
                                        TypeResolver.Current.ResolveCasts(ref line, typeName, isLambda | isField, state);
                                        TypeResolver.Current.ResolveArrayAccess(ref line, typeName, isLambda | isField, state);
                                        TypeResolver.Current.ResolveQualifiedNames(ref line, state, typeName, isLambda | isField);
                                        TypeResolver.Current.ResolveGenericArguments(ref line, typeName, isLambda | isField, state);
                                    }

                                    if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration)
                                    {
                                        List<string> declarations = null;
                                        string originalLine = line;
                                        // When SplitDeclarations returns a list, the declaration
                                        // is expanded into separate lines inserted at insertIndex.
                                        // The original line is dropped, except for a lambda, which
                                        // keeps its line.
                                        VbSyntaxConverter.SplitDeclarations(ref line, ref declarations, isField);

                                        if (declarations != null)
                                        {
                                            VbSyntaxConverter.ExpandDeclarations(ref line, originalLine, declarations, isLambda, lines, ref insertIndex);
                                            if (!isLambda)
                                            {
                                                skipOutput = true;
                                                break;
                                            }
                                        }

                                        StatementConverter.ConvertCharLiterals(ref line);
                                        DeclarationConverter.ConvertLabels(ref line);
                                    }

                                    // A ternary that needs a real If block uses the same close,
                                    // reopen and push sequence as the conditional blocks above.
                                    MemberConverter.ConvertTernary(ref line, form, output, lines, ref insertIndex, out bool startsTernaryBlock);
                                    if (startsTernaryBlock)
                                    {
                                        state.Blocks.Peek().Close();
                                        state.Blocks.Peek().OpenBody();
                                        state.Blocks.Push(new CodeBlock(BlockKind.IfBlock, StringUtils.GetIndent(line), state));
                                    }

                                    // A converter above can turn the whole line into the literal
                                    // "ignore", which drops it from output.
                                    if (line == "ignore")
                                    {
                                        skipOutput = true;
                                        break;
                                    }

                                    // Method headers skip the array declaration rewrite.
                                    if (form != DeclarationFormType.MethodHeader)
                                    {
                                        VbSyntaxConverter.ConvertArrayDeclarations(ref line);
                                    }

                                    VbSyntaxConverter.ConvertOperators(ref line);

                                    if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration)
                                    {
                                        StatementConverter.ConvertShiftOperators(ref line);
                                        StatementConverter.ConvertLogicalOperators(ref line);
                                    }

                                    // Each occurrence of ConverterTempAmpersand becomes "&" only
                                    // after every converter above has run on the line.
                                    line = line.Replace("ConverterTempAmpersand", "&");
                                }

                                int wildcardIndex = -1;
                                bool hasWildcard = false;
                                // Each occurrence of the wildcard marker is rewritten in turn, and
                                // the search restarts one character past the last match. Every
                                // occurrence adds a WildcardGenerics warning.
                                while ((wildcardIndex = TextHelper.IndexOf(line, "JavaToDotNetGenericWildcard", wildcardIndex + 1)) > -1)
                                {
                                    if (App.Cancelled)
                                        return "";

                                    Warnings.Add(WarningType.WildcardGenerics);

                                    hasWildcard = true;

                                    // A marker right after "(Of " or after a comma is a type
                                    // argument. With a following " As " constraint, the marker
                                    // through the closing parenthesis is replaced by the
                                    // constraint type. For example, "List(Of <marker> As Number)"
                                    // becomes "List(Of Number)", because the replaced range stops
                                    // just before the ')'. Without a constraint, the marker
                                    // becomes Object.
                                    if (StringUtils.IsTokenAt(line, wildcardIndex - 1, "(Of ", false, true, true) || StringUtils.PreviousChar(line, wildcardIndex - 1) == ',')
                                    {
                                        // extends or super constraint is being used
                                        int afterWildcard = wildcardIndex + "JavaToDotNetGenericWildcard".Length;
                                        if (StringUtils.StartsWithToken(line, afterWildcard, " " + VbKeywords.As + " ", false, true, true))
                                        {
                                            int constraintStart = TextHelper.IndexOf(line, " " + VbKeywords.As + " ", afterWildcard) + (" " + VbKeywords.As + " ").Length;

                                            int openIndex = line.LastIndexOf('(', wildcardIndex - 1);

                                            int closeIndex = BracketHelper.FindClosing(line, openIndex);

                                            if (closeIndex > -1)
                                            {
                                                string constraint = line.Substring(constraintStart, closeIndex - constraintStart).Trim();

                                                line = StringUtils.ReplaceRange(line, wildcardIndex, closeIndex - wildcardIndex, constraint);
                                            }
                                        }
                                        else
                                        {
                                            line = StringUtils.ReplaceRange(line, wildcardIndex, "JavaToDotNetGenericWildcard".Length, "Object");
                                        }
                                    }
                                    else
                                    {
                                        // Anywhere else the marker becomes "?".
                                        line = StringUtils.ReplaceRange(line, wildcardIndex, "JavaToDotNetGenericWildcard".Length, "?");
                                    }
                                }

                                if (!hasWildcard)
                                {
                                    if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration)
                                    {
                                        // Even with no marker, a "<?" outside literals in
                                        // App.CurrentLine still triggers the wildcard warning. "<
                                        // ?" is collapsed first so that spaced wildcards are
                                        // counted too.
                                        if (StringUtils.IndexOfOutsideLiterals(App.CurrentLine.Replace("< ?", "<?"), "<?", 0, false, true) > -1)
                                        {
                                            Warnings.Add(WarningType.WildcardGenerics);
                                        }
                                    }
                                }

                                if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration)
                                {
                                    StatementConverter.ConvertInstanceOf(ref line);
                                    StatementConverter.ConvertCasts(ref line);
                                    // When RemoveIfUnneeded reports a removal, the remaining steps
                                    // are skipped, and the line as it now stands is written.
                                    DeclarationConverter.RemoveIfUnneeded(ref line, out bool removed);
                                    if (removed)
                                    {
                                        break;
                                    }
                                    if (form == DeclarationFormType.Other)
                                    {
                                        StatementConverter.ConvertPrint(ref line);
                                    }
                                }

                                // Generics and array types are converted with a flag that tells
                                // whether the line is a method header.
                                MemberConverter.ConvertGenerics(ref line, form == DeclarationFormType.MethodHeader || form == DeclarationFormType.AbstractMethodHeader);
                                StatementConverter.ConvertArrayTypes(ref line, form == DeclarationFormType.MethodHeader || form == DeclarationFormType.AbstractMethodHeader);

                                // Aliases expanded at the start are turned back into their short
                                // forms, both in the line and in any Inherits or Implements text.
                                TypeResolver.Current.RestoreImportAliases(ref line, state.ImportAliases);

                                if (inheritance.Length > 0)
                                {
                                    TypeResolver.Current.RestoreImportAliases(ref inheritance, state.ImportAliases);
                                }

                                VbSyntaxConverter.ConvertNullLiteral(ref line);

                                if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration || form == DeclarationFormType.AbstractMethodHeader || form == DeclarationFormType.MethodHeader)
                                {
                                    ImportManager.ShortenQualifiedNames(ref line);
                                }

                                if (!isNested && form == DeclarationFormType.Other)
                                {
                                    // Only top-level statement lines tell the resolver that a
                                    // statement has ended.
                                    TypeResolver.Current.EndStatement();
                                }

                                if (form == DeclarationFormType.Other || form == DeclarationFormType.FieldDeclaration)
                                {
                                    if (Options.Translation.SimplifyStatements)
                                    {
                                        StatementConverter.SimplifyStatement(ref line);
                                    }
                                }

                                TypeResolver.Current.ApplyNameReplacements(ref line);

                                // An else-if whose opening brace has not yet been seen, and whose
                                // converted line starts with if, is treated like "else { if": the
                                // top block is closed and reopened and an If block is pushed.
                                if (form == DeclarationFormType.Other && state.Blocks.Count > 0 && state.Blocks.Peek().Kind == BlockKind.ElseIfBlock && state.Blocks.Peek().State == BraceState.WaitingForOpeningBrace && TextHelper.StartsWith(line.TrimStart(), "if"))
                                {
                                    state.Blocks.Peek().Close();
                                    state.Blocks.Peek().OpenBody();
                                    state.Blocks.Push(new CodeBlock(BlockKind.IfBlock, StringUtils.GetIndent(line), state));
                                }
                            }
                        }
                    }
                } while (false);

                if (skipOutput)
                {
                    continue;
                }

                // Pending warnings are written before the line so that they appear above it.
                if (!isNested)
                {
                    Warnings.AppendPending(output);
                }

                // Only top-level, non-comment lines go through PendingDeclarations.
                if (!isNested && !StringUtils.StartsWithToken(line, 0, CommentHandler.Marker, true, true, true))
                {
                    state.PendingDeclarations.Process(ref line);
                }

                // Attributes go on their own line at the same indent as the line. A " _"
                // continuation is added when implicit line continuation is turned off.
                if (attributes.Length > 0)
                {
                    state.PendingDeclarations.Process(ref attributes);
                    output.Append("\r\n" + StringUtils.GetIndent(line) + attributes);
                    if (!Options.Output.ImplicitLineContinuation)
                    {
                        output.Append(" _");
                    }
                }

                // If HoistedDeclarations does not take the line, it is appended with a CRLF
                // separator, except when it is the very first output.
                if (!HoistedDeclarations.TryAppend(ref line, output, state))
                {
                    if (output.Length == 0)
                    {
                        output.Append(line);
                    }
                    else
                    {
                        output.Append("\r\n" + line);
                    }
                }

                if (inheritance.Length > 0)
                {
                    MemberConverter.ConvertGenerics(ref inheritance, false);
                    state.PendingDeclarations.Process(ref inheritance);
                    bool hasBody = false;
                    // A newline follows the Inherits and Implements text only when the next line
                    // is an opening brace and the line after that is not blank. For example, a
                    // header at index 5 with "{" at 6 and a field at 7 gets the trailing newline.
                    if (index + 2 < lines.Count && StringUtils.StartsWithToken(lines[index + 1], 0, '{', true) && lines[index + 2].Trim().Length > 0)
                    {
                        hasBody = true;
                    }
                    if (hasBody)
                    {
                        output.Append(inheritance + "\r\n");
                    }
                    else
                    {
                        output.Append(inheritance);
                    }
                }
                // The comment cut off before conversion is put back after the line, after any
                // inheritance text.
                if (comment.Length > 0)
                {
                    output.Append(" " + CommentHandler.Marker + comment);
                }

                // A do-while block is popped only after its closing line has been written. The
                // resolver depth is then set to one more than the remaining block count.
                if (closeBlock && state.Blocks.Count > 0)
                {
                    BlockStack.CloseBlock(state, lines, index, false, out _, out _, out _, out _);
                    TypeResolver.Current.SetBlockDepth(state.Blocks.Count + 1);
                }

                // In snippets, the last code line of a method body closes the method. NextCodeLine
                // returns -1 when no code line follows. When only a Function or Sub block remains,
                // its End line is written before EndMethodBody resets the method state.
                if (state.InMethodBody && !isNested && App.IsSnippet && SourceScanner.NextCodeLine(lines, index + 1) == -1)
                {
                    if (state.Blocks.Count == 1)
                    {
                        if (state.Blocks.Peek().Kind == BlockKind.FunctionBlock)
                        {
                            output.Append("\r\n" + VbKeywords.EndFunction);
                        }
                        if (state.Blocks.Peek().Kind == BlockKind.SubBlock)
                        {
                            output.Append("\r\n" + VbKeywords.EndSub);
                        }
                    }
                    EndMethodBody(state, line, lines, ref insertIndex, output);
                }
            }
            catch (Exception ex)
            {
                Warnings.ReportError(output, isNested, ex);
            }
        }

        // An open namespace is closed at the end of a top-level pass, at the indent its Namespace
        // line had.
        if (!isNested)
        {
            if (inNamespace)
            {
                output.Append("\r\n" + namespaceIndent + VbKeywords.EndNamespace);
            }
        }

        string header = "";

        if (!isNested)
        {
            // The header order is flushed declarations first, then Imports lines, then a blank
            // line. The body's leading newlines are trimmed so there is exactly one blank line
            // between them. For example, one import gives "Imports ...\r\n\r\n" followed by the
            // body.
            string declarations = state.PendingDeclarations.Flush(output);
            if (declarations.Length > 0)
            {
                header = header + declarations + "\r\n";
            }
        }

        if (importLines.Count > 0)
        {
            foreach (string importLine in importLines)
            {
                header = header + importLine + "\r\n";
            }
        }

        if (profiling)
        {
            Profiler.RecordElapsed(fileName, Environment.TickCount - startTime, "MP");
        }

        if (header.Length > 0)
        {
            return header + "\r\n" + output.ToString().TrimStart('\r', '\n');
        }
        else
        {
            return output.ToString();
        }
    }

    /// <summary>
    /// Post-processes MainPass output into its final VB form. Each non-blank line goes through user
    /// replacements, keyword and operator rewrites, continuation joining, property assembly,
    /// nullable rewrites and formatting. Comment lines are only finalized. After the loop, the
    /// whole text gets conditional-flag cleanup, Option Infer, string replacements, missing Imports
    /// and the file header. Unless ignoreLineLimit is set, a line limit from App can stop the loop
    /// early.
    /// </summary>
    public static string FinalPass(string source, string fileName, bool ignoreLineLimit = false)
    {
        int startTime = Environment.TickCount;

        StringBuilder output = new StringBuilder();

        List<string> lines = new List<string>(StringUtils.SplitLines(source));

        // Index of a line to be joined onto the previous output line by attribute merging, or -1
        // when no merge is pending. While a merge is pending, no new merge is started.
        int attributeLineIndex = -1;

        string pendingAttributeComment = "";

        // Counts converted non-comment lines of two or more characters for the App line limit.
        // When the limit is reached, the loop stops and the lines after it are left out.
        int lineCount = 0;
        // Imports that converted lines are found to need. After the loop, only those whose text
        // does not already appear anywhere in the result are prepended.
        HashSet<string> requiredImports = new HashSet<string>();

        bool profiling = Profiler.IsEnabled;
        int index = -1;
        while (index < lines.Count - 1)
        {
            if (App.Cancelled)
                return "";

            index++;
            int insertIndex = index;
            string line = lines[index].TrimEnd('\r');

            if (line == "ignore")
            {
                continue;
            }

            if (profiling)
            {
                Profiler.TraceLine(line, "FinalPass", fileName, false);
            }

            // FinalPass always runs at top level, so warnings are started for every line.
            Warnings.BeginLine();

            string comment = "";

            try
            {
                bool isComment = false;

                // Blank lines pass through unchanged, and a single-character line is only
                // finalized.
                if (line.Trim().Length != 0)
                {
                    if (line.Trim().Length > 1)
                    {
                        // User replacements run first, before the line is classified, so they can
                        // affect every later step.
                        UserSettings.ApplyReplacements(ref line);

                        // Comment lines are finalized and flagged, then either attached by
                        // TryAppendComment or written without formatting.
                        if (StringUtils.StartsWithToken(line, 0, CommentHandler.Marker, true, true, true))
                        {
                            line = StringUtils.FinalizeLine(line);
                            isComment = true;
                        }
                        else
                        {
                            if (!ignoreLineLimit && App.IsLineLimited)
                            {
                                if (App.LineLimitReached(++lineCount, output))
                                    break;
                            }

                            App.CurrentLine = line;

                            CommentHandler.ExtractTrailingComment(ref line, out comment);

                            StatementConverter.ConvertKeywords(ref line);

                            StatementConverter.ConvertWrapperMembers(ref line);

                            StatementConverter.CollectRequiredImports(ref line, requiredImports);

                            // When the line is joined into its continuation, it is not written
                            // here. A pending attribute merge aimed at this index moves to the
                            // next line so that the merge still has a target.
                            if (SourceScanner.TryJoinContinuation(line, lines, ref insertIndex, comment))
                            {
                                if (attributeLineIndex == index)
                                {
                                    attributeLineIndex = attributeLineIndex + 1;
                                }
                                continue;
                            }

                            StatementConverter.ApplyFinalConversions(ref line);

                            VbSyntaxConverter.ApplyFinalConversions(ref line);

                            // A bare Do whose matching "Loop While" condition is a single
                            // identifier starting with TempVariablePrefix gets that identifier
                            // declared as Boolean before the Do. The substring relies on the found
                            // line starting with "Loop While " after its indentation.
                            if (line.Trim() == "Do")
                            {
                                int loopIndex = LineFinder.FindLoopWhile(lines, index);
                                if (loopIndex > -1)
                                {
                                    string condition = lines[loopIndex].TrimStart().Substring("Loop While ".Length).Trim();

                                    if (TextHelper.StartsWith(condition, CodeConstants.TempVariablePrefix) && WordHelper.IsIdentifier(condition))
                                    {
                                        string declaration = StringUtils.GetIndent(line) + "Dim " + condition + " As Boolean";
                                        declaration = StringUtils.FinalizeLine(declaration);
                                        output.Append("\r\n" + declaration);
                                    }
                                }
                            }

                            // When the line is a marked accessor, ConvertPropertyAccessor inserts
                            // the rewritten line just after the current one with its comment
                            // cleared. The current line is skipped, and the inserted line is then
                            // processed normally on the next iteration.
                            if (ConvertPropertyAccessor(ref line, ref comment, index, lines, ref insertIndex, fileName))
                            {
                                continue;
                            }

                            // Puts Overridable in front of Property when the two keywords appear
                            // in the order "Property Overridable".
                            line = StringUtils.ReplaceWord(line, VbKeywords.Property + " " + VbKeywords.Overridable, VbKeywords.Overridable + " " + VbKeywords.Property, false, true);

                            VbSyntaxConverter.ConvertTypeCharacters(ref line, false);

                            // Square brackets become parentheses as tokens, which is VB's form for
                            // array indexing.
                            line = StringUtils.ReplaceToken(line, "[", "(", true, false, true);
                            line = StringUtils.ReplaceToken(line, "]", ")", true, false, true);

                            OperatorConverter.Convert(ref line);

                            // A System.loadLibrary call is commented out with a warning, since the
                            // library belongs in a DllImport attribute instead. None of the other
                            // rewrites run on it.
                            if (StringUtils.StartsWithToken(line, 0, "System.loadLibrary(", true, true, true))
                            {
                                Warnings.Add(WarningType.LibraryIsSpecifiedInDllImportAttribute);
                                line = CommentHandler.CommentOut(line);
                                line = StringUtils.FinalizeLine(line);
                                Warnings.AppendPending(output);
                            }
                            else
                            {
                                VbSyntaxConverter.ConvertEvents(ref line);
                                VbSyntaxConverter.ConvertDelegates(ref line);
                                VbSyntaxConverter.ConvertWithBlocks(ref line);

                                NumberLiteralConverter.ConvertSuffixes(ref line, "D", "R");

                                SourceScanner.ConvertCharLiterals(ref line);

                                VbSyntaxConverter.ConvertIterators(ref line);

                                // An endless "Do While True" loop is reduced to a bare Do.
                                if (line.Trim() == "Do While True")
                                {
                                    line = StringUtils.GetIndent(line) + "Do";
                                }

                                line = StringUtils.ReplaceToken(line, "finalize", "Finalize", true, false, true);

                                if (Options.Output.ExpandCompoundAssignments)
                                {
                                    VbSyntaxConverter.ExpandCompoundAssignments(ref line);
                                }

                                // Attribute merging starts only when no merge is pending. The
                                // helper may set attributeLineIndex and hand back a comment that
                                // is added when that line is merged.
                                if (Options.Output.MergeAttributeLines && attributeLineIndex == -1)
                                {
                                    VbSyntaxConverter.MergeAttributeLine(line, lines, index, ref attributeLineIndex, ref comment, out pendingAttributeComment);
                                }

                                int nullableIndex = -1;
                                // Each System.Nullable(Of T) becomes "T?". For example,
                                // "System.Nullable(Of Integer)" has the contents "Of Integer", so
                                // innerType is "Integer", and the replaced range runs from the S
                                // through the matching ')', which gives "Integer?". An empty inner
                                // type leaves the text as it is.
                                while ((nullableIndex = StringUtils.IndexOfToken(line, "System.Nullable(Of ", nullableIndex + 1, true)) > -1)
                                {
                                    if (App.Cancelled)
                                        return "";

                                    int openIndex = line.IndexOf('(', nullableIndex);

                                    int closeIndex = BracketHelper.FindClosing(line, openIndex);

                                    string innerType = BracketHelper.GetContents(line, openIndex).Substring("Of ".Length);

                                    if (innerType.Length > 0)
                                    {
                                        line = StringUtils.ReplaceRange(line, nullableIndex, 1 + closeIndex - nullableIndex, innerType + "?");
                                    }
                                }

                                VbSyntaxConverter.ConvertNothingComparisons(ref line);

                                MemberReplacements.ApplyFinal(ref line);

                                Warnings.AppendPending(output);

                                line = StringUtils.FinalizeLine(line);
                            }
                        }
                    }
                    else
                    {
                        line = StringUtils.FinalizeLine(line);
                    }
                }

                // A scope prefix ending in a dot is rewritten to "Global.". The word replacement
                // runs only on lines that contain a dot and are longer than the prefix word.
                if (line.IndexOf('.') > -1 && line.Length > "TangibleGlobalScope".Length)
                {
                    line = StringUtils.ReplaceWord(line, "TangibleGlobalScope.", "Global.", true, true);
                }

                if (isComment)
                {
                    // When TryAppendComment reports that it attached the comment, nothing more is
                    // written for this line.
                    DeclarationConverter.TryAppendComment(line, output, lines, index, out bool appended);
                    if (appended)
                    {
                        continue;
                    }
                }
                else
                {
                    // Formatting options apply to code lines only, never to comment lines.
                    Options.Formatting.Apply(ref line, lines, index);
                }

                // Preprocessor directive lines can be written by their own handler, and then they
                // skip the normal append.
                if (PreprocessorDirectives.TryAppend(line, output))
                {
                    continue;
                }

                if (output.Length == 0)
                {
                    output.Append(line);
                }
                else if (index == attributeLineIndex)
                {
                    output.Append(" " + line.Trim());
                    if (pendingAttributeComment.Length > 0)
                    {
                        output.Append(" " + CommentHandler.Marker + pendingAttributeComment);
                        pendingAttributeComment = "";
                    }
                    attributeLineIndex = -1;
                }
                else
                {
                    output.Append("\r\n" + line);
                }
                if (comment.Length > 0)
                {
                    output.Append(" " + CommentHandler.Marker + comment);
                }
            }
            catch
            {
                Warnings.ReportFinalPassError(output);
            }
        }

        // The conditional-flag prefix is removed from the whole output in one step, after every
        // line has been built.
        output.Replace("VBTargetTempConditionalFlag_", "");

        string result = output.ToString();

        if (VbSyntaxConverter.NeedsOptionInfer)
        {
            result = "Option Infer On\r\n" + result;
        }

        StringReplacements.Apply(ref result);

        if (Options.Translation.AddMissingImports)
        {
            string missingImports = "";
            foreach (string requiredImport in requiredImports)
            {
                // The check is a plain substring search over the whole result, so an Imports whose
                // text already appears anywhere in the result is not added.
                if (TextHelper.IndexOf(result, requiredImport) == -1)
                {
                    missingImports = missingImports + requiredImport + "\r\n";
                }
            }
            if (missingImports.Length > 0)
            {
                result = missingImports + "\r\n" + result;
            }
        }

        if (profiling)
        {
            Profiler.RecordElapsed(fileName, Environment.TickCount - startTime, "FP");
        }

        // The file header is added only when a file name was given and the header option is not
        // empty.
        if (fileName.Length > 0 && Options.Formatting.FileHeader.Length > 0)
        {
            return Options.Formatting.FileHeader + result;
        }
        return result;
    }

    /// <summary>
    /// Ends the current method. ConvertBraces calls it when a closing brace closes a method, and
    /// MainPass calls it at the last line of a snippet. It leaves the member context, appends enum
    /// constructor code for constructors, resets every per-method field of the state, and then
    /// inserts any queued anonymous classes at insertIndex.
    /// </summary>
    private static void EndMethodBody(ConversionState state, string line, List<string> lines, ref int insertIndex, StringBuilder output)
    {
        ProgramContext.Current.EndMember();

        if (state.EnumState.IsActive && state.IsConstructor)
        {
            state.EnumState.AppendConstructorCode(line, output, state);
        }

        state.InMethodBody = false;
        state.IsConstructor = false;
        state.IsStatic = false;
        state.MethodName = "";
        state.ReturnType = "";
        state.IsOverride = false;
        state.ReturnAdapter = null;

        ScopeTracker.ResetMethod();

        AnonymousClassConverter.AppendPending(lines, ref insertIndex);
    }

    /// <summary>
    /// Converts a method header and opens its block. It sets the per-method state from the
    /// converted signature, gives inner-class constructors the extra work they need, renames Java
    /// collection and comparison methods to .NET names, fixes access and override modifiers,
    /// registers renames, lambdas and properties, and finally pushes a Sub or Function block. Lines
    /// it inserts after the header are written in the input syntax, because the MainPass loop
    /// converts them later.
    /// </summary>
    public static void ConvertMethodHeader(ref string line, ConversionState state, List<string> lines, int index, ref string comment)
    {
        state.InMethodBody = true;
        // Any static token in the header makes the method static, and that flag drives constructor
        // handling and modifier handling below.
        state.IsStatic = StringUtils.IndexOfToken(line, JavaKeywords.Static, 0, true) > -1;

        ProgramContext.Current.BeginMember(StringUtils.GetPrecedingLines(lines, index));

        MemberConverter.ConvertMethodSignature(ref line, out BlockKind blockKind, ProgramContext.Current.GetTypeName(), false, out state.ReturnType, ProgramContext.Current.InterfaceMethodNames, true, out state.MethodName, state.IsOverride, out bool hasFunctionalParameters, out int parameterCount, out ReturnTypeInfo returnInfo);

        // The adapter is always replaced here, so a Return in this method never uses the previous
        // method's adapter.
        if (returnInfo != null)
        {
            state.ReturnAdapter = new ReturnValueAdapter(returnInfo.Name, returnInfo.TypeArguments, returnInfo.ArraySuffix);
        }
        else
        {
            state.ReturnAdapter = null;
        }

        // Constructor work depends on the header being followed by an opening brace. Without one,
        // only IsConstructor is set.
        if (state.MethodName == VbKeywords.New)
        {
            state.IsConstructor = true;

            int braceIndex = SourceScanner.NextCodeLine(lines, index + 1);
            if (braceIndex > -1 && StringUtils.StartsWithToken(lines[braceIndex], 0, '{', true))
            {
                // An enclosing instance is needed only for non-static constructors of types whose
                // context asks for one.
                bool needsEnclosingInstance = !state.IsStatic && ProgramContext.Current.RequiresEnclosingInstance;

                int firstStatementIndex = SourceScanner.NextCodeLine(lines, braceIndex + 1);
                int lastInsertIndex;
                string firstStatement = lines[firstStatementIndex];

                string indent = StringUtils.GetIndent(line);

                // In nested types the indent is reduced by one level, and only when it is deeper
                // than one level.
                if (ProgramContext.Current.NestingDepth > 0 && indent.Length > CodeConstants.Indent.Length)
                {
                    // remove one indent level
                    indent = indent.Substring(CodeConstants.Indent.Length);
                }

                bool callsThis = StringUtils.StartsWithToken(firstStatement, 0, VbKeywords.Me + "(", true, true, true);
                bool callsBase = !callsThis && StringUtils.StartsWithToken(firstStatement, 0, VbKeywords.MyBase + "(", true, true, true);
                // With no Me(...) or MyBase(...) as the first statement, a base type that also
                // needs an enclosing instance gets an explicit MyBase call inserted as the first
                // statement. lastInsertIndex marks the position that later insertions follow.
                if (!callsThis && !callsBase)
                {
                    if (needsEnclosingInstance)
                    {
                        TypeReference baseType = TypeResolver.Current.FindBaseType(ProgramContext.Current.Namespace, ProgramContext.Current.TypeName);

                        if (baseType != null)
                        {
                            TypeDetails baseTypeDetails = TypeResolver.Current.GetTypeInfo(baseType.Name);

                            if (baseTypeDetails != null && baseTypeDetails.NeedsEnclosingInstance)
                            {
                                string outerArgument = DeclarationConverter.BuildOuterInstanceArgument(baseType.FullName, ProgramContext.Current.EnclosingTypeName);

                                lastInsertIndex = firstStatementIndex;

                                lines.Insert(lastInsertIndex, indent + CodeConstants.Indent + VbKeywords.MyBase + "(" + outerArgument + ");");
                            }
                            else
                            {
                                lastInsertIndex = braceIndex;
                            }
                        }
                        else
                        {
                            lastInsertIndex = braceIndex;
                        }
                    }
                    else
                    {
                        lastInsertIndex = braceIndex;
                    }
                }
                else
                {
                    // With an explicit chained call, later insertions go after it, because the
                    // chained call must stay first.
                    lastInsertIndex = firstStatementIndex;
                    if (needsEnclosingInstance)
                    {
                        if (callsThis)
                        {
                            // The enclosing instance field is added as the first argument of the
                            // Me call. For example, "Me();" gets only the field name, and "Me(5);"
                            // gets the field name, a comma and then 5.
                            int argumentsStart = firstStatement.IndexOf('(');

                            if (BracketHelper.GetInnerText(firstStatement, argumentsStart).Length == 0)
                            {
                                firstStatement = firstStatement.Insert(argumentsStart + 1, DeclarationConverter.EnclosingInstanceField);
                            }
                            else
                            {
                                firstStatement = firstStatement.Insert(argumentsStart + 1, DeclarationConverter.EnclosingInstanceField + ", ");
                            }

                            lines[firstStatementIndex] = firstStatement;
                        }
                        else if (callsBase)
                        {
                            TypeReference baseType = TypeResolver.Current.FindBaseType(ProgramContext.Current.Namespace, ProgramContext.Current.TypeName);
                            if (baseType != null)
                            {
                                int argumentsStart = firstStatement.IndexOf('(');
                                string arguments = firstStatement.Substring(argumentsStart);
                                // For MyBase calls that do not already pass the field, the
                                // arguments are placed in a creation expression of the base type
                                // and resolved the same way as object creations. The resolved
                                // argument list then replaces the original one after MyBase.
                                if (!StringUtils.StartsWithToken(arguments, 1, DeclarationConverter.EnclosingInstanceField, true, true, true))
                                {
                                    string creation = "x = new " + baseType.Name + baseType.TypeArguments + arguments;

                                    TypeResolver.Current.ResolveObjectCreations(ref creation, false);

                                    int resolvedStart = creation.IndexOf('(');
                                    if (resolvedStart > -1)
                                    {
                                        firstStatement = StringUtils.GetIndent(firstStatement) + VbKeywords.MyBase + creation.Substring(resolvedStart);
                                        lines[firstStatementIndex] = firstStatement;
                                    }
                                }
                            }
                        }
                    }
                }

                // The header gets a leading ByVal parameter for the enclosing instance, typed as
                // the enclosing type with its type arguments. An assignment of that parameter to
                // the field is inserted after lastInsertIndex, and the field is registered with
                // the resolver. A parameter list that already mentions the field is left
                // unchanged.
                if (needsEnclosingInstance)
                {
                    int parametersStart = line.IndexOf('(');
                    string parameters = BracketHelper.GetContents(line, parametersStart);

                    if (TextHelper.IndexOf(parameters, DeclarationConverter.EnclosingInstanceField) == -1)
                    {
                        string enclosingTypeArguments = ProgramContext.Current.EnclosingTypeArguments;
                        if (parameters.Length == 0)
                        {
                            line = line.Insert(parametersStart + 1, "ByVal " + DeclarationConverter.EnclosingInstanceField + " As " + ProgramContext.Current.EnclosingTypeName + enclosingTypeArguments);
                        }
                        else
                        {
                            line = line.Insert(parametersStart + 1, "ByVal " + DeclarationConverter.EnclosingInstanceField + " As " + ProgramContext.Current.EnclosingTypeName + enclosingTypeArguments + ", ");
                        }

                        lastInsertIndex = lastInsertIndex + 1;

                        lines.Insert(lastInsertIndex, indent + CodeConstants.Indent + "Me." + DeclarationConverter.EnclosingInstanceField + " = " + DeclarationConverter.EnclosingInstanceField + ";");

                        TypeResolver.Current.AddField(DeclarationConverter.EnclosingInstanceField, false, ProgramContext.Current.EnclosingTypeName, 0, false, enclosingTypeArguments, "", "", false, ProgramContext.Current.EnclosingTypeName);

                        if (InstanceInitializers.Required)
                        {
                            lastInsertIndex = lastInsertIndex + 1;
                            lines.Insert(lastInsertIndex, "");
                        }
                    }
                }

                if (!state.IsStatic)
                {
                    // Non-static constructors of types with instance initializers get a guarded
                    // call inserted after the chained call: an if on InstanceFieldsInitialized,
                    // its braces, the initializer call and the flag assignment, as five
                    // consecutive lines.
                    if (InstanceInitializers.Required)
                    {
                        lastInsertIndex = lastInsertIndex + 1;
                        lines.Insert(lastInsertIndex, indent + CodeConstants.Indent + "if ( ! InstanceFieldsInitialized)");
                        lastInsertIndex = lastInsertIndex + 1;
                        lines.Insert(lastInsertIndex, indent + CodeConstants.Indent + "{");
                        lastInsertIndex = lastInsertIndex + 1;
                        lines.Insert(lastInsertIndex, indent + CodeConstants.Indent + CodeConstants.Indent + CodeConstants.InitializeInstanceFieldsMethod + "();");
                        lastInsertIndex = lastInsertIndex + 1;
                        lines.Insert(lastInsertIndex, indent + CodeConstants.Indent + CodeConstants.Indent + "InstanceFieldsInitialized = True;");
                        lastInsertIndex = lastInsertIndex + 1;
                        lines.Insert(lastInsertIndex, indent + CodeConstants.Indent + "}");
                    }

                    if (state.EnumState.IsActive)
                    {
                        state.EnumState.InsertInitializerCall(ref line);
                    }
                }
            }
        }
        else if (state.MethodName == "finalize")
        {
            // A finalize method becomes a protected override of Finalize that keeps the original
            // parameter list.
            int parametersStart = line.IndexOf('(');
            if (parametersStart > -1)
            {
                line = StringUtils.GetIndent(line) + "Protected Overrides Sub Finalize" + line.Substring(parametersStart).TrimStart();
            }
        }

        bool implementsCollectionMethod = false;

        // Static methods only lose their public keyword here. Modifier adjustment and collection
        // renaming apply only to instance methods that are not constructors.
        if (state.IsStatic)
        {
            line = StringUtils.ReplaceWord(line, JavaKeywords.Public + " ", "", false, true);
        }
        else if (!state.IsConstructor)
        {
            // The Java name is kept before any collection rename, because AdjustAccessModifiers
            // checks override rules against the original name.
            string originalName = state.MethodName;

            if (ProgramContext.Current.ImplementedInterfaces != null && ProgramContext.Current.ImplementedInterfaces.Count > 0)
            {
                foreach (InterfaceReference implemented in ProgramContext.Current.ImplementedInterfaces)
                {
                    string interfaceName = implemented.Name;
                    // An @Override method that matches an implemented interface method by name and
                    // parameter count has Overrides removed.
                    if (state.IsOverride)
                    {
                        List<MethodSignature> interfaceMethods = TypeResolver.Current.GetInterfaceMethods(interfaceName);

                        if (interfaceMethods != null)
                        {
                            foreach (MethodSignature interfaceMethod in interfaceMethods)
                            {
                                if (interfaceMethod.Name == state.MethodName && interfaceMethod.ParameterCount == parameterCount)
                                {
                                    line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Java collection methods are renamed to their .NET names: clear, contains, remove
                // (only when the text "boolean remove" is in the line) and size, which becomes
                // getCount. Each renamed method loses Overrides when annotated, and gets an
                // Implements clause with the stored type arguments when the interface is
                // implemented explicitly. size maps to ICollection's Count.
                if (ProgramContext.Current.ImplementedCollectionInterfaces.Contains(CollectionInterface.Collection))
                {
                    if (state.MethodName == "clear")
                    {
                        state.MethodName = "Clear";
                        line = StringUtils.ReplaceWord(line, "clear(", "Clear(", false, true);
                        implementsCollectionMethod = true;

                        if (state.IsOverride)
                        {
                            line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                        }

                        if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Collection))
                        {
                            line = line + " Implements ICollection" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Collection] + ".Clear";
                        }
                    }
                    else if (state.MethodName == "contains")
                    {
                        state.MethodName = "Contains";
                        line = StringUtils.ReplaceWord(line, "contains(", "Contains(", false, true);
                        implementsCollectionMethod = true;

                        if (state.IsOverride)
                        {
                            line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                        }

                        if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Collection))
                        {
                            line = line + " Implements ICollection" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Collection] + ".Contains";
                        }
                    }
                    else if (state.MethodName == "remove" && TextHelper.IndexOf(line, "boolean remove") > -1)
                    {
                        state.MethodName = "Remove";
                        line = StringUtils.ReplaceWord(line, "remove(", "Remove(", false, true);
                        implementsCollectionMethod = true;

                        if (state.IsOverride)
                        {
                            line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                        }

                        if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Collection))
                        {
                            line = line + " Implements ICollection" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Collection] + ".Remove";
                        }
                    }
                    else if (state.MethodName == "size")
                    {
                        state.MethodName = "getCount";
                        line = StringUtils.ReplaceWord(line, "size(", "getCount(", false, true);
                        implementsCollectionMethod = true;

                        if (state.IsOverride)
                        {
                            line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                        }

                        if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Collection))
                        {
                            line = line + " Implements ICollection" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Collection] + ".Count";
                        }
                    }
                }

                // For lists, indexOf becomes IndexOf, and add becomes Insert only when it takes
                // exactly two parameters, which is the index and element form.
                if (ProgramContext.Current.ImplementedCollectionInterfaces.Contains(CollectionInterface.List))
                {
                    if (state.MethodName == "indexOf")
                    {
                        state.MethodName = "IndexOf";
                        line = StringUtils.ReplaceWord(line, "indexOf(", "IndexOf(", false, true);
                        implementsCollectionMethod = true;

                        if (state.IsOverride)
                        {
                            line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                        }

                        if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.List))
                        {
                            line = line + " Implements IList" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.List] + ".IndexOf";
                        }
                    }
                    else if (state.MethodName == "add")
                    {
                        int parametersStart = line.IndexOf('(');
                        if (parametersStart > -1)
                        {
                            int parametersEnd = BracketHelper.FindClosing(line, parametersStart);

                            string parameters = BracketHelper.GetContents(line, parametersStart, parametersEnd);

                            if (parameters.Length > 0 && StringUtils.SplitArguments(parameters, ',', false).Length == 2)
                            {
                                // found the add(index, element) method
                                state.MethodName = "Insert";
                                line = StringUtils.ReplaceWord(line, "add(", "Insert(", false, true);
                                implementsCollectionMethod = true;

                                if (state.IsOverride)
                                {
                                    line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                                }

                                if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.List))
                                {
                                    line = line + " Implements IList" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.List] + ".Insert";
                                }
                            }
                        }
                    }
                }

                // For maps, containsKey becomes ContainsKey and values becomes getValues, which is
                // tied to IDictionary's Values.
                if (ProgramContext.Current.ImplementedCollectionInterfaces.Contains(CollectionInterface.Map))
                {
                    if (state.MethodName == "containsKey")
                    {
                        state.MethodName = "ContainsKey";
                        line = StringUtils.ReplaceWord(line, "containsKey(", "ContainsKey(", false, true);
                        implementsCollectionMethod = true;

                        if (state.IsOverride)
                        {
                            line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                        }

                        if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Map))
                        {
                            line = line + " Implements IDictionary" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Map] + ".ContainsKey";
                        }
                    }
                    else if (state.MethodName == "values")
                    {
                        state.MethodName = "getValues";
                        line = StringUtils.ReplaceWord(line, "values(", "getValues(", false, true);
                        implementsCollectionMethod = true;

                        if (state.IsOverride)
                        {
                            line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                        }

                        if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Map))
                        {
                            line = line + " Implements IDictionary" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Map] + ".Values";
                        }
                    }
                }

                // The same renaming applies to iterator, which becomes GetEnumerator, to compare
                // and compareTo, which gain a capital letter, and to close, which becomes Dispose
                // and implements System.IDisposable.Dispose when the interface is implemented
                // explicitly.
                if (ProgramContext.Current.ImplementedCollectionInterfaces.Contains(CollectionInterface.Iterable) && state.MethodName == "iterator")
                {
                    state.MethodName = "GetEnumerator";
                    line = StringUtils.ReplaceWord(line, "iterator(", "GetEnumerator(", false, true);
                    implementsCollectionMethod = true;

                    if (state.IsOverride)
                    {
                        line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                    }

                    if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Iterable))
                    {
                        line = line + " Implements IEnumerable" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Iterable] + ".GetEnumerator";
                    }
                }

                if (ProgramContext.Current.ImplementedCollectionInterfaces.Contains(CollectionInterface.Comparator) && state.MethodName == "compare")
                {
                    state.MethodName = "Compare";
                    line = StringUtils.ReplaceWord(line, "compare(", "Compare(", false, true);
                    implementsCollectionMethod = true;

                    if (state.IsOverride)
                    {
                        line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                    }

                    if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Comparator))
                    {
                        line = line + " Implements IComparer" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Comparator] + ".Compare";
                    }
                }

                if (ProgramContext.Current.ImplementedCollectionInterfaces.Contains(CollectionInterface.Comparable) && state.MethodName == "compareTo")
                {
                    state.MethodName = "CompareTo";
                    line = StringUtils.ReplaceWord(line, "compareTo(", "CompareTo(", false, true);
                    implementsCollectionMethod = true;

                    if (state.IsOverride)
                    {
                        line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                    }

                    if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Comparable))
                    {
                        line = line + " Implements IComparable" + ProgramContext.Current.CollectionTypeArguments[CollectionInterface.Comparable] + ".CompareTo";
                    }
                }

                if (ProgramContext.Current.ImplementedCollectionInterfaces.Contains(CollectionInterface.Closeable) && state.MethodName == "close")
                {
                    state.MethodName = "Dispose";
                    line = StringUtils.ReplaceWord(line, "close(", "Dispose(", false, true);
                    implementsCollectionMethod = true;

                    if (state.IsOverride)
                    {
                        line = StringUtils.ReplaceWord(line, VbKeywords.Overrides + " ", "", false, true);
                    }

                    if (ProgramContext.Current.ExplicitlyImplementedInterfaces.Contains(CollectionInterface.Closeable))
                    {
                        line = line + " Implements System.IDisposable.Dispose";
                    }
                }
            }

            AdjustAccessModifiers(ref line, originalName, false);

            // ConvertReturnType may change state.MethodName by reference, using the method's
            // parameter count.
            TypeReplacements.ConvertReturnType(ref line, ref state.MethodName, parameterCount);
        }

        string renamedMethod;
        RenameKind renameKind;
        // A resolver-supplied rename applies only when no collection rename was made and the
        // method is not a constructor. Renames of a kind other than None are also registered for
        // call sites.
        if (!implementsCollectionMethod && !state.IsConstructor && TypeResolver.Current.TryGetMethodRename(out renamedMethod, out renameKind))
        {
            if (renameKind != RenameKind.None)
            {
                TypeResolver.Current.RegisterMethodRename(state.MethodName, false, renameKind);
            }

            line = StringUtils.ReplaceWord(line, state.MethodName, renamedMethod, false, true);
            state.MethodName = renamedMethod;
        }

        if (hasFunctionalParameters)
        {
            DeclarationConverter.RegisterLambdaMethod(state.MethodName, state.IsStatic, lines, index, StringUtils.GetIndent(line));
        }

        // RegisterProperty can add to the line's trailing comment. FinalPass later looks for
        // property markers in trailing comments when it builds Property blocks.
        StatementConverter.RegisterProperty(line, state.MethodName, PropertyKind.NormalProperty, ref comment);

        state.Blocks.Push(new CodeBlock(blockKind, StringUtils.GetIndent(line), state));

        if (!state.IsConstructor)
        {
            MemberConverter.CheckAnonymousClassMethod(ref line, state.MethodName, blockKind);
        }
    }

    /// <summary>
    /// Converts a for header and pushes its block. A semicolon inside the parentheses, outside
    /// literals, marks a classic three-part loop. For example, "for (int i = 0; i &lt; n; i++)" is
    /// classic and "for (String s : list)" is for-each. The iterator, initializer and declaration
    /// code the converters return are stored on the block for use when the loop body closes.
    /// </summary>
    private static void ConvertForLoop(ref string line, ConversionState state, StringBuilder output, List<string> lines, int index)
    {
        CodeBlock block;
        string iteratorCode;
        string initializerCode;

        string declarationCode = "";

        int openIndex = line.IndexOf('(');
        if (StringUtils.IndexOfOutsideLiterals(BracketHelper.GetInnerText(line, openIndex), ';', 0) > -1)
        {
            bool convertToWhile;
            bool nextIsStatement = false;
            bool nextIsBrace = false;
            // The next code line decides whether the loop has a body: an opening brace, or a
            // single statement ending in ';'. The trailing comment is cut off first so that it
            // does not hide either form.
            int nextIndex = SourceScanner.NextCodeLine(lines, index + 1);
            if (nextIndex > -1)
            {
                string nextLine = lines[nextIndex].Trim();
                CommentHandler.ExtractTrailingComment(ref nextLine, out _);

                if (nextLine == "{")
                {
                    nextIsBrace = true;
                }
                else if (TextHelper.EndsWith(nextLine, ';'))
                {
                    nextIsStatement = true;
                }
            }

            MemberConverter.ConvertForLoop(ref line, lines, index, state.Blocks.Count, nextIsBrace | nextIsStatement, out initializerCode, out convertToWhile, out iteratorCode);

            // A classic loop that cannot stay a For becomes a While block. Its loop variable
            // declaration is created before the block is pushed, using the block depth from before
            // the push.
            if (convertToWhile)
            {
                block = new CodeBlock(BlockKind.WhileBlock, StringUtils.GetIndent(line), state);

                MemberConverter.CreateLoopVariableDeclaration(ref line, output, state.Blocks.Count, state, out declarationCode);

                state.Blocks.Push(block);
            }
            else
            {
                block = new CodeBlock(BlockKind.ForBlock, StringUtils.GetIndent(line), state);

                state.Blocks.Push(block);
            }
        }
        else
        {
            // In a for-each header, public is removed and whitespace is normalized after the loop
            // conversion.
            line = StringUtils.ReplaceWord(line, JavaKeywords.Public + " ", "", false, true);

            MemberConverter.ConvertForEachLoop(ref line, state.Blocks.Count, out initializerCode, out iteratorCode);

            StringUtils.NormalizeWhitespace(ref line);

            block = new CodeBlock(BlockKind.ForBlock, StringUtils.GetIndent(line), state);

            state.Blocks.Push(block);
        }

        block.SetLoopCode(iteratorCode, initializerCode, declarationCode);
    }

    /// <summary>
    /// Handles opening and closing braces and the block keywords that ClassifyBraces recognizes.
    /// handled tells MainPass to drop the line. A bare brace line is consumed whenever a block is
    /// matched or opened, and else, try, finally and do lines push their block and continue through
    /// the pipeline. The method may step the index back after removing or moving an empty body, so
    /// that the caller converts the same position again.
    /// </summary>
    private static void ConvertBraces(ref string line, ConversionState state, out bool isBlockDelimiter, out bool handled, bool isNested, StringBuilder output, List<string> lines, ref int index, ref int insertIndex, ref string comment, ref bool closeBlock)
    {
        handled = false;

        MemberConverter.ClassifyBraces(ref line, state.InEnum, state.Blocks, out isBlockDelimiter, out bool isTry, out bool isFinally, out bool isElse, out bool isDo, out bool isOpeningBrace, out bool isClosingBrace, out bool isBreak, out bool isLoopExit);

        if (isBlockDelimiter)
        {
            line = line.TrimEnd(';', ' ');

            if (isOpeningBrace)
            {
                CodeBlock currentBlock;
                if (state.Blocks.Count > 0)
                {
                    currentBlock = state.Blocks.Peek();
                }
                else
                {
                    // With an empty stack, an Unknown block stands in only for the checks below
                    // and is not pushed.
                    currentBlock = new CodeBlock(BlockKind.UnknownBlock, "", state);
                }

                // A brace that does not match a header waiting for it starts a free-standing
                // block. An empty body is removed when the type is final and moved otherwise, and
                // the index then steps back one line.
                if (state.Blocks.Count == 0 || currentBlock.State != BraceState.WaitingForOpeningBrace)
                {
                    if (DeclarationForm.IsEmptyBody(lines, index, state.InMethodBody || ProgramContext.Current.TypeKind == TypeKind.InterfaceType || state.InEnum))
                    {
                        if (ProgramContext.Current.IsFinal)
                        {
                            DeclarationConverter.RemoveBlock(lines, index);
                        }
                        else
                        {
                            List<string> movedLines = new List<string>();

                            DeclarationConverter.MoveBlock(lines, index, movedLines);
                        }

                        index = index - 1;

                        handled = true;
                        return;
                    }

                    // At type level, or directly inside a switch, the block is tracked as Unknown.
                    // Inside a method, a bare block becomes "If True Then" with an If block, so it
                    // still gets a closing End If.
                    if (!state.InMethodBody || (state.Blocks.Count > 0 && currentBlock.Kind == BlockKind.SwitchBlock))
                    {
                        state.Blocks.Push(new CodeBlock(BlockKind.UnknownBlock, BraceState.WaitingForClosingBrace, StringUtils.GetIndent(line), state));
                    }
                    else if (state.InMethodBody)
                    {
                        string indent = StringUtils.GetIndent(line);

                        state.Blocks.Push(new CodeBlock(BlockKind.IfBlock, BraceState.WaitingForClosingBrace, indent, state));

                        output.Append("\r\n" + indent + VbKeywords.If + " True " + VbKeywords.Then);
                    }
                }
                else
                {
                    // A brace that belongs to the waiting header opens that header's body.
                    currentBlock.OpenBody();
                }

                // A comment on a brace line goes onto the output directly and is then cleared, so
                // MainPass does not write it a second time.
                if (comment.Length > 0)
                {
                    output.Append(" " + CommentHandler.Marker + comment);
                    comment = "";
                }

                if (!isNested)
                {
                    Warnings.AppendPending(output);
                }

                handled = true;
                return;
            }
            else if (isClosingBrace)
            {
                if (state.Blocks.Count > 0)
                {
                    // CloseBlock reports which kind of scope the brace ended: a method leads to
                    // EndMethodBody, a type resets type scope and ends any active enum, and a type
                    // or local type leaves the type context. AppendClosing then writes the End
                    // line.
                    BlockStack.CloseBlock(state, lines, index, true, out bool closedType, out bool closedMethod, out bool closedLocalType, out bool closedEnum);
                    if (closedMethod)
                    {
                        EndMethodBody(state, line, lines, ref insertIndex, output);
                    }
                    if (closedType)
                    {
                        ScopeTracker.ResetType();

                        if (state.EnumState.IsActive)
                        {
                            state.InEnum = false;
                            state.EnumState.AppendEnd(output, line);
                        }

                        // Anonymous-class tracking is reset only when the closed context's type
                        // name does not contain the anonymous class suffix.
                        if (TextHelper.IndexOf(ProgramContext.Current.GetTypeName(), AnonymousClassConverter.ClassSuffix) == -1)
                        {
                            AnonymousClassConverter.Reset();
                        }
                    }
                    if (closedType | closedLocalType)
                    {
                        ProgramContext.Current.EndType();
                    }

                    if (!isNested)
                    {
                        Warnings.AppendPending(output);
                    }

                    BlockStack.AppendClosing(lines, index, output, ref comment);

                    TypeResolver.Current.SetBlockDepth(state.Blocks.Count + 1);

                    if (closedEnum)
                    {
                        state.InEnum = false;
                        state.EnumState.Reset();
                    }

                    handled = true;
                    return;
                }

                // A closing brace with no open block is not handled. It continues through the rest
                // of the pipeline and is written.
                TypeResolver.Current.SetBlockDepth(state.Blocks.Count + 1);
                return;
            }

            if (state.Blocks.Count > 0)
            {
                // Before a loop exit, the pending code of the innermost loop that has any, such as
                // iterator code, is written at the exit line's indent.
                if (isLoopExit)
                {
                    CodeBlock pendingBlock = BlockStack.FindPendingCodeBlock(state.Blocks);

                    if (pendingBlock != null && pendingBlock.PendingCode.Length > 0)
                    {
                        output.Append("\r\n" + StringUtils.GetIndent(line) + pendingBlock.PendingCode.TrimStart());
                    }
                }

                if (isBreak)
                {
                    int nextIndex = SourceScanner.NextCodeLine(lines, index + 1);
                    if (nextIndex > -1)
                    {
                        // A break right before a case or default line is dropped, because a VB
                        // Case block ends at the next Case.
                        if (StringUtils.StartsWithToken(lines[nextIndex], 0, JavaKeywords.Case, true, false, true) || StringUtils.StartsWithToken(lines[nextIndex], 0, JavaKeywords.Default, true, false, true))
                        {
                            handled = true;
                            return;
                        }

                        CodeBlock[] blocks = state.Blocks.ToArray();

                        CodeBlock topBlock = blocks[0];
                        CodeBlock outerBlock;
                        if (state.Blocks.Count > 1)
                        {
                            outerBlock = blocks[1];
                        }
                        else
                        {
                            outerBlock = null;
                        }

                        // A break right before the closing brace of a switch, whether the switch
                        // is the innermost block or encloses an Unknown block, is also dropped.
                        // Every other break becomes Exit Select.
                        if (topBlock.Kind == BlockKind.SwitchBlock && topBlock.State == BraceState.WaitingForClosingBrace && StringUtils.StartsWithToken(lines[nextIndex], 0, '}', true))
                        {
                            handled = true;
                            return;
                        }

                        if (outerBlock != null && outerBlock.Kind == BlockKind.SwitchBlock && outerBlock.State == BraceState.WaitingForClosingBrace && topBlock.Kind == BlockKind.UnknownBlock && topBlock.State == BraceState.WaitingForClosingBrace && StringUtils.StartsWithToken(lines[nextIndex], 0, '}', true))
                        {
                            handled = true;
                            return;
                        }

                        line = StringUtils.ReplaceWord(line, JavaKeywords.Break, VbKeywords.ExitSelect, false, true);
                    }
                }
            }

            if (isElse)
            {
                state.Blocks.Push(new CodeBlock(BlockKind.ElseBlock, StringUtils.GetIndent(line), state));
            }
            else if (isTry)
            {
                // A try or do also marks the state as inside a method body, even when no method
                // header has set the flag yet.
                state.InMethodBody = true;
                state.Blocks.Push(new CodeBlock(BlockKind.TryBlock, StringUtils.GetIndent(line), state));
            }
            else if (isFinally)
            {
                state.Blocks.Push(new CodeBlock(BlockKind.FinallyBlock, StringUtils.GetIndent(line), state));
            }
            else if (isDo)
            {
                state.InMethodBody = true;
                ControlFlow.EnsureBraces(lines, index);
                state.Blocks.Push(new CodeBlock(BlockKind.DoWhileBlock, StringUtils.GetIndent(line), state));
            }
        }
    }

    /// <summary>
    /// Adds one attribute to a VB attribute list, creating the list when it is empty. For example,
    /// "" becomes "&lt;System.Serializable&gt;", and adding System.NonSerialized then gives
    /// "&lt;System.Serializable, System.NonSerialized&gt;".
    /// </summary>
    private static void AddAttribute(ref string attributes, string attribute)
    {
        if (attributes.Length > 0)
        {
            attributes = attributes.TrimEnd('>') + ", " + attribute + ">";
        }
        else
        {
            attributes = "<" + attribute + ">";
        }
    }

    /// <summary>
    /// Converts a line inside an interface. Forms the classifier accepts are sent back through
    /// convertAsMember. Default, private and static methods are commented out with warnings. Fields
    /// are replaced by the commented original line. Anything else is converted as an interface
    /// method signature and registered as an interface property, and lineDone tells MainPass that
    /// the line is finished.
    /// </summary>
    private static void ConvertInterfaceMember(ref string line, ConversionState state, List<string> lines, int index, ref bool convertAsMember, ref string comment, ref bool lineDone)
    {
        DeclarationFormType form = DeclarationForm.Classify(line, BlockCommenter.IsFollowedByBlock(line, lines, index), "");

        if (DeclarationForm.IsConvertibleInterfaceMember(form))
        {
            convertAsMember = true;
            return;
        }
        else if (DeclarationForm.IsDefaultMethod(line, lines, index))
        {
            BlockCommenter.CommentOut(ref line, lines, index);
            Warnings.Add(WarningType.NoEquivalentToInterfaceDefaultMethods);
            lineDone = true;
            return;
        }
        else if (DeclarationForm.IsPrivateMethod(line, lines, index))
        {
            BlockCommenter.CommentOut(ref line, lines, index);
            Warnings.Add(WarningType.NoEquivalentToInterfacePrivateMethods);
            lineDone = true;
            return;
        }
        else if (DeclarationForm.IsStaticMethod(line, lines, index))
        {
            BlockCommenter.CommentOut(ref line, lines, index);
            Warnings.Add(WarningType.NoEquivalentToInterfaceStaticMethods);
            lineDone = true;
            return;
        }

        if (form == DeclarationFormType.FieldDeclaration)
        {
            Warnings.Add(WarningType.InterfacesCannotContainFields);
            // The field is commented out from App.CurrentLine, the line as it read before
            // conversion. A field initialized with a lambda whose body starts on the next code
            // line with a brace has that body commented out too.
            line = CommentHandler.CommentOut(App.CurrentLine);
            lineDone = true;

            if (TextHelper.EndsWith(line, "->"))
            {
                int nextIndex = SourceScanner.NextCodeLine(lines, index + 1);
                if (nextIndex > -1 && StringUtils.StartsWithToken(lines[nextIndex], 0, '{', true))
                {
                    BlockCommenter.CommentOutBody(lines, index);
                }
            }

            return;
        }

        // A line left empty once its trailing semicolons are removed is finished as it is.
        line = line.TrimEnd(';', ' ');

        if (line.Length == 0)
        {
            lineDone = true;
            return;
        }

        if (line.Contains(JavaKeywords.Abstract))
        {
            line = StringUtils.ReplaceWord(line, JavaKeywords.Abstract + " ", "", false, true);
        }

        if (line.Contains(JavaKeywords.Final))
        {
            line = StringUtils.ReplaceWord(line, JavaKeywords.Final + " ", "", false, true);
        }

        // The signature is converted inside its own member scope, which is left right away because
        // an interface method has no body.
        ProgramContext.Current.BeginMember(StringUtils.GetPrecedingLines(lines, index));
        MemberConverter.ConvertMethodSignature(ref line, out _, "", true, out _, new List<string>(), false, out _, state.IsOverride, out _, out _, out _);
        ProgramContext.Current.EndMember();

        state.IsOverride = false;

        string methodName = DeclarationForm.GetMethodName(line);

        StatementConverter.RegisterProperty(line, methodName, PropertyKind.InterfaceProperty, ref comment);
    }

    /// <summary>
    /// Converts an abstract method header without opening a block. Its modifiers are adjusted with
    /// the abstract flag set, and it is registered as an abstract property.
    /// </summary>
    private static void ConvertAbstractMethodHeader(ref string line, ConversionState state, List<string> lines, int index, ref string comment)
    {
        ProgramContext.Current.BeginMember(StringUtils.GetPrecedingLines(lines, index));
        MemberConverter.ConvertMethodSignature(ref line, out _, ProgramContext.Current.GetTypeName(), false, out _, ProgramContext.Current.InterfaceMethodNames, false, out _, state.IsOverride, out _, out _, out _);
        state.IsOverride = false;

        string methodName = DeclarationForm.GetMethodName(line);

        AdjustAccessModifiers(ref line, methodName, true);

        ProgramContext.Current.EndMember();

        StatementConverter.RegisterProperty(line, methodName, PropertyKind.AbstractProperty, ref comment);
    }

    /// <summary>
    /// Converts a native method into a DllImport declaration and writes it directly to output,
    /// together with its End Sub or End Function, so MainPass drops the line. The DLL name is
    /// written as "unknown", and a warning asks for it to be replaced. Pending declarations are
    /// cleared so that they are not applied to it.
    /// </summary>
    private static void ConvertAPIDeclaration(ref string line, ConversionState state, StringBuilder output)
    {
        Warnings.Add(WarningType.ReplaceUnknownWithDllName);

        Warnings.AppendPending(output);

        MemberConverter.ConvertMethodSignature(ref line, out BlockKind blockKind, "", false, out _, new List<string>(), false, out _, state.IsOverride, out _, out _, out _);

        string indent = StringUtils.GetIndent(line);

        line = StringUtils.ReplaceWord(line, "native ", "", false, true);

        state.PendingDeclarations.Clear();

        // converting to a PInvoke declaration
        output.Append("\r\n" + indent + "<DllImport(\"unknown\")>");
        if (!Options.Output.ImplicitLineContinuation)
        {
            output.Append(" _");
        }
        output.Append("\r\n" + line);

        if (blockKind == BlockKind.SubBlock)
        {
            output.Append("\r\n" + indent + VbKeywords.EndSub);
        }
        else
        {
            output.Append("\r\n" + indent + VbKeywords.EndFunction);
        }
    }

    /// <summary>
    /// Converts a class header and opens its block. It records the type in ProgramContext with its
    /// base types and interfaces, and adds Serializable when the header or the resolver calls for
    /// it. It builds the Inherits and Implements text for MainPass to write after the header, and
    /// it inserts helper members after the opening brace for later conversion.
    /// </summary>
    private static void ConvertClassHeader(ref string line, ConversionState state, List<string> lines, int index, bool inNamespace, ref string attributes, ref string inheritance)
    {
        ScopeTracker.ResetType();

        // "non-sealed " has no VB equivalent. It is removed with a warning.
        int nonSealedIndex = StringUtils.IndexOfToken(line, "non-sealed ", 0, true);
        if (nonSealedIndex > -1)
        {
            Warnings.Add(WarningType.NonSealedClass);
            line = line.Remove(nonSealedIndex, "non-sealed ".Length);
        }

        // Type parameters come from the line as it stood in the list before conversion, so the
        // generic syntax is still present.
        GenericsHelper.ParseTypeParameters(lines[index], out List<string> typeParameters, out Dictionary<string, List<string>> constraints);
        List<string> interfaces = new List<string>();

        string className = DeclarationForm.GetClassName(line);
        StatementConverter.ConvertClassHeader(ref line, className, interfaces, out string baseType, out bool isSerializable, out bool isAbstract, out bool isStatic);

        if (isSerializable)
        {
            AddAttribute(ref attributes, "System.Serializable");
        }

        state.Blocks.Push(new CodeBlock(BlockKind.ClassBlock, StringUtils.GetIndent(line), state));

        // A class counts as top-level at type depth zero, or in a snippet when it sits directly
        // inside an interface.
        bool isTopLevel = ProgramContext.Current.TypeDepth == 0 || (App.IsSnippet && ProgramContext.Current.TypeDepth == 1 && ProgramContext.Current.TypeKind == TypeKind.InterfaceType);

        HashSet<TypeReference> baseTypes = new HashSet<TypeReference>();

        // Anonymous classes take their base types from their interface list. Other classes ask the
        // resolver, using the namespace-qualified name and the type parameter count. For example,
        // class Foo in namespace app with one type parameter gives "app.Foo" and 1.
        if (className.Contains(AnonymousClassConverter.ClassSuffix))
        {
            if (interfaces.Count > 0)
            {
                foreach (string interfaceName in interfaces)
                {
                    SourceScanner.SplitGenericName(interfaceName, out string name, out string arguments);
                    baseTypes.Add(new TypeReference(SourceScanner.GetSimpleName(name), name, name, arguments));
                }
            }
        }
        else
        {
            string currentNamespace = ProgramContext.Current.Namespace;
            string fullName = currentNamespace.Length == 0 ? className : currentNamespace + "." + className;
            int typeParameterCount = typeParameters == null ? 0 : typeParameters.Count;
            TypeResolver.Current.CollectBaseTypes(fullName, typeParameterCount, baseTypes);
        }

        SourceScanner.SplitGenericName(baseType, out string baseTypeName, out string baseTypeArguments);

        ProgramContext.Current.BeginType(className, typeParameters, constraints, TypeKind.ClassType, isAbstract, isStatic, className.Contains(AnonymousClassConverter.ClassSuffix), interfaces, baseTypes);

        ProgramContext.Current.SetBaseType(baseTypeName, baseTypeArguments);
        ProgramContext.Current.SetBaseTypeArguments(baseTypeName, GenericsHelper.ParseArguments(baseTypeArguments));

        ProgramContext.Current.SetInterfaces(interfaces);
        TypeReplacements.RegisterTypeParameters(className, GenericsHelper.FormatParameters(typeParameters));

        if (baseType.Length > 0)
        {
            TypeReplacements.RegisterTypeParameters(baseTypeName, baseTypeArguments);
        }

        if (interfaces != null)
        {
            TypeReplacements.RegisterInterfaces(interfaces);
        }

        bool convertedNestedClass;
        // Inner classes that are not static are converted through ConvertNestedClass, and that
        // conversion stops a default constructor from being added below.
        if (!isTopLevel && !isStatic)
        {
            DeclarationConverter.ConvertNestedClass(line, className, lines, index, baseType);
            convertedNestedClass = true;
        }
        else
        {
            convertedNestedClass = false;
        }

        // When instance initializers exist, a flag field and a blank line are inserted after the
        // opening brace. If no public default constructor is known, an empty one is added, and
        // then the initializer method is inserted. Each insertion advances braceIndex, so the
        // members appear in that order.
        if (InstanceInitializers.Required)
        {
            int braceIndex = SourceScanner.NextCodeLine(lines, index + 1);

            if (braceIndex > -1 && StringUtils.StartsWithToken(lines[braceIndex], 0, '{', true))
            {
                string memberIndent = StringUtils.GetIndent(line) + CodeConstants.Indent;

                if (ProgramContext.Current.NestingDepth > 0 && memberIndent.Length > CodeConstants.Indent.Length)
                {
                    memberIndent = memberIndent.Substring(CodeConstants.Indent.Length);
                }

                braceIndex++;
                lines.Insert(braceIndex, memberIndent + "private boolean InstanceFieldsInitialized = False;");
                braceIndex++;
                lines.Insert(braceIndex, "");

                TypeDetails currentType = TypeResolver.Current.CurrentTypeInfo;

                if (!convertedNestedClass)
                {
                    if (currentType == null || !currentType.HasPublicDefaultConstructor)
                    {
                        braceIndex++;
                        lines.Insert(braceIndex, memberIndent + "public " + ProgramContext.Current.GetTypeName() + "()");
                        braceIndex++;
                        lines.Insert(braceIndex, memberIndent + "{");
                        braceIndex++;
                        lines.Insert(braceIndex, memberIndent + "}");
                        braceIndex++;
                        lines.Insert(braceIndex, "");
                    }
                }

                InstanceInitializers.InsertMethod(lines, braceIndex, memberIndent);
            }
        }

        if (!isSerializable && TypeResolver.Current.IsSerializableType(ProgramContext.Current.Namespace, ProgramContext.Current.TypeName))
        {
            AddAttribute(ref attributes, "System.Serializable");
        }

        // The Inherits and Implements lines are built as text that starts with a newline and is
        // indented one level deeper than the header. For example, interfaces A and B give
        // "Implements A, B".
        if (baseType.Length > 0)
        {
            inheritance = inheritance + "\r\n" + StringUtils.GetIndent(line) + CodeConstants.Indent + VbKeywords.Inherits + " " + baseType;
        }

        if (interfaces.Count > 0)
        {
            string interfaceList = "";

            foreach (string interfaceName in interfaces)
            {
                if (interfaceList.Length == 0)
                {
                    interfaceList = interfaceName;
                }
                else
                {
                    interfaceList = interfaceList + ", " + interfaceName;
                }
            }

            inheritance = inheritance + "\r\n" + StringUtils.GetIndent(line) + CodeConstants.Indent + VbKeywords.Implements + " " + interfaceList;

            // An abstract class that implements interfaces gets an abstract declaration for each
            // unimplemented interface method. Each one is inserted right after the same opening
            // brace, so they end up in reverse order. A missing return type becomes void.
            if (StringUtils.IndexOfToken(line, VbKeywords.MustInherit, 0, true) > -1)
            {
                string memberIndent;
                if (inNamespace)
                {
                    memberIndent = StringUtils.GetIndent(line);
                }
                else
                {
                    memberIndent = StringUtils.GetIndent(line) + CodeConstants.Indent;
                }

                foreach (MethodSignature abstractMethod in TypeResolver.Current.GetUnimplementedAbstractMethods())
                {
                    string returnType;
                    if (abstractMethod.ReturnType == null)
                    {
                        returnType = JavaKeywords.Void;
                    }
                    else
                    {
                        string returnTypeArguments;
                        if (abstractMethod.ReturnType.TypeArguments.Length == 0)
                        {
                            returnTypeArguments = "";
                        }
                        else
                        {
                            returnTypeArguments = GenericsHelper.FormatArguments(abstractMethod.ReturnType.TypeArguments);
                        }
                        returnType = abstractMethod.ReturnType.Name + returnTypeArguments + abstractMethod.ReturnType.ArraySuffix;
                    }

                    if (BlockCommenter.FindLine(lines, "{", index + 1, true, false, out int openBraceIndex, "", false))
                    {
                        string parameters = DeclarationForm.FormatParameters(abstractMethod.Parameters);

                        lines.Insert(openBraceIndex + 1, memberIndent + "public abstract " + returnType + " " + abstractMethod.Name + "(" + parameters + ");");
                    }
                }
            }
        }

        MemberConverter.ConvertTypeParameters(ref line);
    }

    /// <summary>
    /// Converts an interface header. A functional interface whose body braces can be found becomes
    /// a Delegate declaration without a block. Any other interface is recorded as a type, pushes an
    /// interface block and sends its base interfaces out as an Inherits line.
    /// </summary>
    private static void ConvertInterfaceHeader(ref string line, ConversionState state, List<string> lines, int index, ref string inheritance)
    {
        int sealedIndex = StringUtils.IndexOfToken(line, "sealed interface", 0, true);
        // "sealed " is removed with a warning and any permits clause is cut off. For example,
        // "sealed interface Shape permits A, B" becomes "interface Shape".
        if (sealedIndex > -1)
        {
            Warnings.Add(WarningType.SealedInterface);
            line = line.Remove(sealedIndex, "sealed ".Length);

            int permitsIndex = StringUtils.IndexOfToken(line, "permits", 0, true);
            if (permitsIndex > -1)
            {
                line = line.Substring(0, permitsIndex).TrimEnd();
            }
        }

        string interfaceName = DeclarationForm.GetInterfaceName(line);

        string currentNamespace = ProgramContext.Current.Namespace;
        string fullName;
        if (currentNamespace.Length > 0)
        {
            fullName = currentNamespace + "." + interfaceName;
        }
        else
        {
            fullName = interfaceName;
        }

        bool convertedToDelegate = false;
        if (Options.Translation.ConvertFunctionalInterfaces && DeclarationForm.IsFunctionalInterface(fullName, out _, out string returnType, out string parameters))
        {
            int braceIndex = SourceScanner.NextCodeLine(lines, index + 1);
            if (braceIndex > -1 && lines[braceIndex].IndexOf('{') > -1 && StringUtils.StartsWithToken(lines[braceIndex], 0, '{', true) && BlockCommenter.FindClosingBrace(lines, braceIndex) > -1)
            {
                BlockCommenter.RemoveBraces(lines, index);

                // Everything before the interface keyword is kept as the modifiers of the
                // delegate.
                int interfaceIndex = StringUtils.IndexOfToken(line, JavaKeywords.Interface, 0, true);

                string modifiers = line.Substring(0, interfaceIndex);

                string typeParameterList;
                // A header ending in ')' carries its type parameter list in parentheses, and that
                // list is copied from its matching '(' onward.
                if (TextHelper.EndsWith(line, ')'))
                {
                    int openIndex = BracketHelper.FindOpening(line, line.Length - 1);

                    typeParameterList = line.Substring(openIndex);
                }
                else
                {
                    typeParameterList = "";
                }

                string parameterList;
                if (parameters.Length > 0)
                {
                    parameterList = MemberConverter.ConvertParameterList(parameters, false, out _, "", returnType.Length > 0, out _, null, false, false, -1);
                }
                else
                {
                    parameterList = "";
                }

                // A non-empty return type makes the delegate a Function; otherwise it is a Sub.
                // For example, "Public " modifiers, name Mapper, "(Of T)", and return type String
                // give "Public Delegate Function Mapper(Of T)(...) As String".
                bool isFunction = returnType.Length > 0;

                line = modifiers + "Delegate " + (isFunction ? VbKeywords.Function : VbKeywords.Sub) + " " + interfaceName + typeParameterList + "(" + parameterList + ")" + (isFunction ? " As " + returnType : "");
                MemberConverter.FinalizeDelegate(ref line, true);

                convertedToDelegate = true;
            }
        }

        if (!convertedToDelegate)
        {
            GenericsHelper.ParseTypeParameters(lines[index], out List<string> typeParameters, out Dictionary<string, List<string>> constraints);

            ProgramContext.Current.BeginType(interfaceName, typeParameters, constraints, TypeKind.InterfaceType, true, false, false, new List<string>(), new HashSet<TypeReference>());

            StatementConverter.ConvertInterfaceHeader(ref line, out string baseInterfaces);

            state.Blocks.Push(new CodeBlock(BlockKind.InterfaceBlock, StringUtils.GetIndent(line), state));

            if (baseInterfaces.Length > 0)
            {
                inheritance = inheritance + "\r\n" + StringUtils.GetIndent(line) + CodeConstants.Indent + VbKeywords.Inherits + " " + baseInterfaces;
            }

            MemberConverter.ConvertTypeParameters(ref line);
        }
    }

    /// <summary>
    /// Turns a package statement into a Namespace line. It first closes any namespace already open
    /// in top-level passes, and it records the new namespace indent for the End Namespace that
    /// closes it later.
    /// </summary>
    private static void ConvertPackageStatement(ref string line, StringBuilder output, bool packageAdded, bool isNested, ref bool inNamespace, ref string namespaceIndent)
    {
        if (App.IsSnippet)
        {
            ImportManager.Reset();
        }

        string packageName = DeclarationForm.GetPackageName(line);

        // The namespace context is not set for a package that MainPass prepended itself with the
        // default name.
        if (!packageAdded || !(packageName == Options.Translation.DefaultPackage))
        {
            ProgramContext.Current.SetNamespace(packageName);
        }

        StatementConverter.RegisterPackage(packageName);

        line = StringUtils.ReplaceWord(line, JavaKeywords.Package, VbKeywords.Namespace, false, true);

        if (inNamespace && !isNested)
        {
            output.Append("\r\n" + namespaceIndent + VbKeywords.EndNamespace);
        }

        line = line.TrimEnd(';', ' ');
        inNamespace = true;
        namespaceIndent = StringUtils.GetIndent(line);
    }

    /// <summary>
    /// Converts one import into an Imports line and adds it to importLines instead of writing it
    /// inline. Duplicate, excluded, already-imported and unused imports add nothing. When the next
    /// line is blank and output already ends with CRLF, that blank line is set to "ignore" so that
    /// removed imports leave no extra gap.
    /// </summary>
    private static void ConvertImportStatement(ref string line, List<string> lines, int index, StringBuilder output, ConversionState state, ImportRegistry imports, List<string> importLines)
    {
        if (StringUtils.IndexOfToken(line, JavaKeywords.Static, 0, true) > -1)
        {
            if (imports.IsDuplicate(line))
            {
                return;
            }

            if (Options.Imports.IsExcluded(line))
            {
                return;
            }

            // convert import static to regular imports
            if (line.Contains(".*"))
            {
                line = StringUtils.ReplaceWord(line, "import " + JavaKeywords.Static, VbKeywords.Imports, false, true);
                line = line.Replace(".*", "");

                if (ImportManager.TryGetImportedType(WordHelper.GetLastWord(line.TrimEnd(), -1), out string importedType) && importedType.Length > 0 && !ImportManager.IsImported(importedType))
                {
                    ImportManager.AddImport(importedType);
                }
            }
            else
            {
                line = StringUtils.ReplaceWord(line, "import " + JavaKeywords.Static, VbKeywords.Imports, false, true);
            }
        }
        else
        {
            // A wildcard type import becomes a namespace import. The name is taken from the last
            // word after ".*" and the trailing semicolon are removed.
            if (line.Contains(".*"))
            {
                line = StringUtils.ReplaceToken(line, ".*", "", false, false, true);

                string importedNamespace = WordHelper.GetLastWord(line.TrimEnd(';'), -1);

                if (ImportManager.IsImported(importedNamespace))
                {
                    return;
                }

                ImportManager.AddImport(importedNamespace, out bool unused);

                if (unused)
                {
                    return;
                }
            }
            else if (line.IndexOf('.') > -1)
            {
                // A single-member static import is recorded in the alias maps and produces no
                // Imports line.
                DeclarationForm.ConvertStaticImport(line, state.ImportAliases, state.StaticImportAliases, out bool isStaticMemberImport);

                if (isStaticMemberImport)
                {
                    return;
                }

                string qualifiedName = WordHelper.GetLastWord(line.TrimEnd(';', ' '), -1);

                int lastDot = qualifiedName.LastIndexOf('.');
                // For a known type, the import is replaced with its containing namespace. For
                // example, a known "a.b.Foo" becomes "import a.b". For an unknown type, the simple
                // name becomes an alias, as in "import Foo = a.b.Foo".
                if (TypeResolver.Current.IsKnownType(qualifiedName) && lastDot > -1)
                {
                    string containingNamespace = qualifiedName.Substring(0, lastDot);

                    line = StringUtils.GetIndent(line) + "import " + containingNamespace;
                }
                else
                {
                    string alias = WordHelper.GetSimpleName(line.TrimEnd(';', ' '), -1);

                    line = StringUtils.ReplaceWord(line, "import", "import " + alias + " =", false, true);
                }
            }

            if (Options.Imports.IsExcluded(line))
            {
                return;
            }

            line = StringUtils.ReplaceWord(line, "import", VbKeywords.Imports, false, true);
        }

        TypeResolver.Current.ApplyNameReplacements(ref line);

        importLines.Add(line.TrimStart());

        if (index + 1 < lines.Count && lines[index + 1].Trim().Length == 0 && TextHelper.EndsWith(output.ToString(), "\r\n"))
        {
            lines[index + 1] = "ignore";
        }
    }

    /// <summary>
    /// Converts a case label into a VB Case line. A bare value is qualified with the switch's type
    /// name, with InnerEnum inserted for enum switches, so "case RED:" in a switch on Color becomes
    /// "case Color.RED:" or "case Color.InnerEnum.RED:". Following empty case labels are merged
    /// into one expression list, and reachesDefault reports when the run ends at default.
    /// </summary>
    private static void ConvertCaseLabel(ref string line, ConversionState state, List<string> lines, int index, out bool reachesDefault)
    {
        reachesDefault = false;

        if (ControlFlow.HasFallThrough(line, lines, index))
        {
            Warnings.Add(WarningType.FallThroughFromNonEmptyCase);
        }

        if (state.Blocks.Count > 0 && state.Blocks.Peek().SwitchTypeName.Length > 0)
        {
            string caseValue = WordHelper.GetLastWord(line.TrimEnd(':', ' '), -1);
            // Only a non-empty value without a dot is qualified, so an already qualified value is
            // left as it is.
            if (caseValue.Length > 0 && caseValue.IndexOf('.') == -1)
            {
                if (state.Blocks.Peek().IsEnumSwitch)
                {
                    line = StringUtils.GetIndent(line) + JavaKeywords.Case + " " + state.Blocks.Peek().SwitchTypeName + ".InnerEnum." + caseValue + ":";
                }
                else
                {
                    line = StringUtils.GetIndent(line) + JavaKeywords.Case + " " + state.Blocks.Peek().SwitchTypeName + "." + caseValue + ":";
                }
            }
        }

        TypeResolver.Current.SetBlockDepth(state.Blocks.Count);

        line = StringUtils.ReplaceToken(line, JavaKeywords.Case, VbKeywords.Case, false, false, true);

        line = line.TrimEnd(':');

        // combine empty case labels into a single Case expression list
        for (int nextIndex = index + 1; nextIndex < lines.Count; nextIndex++)
        {
            string nextLine = lines[nextIndex].Trim();

            if (StringUtils.StartsWithToken(nextLine, 0, JavaKeywords.Case, false, false, true))
            {
                CommentHandler.ExtractTrailingComment(ref nextLine, out _);

                line = line + ", " + nextLine.Substring(JavaKeywords.Case.Length).Trim().TrimEnd(':');

                lines[nextIndex] = "ignore";
            }
            else if (TextHelper.RemoveWhitespace(nextLine) == JavaKeywords.Default + ":")
            {
                reachesDefault = true;
                return;
            }
            else if (nextLine.Length > 0 && !TextHelper.StartsWith(nextLine, CommentHandler.Marker))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Tells whether the header implements a member of an implemented interface. A member counts
    /// only when it is neither static nor default, has the same name and parameter count, and has
    /// parameter types the resolver finds matching. An empty or null member list means it does not.
    /// </summary>
    private static bool ImplementsInterfaceMethod(string line, string methodName)
    {
        List<MethodSignature> interfaceMembers = ProgramContext.Current.InterfaceMembers;

        if (interfaceMembers != null && interfaceMembers.Count > 0)
        {
            TypeResolver.Current.GetCallSignature(line, methodName, ProgramContext.Current.Namespace, out int parameterCount, out _, out _, out List<ParameterDescriptor> parameters);

            foreach (MethodSignature member in interfaceMembers)
            {
                if (!member.IsStatic && !member.IsDefault && member.Name == methodName && member.ParameterCount == parameterCount && TypeResolver.Current.ParametersMatch(parameters, member.Parameters))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Decides whether a method overrides a base member and rewrites its modifiers to match.
    /// hashCode and toString without parameters, equals with one parameter that mentions Object,
    /// and interface implementations count as overrides. Public overriding methods become Public
    /// Overrides, or just Overrides in modules. Other public methods lose public. Non-public
    /// methods gain Overrides or, unless the type is final, Shared, a module or abstract,
    /// Overridable.
    /// </summary>
    private static void AdjustAccessModifiers(ref string line, string methodName, bool isAbstract)
    {
        // Parameters are read from App.CurrentLine, the unconverted line, so the Java parameter
        // list is counted. For example, "equals(Object o)" gives one parameter that contains
        // Object.
        string parameters = DeclarationForm.GetParameterList(App.CurrentLine);

        int parameterCount;
        if (parameters.Length == 0)
        {
            parameterCount = 0;
        }
        else
        {
            parameterCount = StringUtils.SplitArguments(parameters, ',', false).Length;
        }

        bool overridesMember = false;

        if ((methodName == "hashCode" && parameterCount == 0) ||
            (methodName == "toString" && parameterCount == 0))
        {
            overridesMember = true;
        }
        else if (methodName == "equals" && parameterCount == 1 && StringUtils.IndexOfOutsideLiterals(parameters, "Object", 0, false, true) > -1)
        {
            overridesMember = true;
        }
        else if (ImplementsInterfaceMethod(App.CurrentLine, methodName))
        {
            overridesMember = true;
        }

        if (!isAbstract && StringUtils.IndexOfToken(line, JavaKeywords.Public, 0, true) > -1)
        {
            if (overridesMember)
            {
                if (ProgramContext.Current.IsModule)
                {
                    if (StringUtils.IndexOfToken(line, VbKeywords.Overrides, 0, true) == -1)
                    {
                        line = StringUtils.ReplaceWord(line, JavaKeywords.Public, VbKeywords.Overrides, false, true);
                    }
                    else
                    {
                        line = StringUtils.ReplaceWord(line, JavaKeywords.Public + " ", "", false, true);
                    }
                }
                else
                {
                    if (StringUtils.IndexOfToken(line, VbKeywords.Overrides, 0, true) == -1)
                    {
                        line = StringUtils.ReplaceWord(line, JavaKeywords.Public, VbKeywords.Public + " " + VbKeywords.Overrides, false, true);
                    }
                    else
                    {
                        line = StringUtils.ReplaceWord(line, JavaKeywords.Public, VbKeywords.Public, false, true);
                    }
                }
            }
            else
            {
                line = StringUtils.ReplaceWord(line, JavaKeywords.Public + " ", "", false, true);
            }
        }
        else
        {
            if (overridesMember)
            {
                if (StringUtils.IndexOfToken(line, VbKeywords.Overrides, 0, true) == -1)
                {
                    StatementConverter.AddModifier(ref line, VbKeywords.Overrides);
                }
            }
            else if (!ProgramContext.Current.IsFinal && !isAbstract && !ProgramContext.Current.IsModule && StringUtils.IndexOfToken(line, VbKeywords.Shared, 0, true) == -1 && StringUtils.IndexOfToken(line, VbKeywords.Overrides, 0, true) == -1)
            {
                StatementConverter.AddModifier(ref line, VbKeywords.Overridable);
            }
        }
    }

    /// <summary>
    /// Turns a getter or setter method, marked by a property marker in its trailing comment, into a
    /// VB Property. The method body is wrapped in Get or Set, and the matching accessor, searched
    /// by the marker of its derived name, is moved in or ignored. ReadOnly or WriteOnly is added
    /// when no partner is found. When the method returns true, the rewritten header has been
    /// inserted after the current line with its comment cleared, and the caller skips the current
    /// line.
    /// </summary>
    private static bool ConvertPropertyAccessor(ref string line, ref string comment, int lineIndex, List<string> lines, ref int insertIndex, string fileName)
    {
        if (comment.Length == 0)
        {
            return false;
        }

        bool converted = false;
        bool isGetter = false;
        bool isSetter = false;
        bool isAbstractGetter = false;
        bool isAbstractSetter = false;
        bool isInterfaceGetter = false;
        bool isInterfaceSetter = false;

        // Only the first marker found in the comment counts. A comment without any marker leaves
        // the line unconverted.
        if (comment.Contains("JavaToDotNetTempPropertyGet"))
        {
            isGetter = true;
        }
        else if (comment.Contains("JavaToDotNetTempPropertySet"))
        {
            isSetter = true;
        }
        else if (comment.Contains("JavaToDotNetTempAbstractPropertyGet"))
        {
            isAbstractGetter = true;
        }
        else if (comment.Contains("JavaToDotNetTempAbstractPropertySet"))
        {
            isAbstractSetter = true;
        }
        else if (comment.Contains("JavaToDotNetTempInterfacePropertyGet"))
        {
            isInterfaceGetter = true;
        }
        else if (comment.Contains("JavaToDotNetTempInterfacePropertySet"))
        {
            isInterfaceSetter = true;
        }

        if (!isGetter && !isSetter && !isAbstractGetter && !isAbstractSetter && !isInterfaceGetter && !isInterfaceSetter)
        {
            return false;
        }

        string indent = StringUtils.GetIndent(line);

        string accessorName = "";

        if (isGetter || isAbstractGetter || isInterfaceGetter)
        {
            string marker;
            string propertyName;

            if (isGetter)
            {
                marker = "JavaToDotNetTempPropertyGet";
                int markerIndex = TextHelper.IndexOf(comment, marker);

                // The accessor name is the rest of the comment after the marker, with trailing
                // spaces removed.
                accessorName = comment.Substring(markerIndex + marker.Length).TrimEnd();
            }
            else if (isAbstractGetter)
            {
                marker = "JavaToDotNetTempAbstractPropertyGet";
                int markerIndex = TextHelper.IndexOf(comment, marker);

                accessorName = comment.Substring(markerIndex + marker.Length).TrimEnd();
            }
            else if (isInterfaceGetter)
            {
                marker = "JavaToDotNetTempInterfacePropertyGet";
                int markerIndex = TextHelper.IndexOf(comment, marker);

                accessorName = comment.Substring(markerIndex + marker.Length).TrimEnd();
            }

            comment = "";

            int nameIndex = StringUtils.IndexOfOutsideLiterals(line, accessorName, 0, false, true);

            if (nameIndex > -1)
            {
                line = line.Insert(nameIndex, "Property ");
            }

            // Both "name()" and "name ()" forms of the accessor are replaced by the property name.
            // Any "@" is removed from the accessor name before matching.
            propertyName = StatementConverter.GetPropertyName(accessorName, StatementConverter.IsBooleanAccessor(accessorName));

            line = StringUtils.ReplaceWord(line, accessorName.Replace("@", "") + "()", propertyName, false, false);

            line = StringUtils.ReplaceWord(line, accessorName.Replace("@", "") + " ()", propertyName, false, false);
            // An abstract or interface getter whose name was not found in the line still gets
            // Property put in front of it.
            if ((isAbstractGetter || isInterfaceGetter) && StringUtils.IndexOfToken(line, "Property", 0, true) == -1)
            {
                line = indent + "Property " + line.TrimStart();
            }
            line = StringUtils.ReplaceWord(line, "Function ", "", false, true);
            line = StringUtils.ReplaceWord(line, "Property Overrides", "Overrides Property", false, true);
            if (isAbstractGetter || isInterfaceGetter)
            {
                line = StringUtils.ReplaceWord(line, "Property MustOverride", "MustOverride Property", false, true);
            }
        }
        else if (isSetter || isAbstractSetter || isInterfaceSetter)
        {
            string marker;

            if (isSetter)
            {
                marker = "JavaToDotNetTempPropertySet";
                int markerIndex = TextHelper.IndexOf(comment, marker);

                accessorName = comment.Substring(markerIndex + marker.Length).TrimEnd();
            }
            else if (isAbstractSetter)
            {
                marker = "JavaToDotNetTempAbstractPropertySet";
                int markerIndex = TextHelper.IndexOf(comment, marker);

                accessorName = comment.Substring(markerIndex + marker.Length).TrimEnd();
            }
            else if (isInterfaceSetter)
            {
                marker = "JavaToDotNetTempInterfacePropertySet";
                int markerIndex = TextHelper.IndexOf(comment, marker);

                accessorName = comment.Substring(markerIndex + marker.Length).TrimEnd();
            }

            comment = "";

            string propertyName = StatementConverter.GetPropertyName(accessorName, StatementConverter.IsBooleanAccessor(accessorName));

            line = StringUtils.ReplaceWord(line, accessorName.Replace("@", ""), propertyName, false, false);
        }

        if (isAbstractGetter || isInterfaceGetter)
        {
            // The setter name is derived from the getter's prefix. For example, "getName" gives
            // "setName", "isReady" gives "setReady", and "get_x" gives "set_x". A getter without
            // one of these prefixes stops here with a false result.
            string setterName;
            if (TextHelper.StartsWith(accessorName, "get_"))
            {
                setterName = "set_" + accessorName.Substring("get_".Length);
            }
            else if (TextHelper.StartsWith(accessorName, "get"))
            {
                setterName = "set" + accessorName.Substring("get".Length);
            }
            else if (TextHelper.StartsWith(accessorName, "is_"))
            {
                setterName = "set_" + accessorName.Substring("is_".Length);
            }
            else if (TextHelper.StartsWith(accessorName, "is"))
            {
                setterName = "set" + accessorName.Substring("is".Length);
            }
            else
            {
                return false;
            }

            string setterMarker = "";
            if (isAbstractGetter)
            {
                setterMarker = "JavaToDotNetTempAbstractPropertySet" + setterName;
            }
            else if (isInterfaceGetter)
            {
                setterMarker = "JavaToDotNetTempInterfacePropertySet" + setterName;
            }

            line = StringUtils.ReplaceWord(line, "Function", "Property", false, true);

            // A matching abstract or interface setter is set to "ignore" together with its doc
            // comments and attributes. Without one, the property becomes ReadOnly.
            if (LineFinder.FindDeclaration(lines, setterMarker, SearchScope.ClassLevel, lineIndex, out int setterIndex))
            {
                lines[setterIndex] = "ignore";

                IgnorePrecedingDocComments(lines, setterIndex);
            }
            else
            {
                line = StringUtils.ReplaceWord(line, "Property", "ReadOnly Property", false, true);
            }

            insertIndex = insertIndex + 1;

            lines.Insert(insertIndex, line);
            return true;
        }
        else if (isAbstractSetter || isInterfaceSetter)
        {
            // An abstract or interface setter with exactly one parameter loses its parameter list
            // and becomes a Property typed by that parameter.
            string parameters = ParameterHelper.GetParameterList(line);

            if (parameters.Length > 0)
            {
                if (TextHelper.StartsWith(parameters, VbKeywords.ByVal))
                {
                    parameters = parameters.Substring(VbKeywords.ByVal.Length).TrimStart();
                }

                string[] parameterParts = StringUtils.SplitArguments(parameters, ',', false);
                if (parameterParts.Length == 1)
                {
                    int closeIndex = line.LastIndexOf(')');

                    int openIndex = BracketHelper.FindOpening(line, closeIndex);

                    line = line.Remove(openIndex, 1 + closeIndex - openIndex);

                    string propertyType = ParameterTypeParser.GetParameterType(parameterParts[0].Trim());
                    if (propertyType.Length > 0)
                    {
                        line = StringUtils.ReplaceWord(line, "Sub", "Property", false, true);
                        line = line + " As " + propertyType;
                    }
                }
            }

            string getterName;
            if (TextHelper.StartsWith(accessorName, "set_"))
            {
                getterName = "get_" + accessorName.Substring("set_".Length);
            }
            else if (TextHelper.StartsWith(accessorName, "set"))
            {
                getterName = "get" + accessorName.Substring("set".Length);
            }
            else
            {
                return false;
            }
            string getterMarker = "";
            if (isAbstractSetter)
            {
                getterMarker = "JavaToDotNetTempAbstractPropertyGet" + getterName;
            }
            else if (isInterfaceSetter)
            {
                getterMarker = "JavaToDotNetTempInterfacePropertyGet" + getterName;
            }

            if (LineFinder.FindDeclaration(lines, getterMarker, SearchScope.ClassLevel, lineIndex, out int getterIndex))
            {
                lines[getterIndex] = "ignore";
                IgnorePrecedingDocComments(lines, getterIndex);
            }
            else
            {
                line = StringUtils.ReplaceWord(line, "Property", "WriteOnly Property", false, true);
            }

            insertIndex = insertIndex + 1;

            lines.Insert(insertIndex, line);
            return true;
        }
        else if (isGetter)
        {
            int endPropertyIndex = -1;
            string getterReturnValue = "";

            int propertyLineIndex = -1;
            int endFunctionIndex;
            // For a concrete getter, the body lines before End Function are indented one level.
            // End Function becomes End Property with End Get before it, and the property line and
            // Get are inserted after the header. For example, with the header at 10 and End
            // Function at 13, the insertions at 13, 11 and 12 move End Property to 16, which is
            // endFunctionIndex plus 3.
            if (LineFinder.FindLine(lines, "End Function", SearchScope.ClassLevel, lineIndex, true, false, out endFunctionIndex, ""))
            {
                bool onlyReturns = true;
                for (int bodyIndex = lineIndex + 1; bodyIndex < endFunctionIndex; bodyIndex++)
                {
                    // When simple properties are to be collapsed, getterReturnValue keeps the
                    // returned expression only while every code line is a Return of a non-literal.
                    // Any other code line clears it for good.
                    if (onlyReturns && Options.Translation.CollapseSimpleProperties)
                    {
                        string bodyLine = lines[bodyIndex].Trim();
                        if (bodyLine.Length > 0 && !TextHelper.StartsWith(bodyLine, CommentHandler.Marker))
                        {
                            if (TextHelper.StartsWith(bodyLine, VbKeywords.Return))
                            {
                                int returnIndex = TextHelper.IndexOf(bodyLine, VbKeywords.Return);
                                string returnValue = bodyLine.Substring(returnIndex + VbKeywords.Return.Length).TrimStart();

                                if (!SourceScanner.IsLiteral(returnValue))
                                {
                                    getterReturnValue = returnValue;
                                }
                            }
                            else if (bodyLine != "End Function")
                            {
                                onlyReturns = false;
                                getterReturnValue = "";
                            }
                        }
                    }

                    lines[bodyIndex] = CodeConstants.Indent + lines[bodyIndex];
                }

                lines[endFunctionIndex] = StringUtils.GetIndent(lines[endFunctionIndex]) + "End Property";
                lines.Insert(endFunctionIndex, indent + CodeConstants.Indent + "End Get");

                insertIndex = insertIndex + 1;
                lines.Insert(insertIndex, line);
                propertyLineIndex = insertIndex;

                insertIndex = insertIndex + 1;
                lines.Insert(insertIndex, indent + CodeConstants.Indent + VbKeywords.Get);

                endPropertyIndex = endFunctionIndex + 3;

                converted = true;
            }

            if (converted)
            {
                string setterName;
                if (TextHelper.StartsWith(accessorName, "get_"))
                {
                    setterName = "set_" + accessorName.Substring("get_".Length);
                }
                else if (TextHelper.StartsWith(accessorName, "get"))
                {
                    setterName = "set" + accessorName.Substring("get".Length);
                }
                else if (TextHelper.StartsWith(accessorName, "is_"))
                {
                    setterName = "set_" + accessorName.Substring("is_".Length);
                }
                else if (TextHelper.StartsWith(accessorName, "is"))
                {
                    setterName = "set" + accessorName.Substring("is".Length);
                }
                else
                {
                    return false;
                }

                string setterMarker = "JavaToDotNetTempPropertySet" + setterName;

                bool hasSetter = false;
                string setterTarget = "";

                // The setter is searched from the end of the new property. When it is found and
                // takes exactly one parameter, its header, body and doc comments are set to
                // "ignore", and a Set block with that parameter is inserted before End Property.
                // The setter's last line, End Sub, is replaced by End Set.
                if (LineFinder.FindDeclaration(lines, setterMarker, SearchScope.ClassLevel, endPropertyIndex, out int setterIndex))
                {
                    hasSetter = true;

                    int endSubIndex;
                    if (LineFinder.FindLine(lines, "End Sub", SearchScope.ClassLevel, setterIndex + 1, true, false, out endSubIndex, ""))
                    {
                        string setterParameters = ParameterHelper.GetParameterList(lines[setterIndex]);

                        if (setterParameters.Length > 0)
                        {
                            if (TextHelper.StartsWith(setterParameters, VbKeywords.ByVal))
                            {
                                setterParameters = setterParameters.Substring(VbKeywords.ByVal.Length).TrimStart();
                            }

                            if (StringUtils.SplitArguments(setterParameters, ',', false).Length == 1)
                            {
                                lines[setterIndex] = "ignore";

                                IgnorePrecedingDocComments(lines, setterIndex);

                                List<string> setterBody = new List<string>();

                                bool onlyAssignments = true;

                                for (int setterLineIndex = setterIndex + 1; setterLineIndex <= endSubIndex; setterLineIndex++)
                                {
                                    setterBody.Add(lines[setterLineIndex]);

                                    // A setter counts as simple only when its first code line
                                    // assigns something; setterTarget keeps the left-hand side of
                                    // that assignment. Any later code line other than End Sub
                                    // clears setterTarget.
                                    if (onlyAssignments && Options.Translation.CollapseSimpleProperties && getterReturnValue.Length > 0)
                                    {
                                        string setterLine = lines[setterLineIndex].Trim();
                                        if (setterLine.Length > 0 && !TextHelper.StartsWith(setterLine, CommentHandler.Marker))
                                        {
                                            int equalsIndex = StringUtils.IndexOfOutsideLiterals(setterLine, '=', 0);
                                            if (equalsIndex > -1 && setterTarget.Length == 0)
                                            {
                                                setterTarget = setterLine.Substring(0, equalsIndex).TrimEnd();
                                            }
                                            else if (setterLine != "End Sub")
                                            {
                                                onlyAssignments = false;
                                                setterTarget = "";
                                            }
                                        }
                                    }

                                    lines[setterLineIndex] = "ignore";
                                }

                                CommentHandler.RemoveOrphanComments(lines, setterIndex);

                                int setInsertIndex = endPropertyIndex - 1;

                                setInsertIndex++;
                                lines.Insert(setInsertIndex, indent + CodeConstants.Indent + VbKeywords.Set + "(" + setterParameters + ")");

                                for (int bodyIndex = 0; bodyIndex < setterBody.Count - 1; bodyIndex++)
                                {
                                    setInsertIndex++;
                                    lines.Insert(setInsertIndex, CodeConstants.Indent + setterBody[bodyIndex]);
                                }

                                setInsertIndex++;
                                lines.Insert(setInsertIndex, CodeConstants.Indent + StringUtils.GetIndent(setterBody[setterBody.Count - 1]) + "End Set");
                            }
                        }
                    }
                }
                else if (propertyLineIndex > -1)
                {
                    string propertyLine = lines[propertyLineIndex];

                    propertyLine = StringUtils.ReplaceWord(propertyLine, VbKeywords.Property, VbKeywords.ReadOnly + " " + VbKeywords.Property, false, true);

                    lines[propertyLineIndex] = propertyLine;
                }

                if (Options.Translation.CollapseSimpleProperties)
                {
                    string propertyName = StatementConverter.GetPropertyName(accessorName, StatementConverter.IsBooleanAccessor(accessorName));
                    // A used property is collapsed when the getter returns a plain non-literal
                    // value, and either there is no setter or the setter assigns exactly that
                    // value. All lines from just after the header to the end of its block are then
                    // set to "ignore".
                    if (StatementConverter.IsPropertyUsed(fileName, propertyName) && getterReturnValue.Length > 0 && (!hasSetter || setterTarget == getterReturnValue))
                    {
                        int blockEnd = LineFinder.FindBlockEnd(lines, lineIndex + 1);

                        if (blockEnd > -1)
                        {
                            for (int removeIndex = lineIndex + 1; removeIndex <= blockEnd; removeIndex++)
                            {
                                lines[removeIndex] = "ignore";
                            }
                        }
                    }
                }
            }
        }
        else if (isSetter)
        {
            string setterTarget = "";
            int endPropertyIndex = -1;
            int propertyLineIndex = -1;

            // A concrete setter is converted only when it has exactly one parameter with a type
            // that can be read. It mirrors the getter case: the body is indented, End Sub becomes
            // End Property with End Set before it, and the property line and Set are inserted, so
            // endPropertyIndex is endSubIndex plus 3.
            string parameters = ParameterHelper.GetParameterList(line);
            if (parameters.Length > 0)
            {
                if (TextHelper.StartsWith(parameters, VbKeywords.ByVal))
                {
                    parameters = parameters.Substring(VbKeywords.ByVal.Length).TrimStart();
                }

                string[] parameterParts = StringUtils.SplitArguments(parameters, ',', false);
                if (parameterParts.Length == 1)
                {
                    int closeIndex = line.LastIndexOf(')');
                    int openIndex = BracketHelper.FindOpening(line, closeIndex);
                    line = line.Remove(openIndex, 1 + closeIndex - openIndex);

                    string parameter = parameterParts[0].Trim();
                    string propertyType = ParameterTypeParser.GetParameterType(parameter);
                    if (propertyType.Length > 0)
                    {
                        line = StringUtils.ReplaceWord(line, "Sub", "Property", false, true);
                        line = line + " As " + propertyType;

                        int endSubIndex;
                        if (LineFinder.FindLine(lines, "End Sub", SearchScope.ClassLevel, lineIndex, true, false, out endSubIndex, ""))
                        {
                            bool onlyAssignments = true;
                            for (int bodyIndex = lineIndex + 1; bodyIndex < endSubIndex; bodyIndex++)
                            {
                                if (onlyAssignments && Options.Translation.CollapseSimpleProperties)
                                {
                                    string bodyLine = lines[bodyIndex].Trim();
                                    if (bodyLine.Length > 0 && !TextHelper.StartsWith(bodyLine, CommentHandler.Marker))
                                    {
                                        int equalsIndex = StringUtils.IndexOfOutsideLiterals(bodyLine, '=', 0);
                                        if (equalsIndex > -1 && setterTarget.Length == 0)
                                        {
                                            setterTarget = bodyLine.Substring(0, equalsIndex).TrimEnd();
                                        }
                                        else if (bodyLine != "End Sub")
                                        {
                                            onlyAssignments = false;
                                            setterTarget = "";
                                        }
                                    }
                                }

                                lines[bodyIndex] = CodeConstants.Indent + lines[bodyIndex];
                            }

                            lines[endSubIndex] = StringUtils.GetIndent(lines[endSubIndex]) + "End Property";
                            lines.Insert(endSubIndex, indent + CodeConstants.Indent + "End Set");

                            insertIndex = insertIndex + 1;
                            lines.Insert(insertIndex, line);
                            propertyLineIndex = insertIndex;

                            insertIndex = insertIndex + 1;
                            lines.Insert(insertIndex, indent + CodeConstants.Indent + VbKeywords.Set + "(" + parameter + ")");

                            endPropertyIndex = endSubIndex + 3;

                            converted = true;
                        }
                    }
                }
            }

            if (converted)
            {
                string getterName;
                string booleanGetterName;
                // The matching getter can use a get or an is prefix. For example, "setReady" is
                // looked up first as "getReady" and then as "isReady".
                if (TextHelper.StartsWith(accessorName, "set_"))
                {
                    getterName = "get_" + accessorName.Substring("set_".Length);
                    booleanGetterName = "is_" + accessorName.Substring("set_".Length);
                }
                else if (TextHelper.StartsWith(accessorName, "set"))
                {
                    getterName = "get" + accessorName.Substring("set".Length);
                    booleanGetterName = "is" + accessorName.Substring("set".Length);
                }
                else
                {
                    return false;
                }

                int getterIndex = -1;
                if (LineFinder.FindDeclaration(lines, "JavaToDotNetTempPropertyGet" + getterName, SearchScope.ClassLevel, endPropertyIndex, out int foundGetter))
                {
                    getterIndex = foundGetter;
                }
                else if (LineFinder.FindDeclaration(lines, "JavaToDotNetTempPropertyGet" + booleanGetterName, SearchScope.ClassLevel, endPropertyIndex, out int foundBooleanGetter))
                {
                    getterIndex = foundBooleanGetter;
                }

                string getterReturnValue = "";
                if (getterIndex > -1)
                {
                    int endFunctionIndex;
                    if (LineFinder.FindLine(lines, "End Function", SearchScope.ClassLevel, getterIndex + 1, true, false, out endFunctionIndex, ""))
                    {
                        // The getter's header, body and doc comments are set to "ignore", and a
                        // Get block holding its body is inserted before End Property. The getter's
                        // End Function is replaced by End Get.
                        lines[getterIndex] = "ignore";
                        IgnorePrecedingDocComments(lines, getterIndex);

                        List<string> getterBody = new List<string>();

                        bool onlyReturns = true;

                        for (int getterLineIndex = getterIndex + 1; getterLineIndex <= endFunctionIndex; getterLineIndex++)
                        {
                            getterBody.Add(lines[getterLineIndex]);

                            if (onlyReturns && Options.Translation.CollapseSimpleProperties && setterTarget.Length > 0)
                            {
                                string getterLine = lines[getterLineIndex].Trim();
                                if (getterLine.Length > 0 && !TextHelper.StartsWith(getterLine, CommentHandler.Marker))
                                {
                                    if (TextHelper.StartsWith(getterLine, VbKeywords.Return))
                                    {
                                        int returnIndex = TextHelper.IndexOf(getterLine, VbKeywords.Return);
                                        string returnValue = getterLine.Substring(returnIndex + VbKeywords.Return.Length).TrimStart().TrimEnd(';', ' ');

                                        if (!SourceScanner.IsLiteral(returnValue))
                                        {
                                            getterReturnValue = returnValue;
                                        }
                                    }
                                    else if (getterLine != "End Function")
                                    {
                                        onlyReturns = false;
                                        getterReturnValue = "";
                                    }
                                }
                            }

                            lines[getterLineIndex] = "ignore";
                        }

                        CommentHandler.RemoveOrphanComments(lines, getterIndex);

                        int getInsertIndex = endPropertyIndex - 1;

                        getInsertIndex++;
                        lines.Insert(getInsertIndex, indent + CodeConstants.Indent + VbKeywords.Get);

                        for (int bodyIndex = 0; bodyIndex < getterBody.Count - 1; bodyIndex++)
                        {
                            getInsertIndex++;
                            lines.Insert(getInsertIndex, CodeConstants.Indent + getterBody[bodyIndex]);
                        }

                        getInsertIndex++;
                        lines.Insert(getInsertIndex, CodeConstants.Indent + StringUtils.GetIndent(getterBody[getterBody.Count - 1]) + "End Get");
                    }
                }
                else if (propertyLineIndex > -1)
                {
                    string propertyLine = lines[propertyLineIndex];

                    propertyLine = StringUtils.ReplaceWord(propertyLine, VbKeywords.Property, VbKeywords.WriteOnly + " " + VbKeywords.Property, false, true);

                    lines[propertyLineIndex] = propertyLine;
                }

                if (Options.Translation.CollapseSimpleProperties)
                {
                    string propertyName = StatementConverter.GetPropertyName(accessorName, StatementConverter.IsBooleanAccessor(accessorName));
                    // The collapse runs only when the setter's assignment target equals the value
                    // returned by the getter that was moved in.
                    if (StatementConverter.IsPropertyUsed(fileName, propertyName) && setterTarget.Length > 0 && setterTarget == getterReturnValue)
                    {
                        int blockEnd = LineFinder.FindBlockEnd(lines, lineIndex + 1);

                        if (blockEnd > -1)
                        {
                            for (int removeIndex = lineIndex + 1; removeIndex <= blockEnd; removeIndex++)
                            {
                                lines[removeIndex] = "ignore";
                            }
                        }
                    }
                }
            }
        }

        return converted;
    }

    /// <summary>
    /// Walks upward from the given line and sets to "ignore" each directly preceding doc comment
    /// line (three quotes but not four) and each attribute line starting with '&lt;'. Blank lines
    /// are passed over, and the walk stops at the first other line.
    /// </summary>
    private static void IgnorePrecedingDocComments(List<string> lines, int index)
    {
        for (int previousIndex = index - 1; previousIndex >= 0; previousIndex--)
        {
            if (StringUtils.StartsWithToken(lines[previousIndex], 0, "'''", true, true, true) && !StringUtils.StartsWithToken(lines[previousIndex], 0, "''''", true, true, true))
            {
                lines[previousIndex] = "ignore";
            }
            else if (StringUtils.StartsWithToken(lines[previousIndex], 0, '<', true))
            {
                lines[previousIndex] = "ignore";
            }
            else if (lines[previousIndex].Trim().Length > 0)
            {
                break;
            }
        }
    }
}
