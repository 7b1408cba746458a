/*
 * Describes one imported member and rewrites each reference to it inside a source line passed by
 * reference. Resolution queries go to the Variable held in Mapping. The public Convert methods
 * choose a reference scope and do a cheap presence check. ConvertReferences then walks every
 * occurrence of the name, and ConvertReference applies qualification, outer-class prefixes,
 * renaming, alias swapping and interface or self qualifiers in sequence. Positions move as text is
 * inserted, so start, index and end are threaded by reference through these steps, and the
 * caller's index is kept pointing at the name.
 */
using System;
using System.Collections.Generic;

partial class ImportedMember : MemberInfoBase
{
    /// <summary>
    /// When non-empty, ConvertReference writes this text in place of the name at each matched
    /// reference; when empty, no replacement happens.
    /// </summary>
    private readonly string replacementName;
    public readonly bool IsMarked;

    /// <summary>
    /// Target of all type and member resolution; UpdateRenamedTypes swaps in a new instance when
    /// the mapped type was renamed.
    /// </summary>
    public Variable Mapping {get; private set;}
    public ImportContainer Owner { get; private set; }
    public string Alias { get; private set; }

	public ImportedMember(string name, bool isStatic, string qualifier, string explicitInterfaceName, bool isShared, bool isMarked, string packageIdentifier, ImportContainer owner, string alias, int argumentCount, bool isGlobal, bool needsQualifier, string typeQualifiers, string typeArguments, string typeName, string replacement) : base(name, isStatic, isGlobal, needsQualifier, isShared, false, qualifier, explicitInterfaceName, argumentCount)
	{
        this.IsMarked = isMarked;
		this.replacementName = replacement;
        // Owner is read by IsCallOfSameNamedMember, and Alias is read in ConvertReference to
        // decide whether the name is swapped.
        SetOwner(owner, alias);
        // The ConversionObject is built from the same package identifier and qualifiers as the
        // Variable itself.
        this.Mapping = new Variable(typeName, packageIdentifier, typeQualifiers, typeArguments, new ConversionObject(packageIdentifier, typeQualifiers));

	}
	/// <summary>
	/// Hides the base Parent with a typed view; the cast throws if the base parent is a non-null
	/// member of another kind.
	/// </summary>
	public new ImportedMember Parent
	{
		get
		{
			return (ImportedMember)base.Parent;
		}
	}
    public override bool TryResolveMember(string text, bool isStatic, out string name, out string qualifiers, out string arguments, bool strict = false)
    {
        return Mapping.TryResolveMember(text, isStatic, out name, out qualifiers, out arguments, strict);
    }
    public override bool TryResolveType(string text, out string name, out string qualifiers, out string arguments, bool strict = false)
    {
        return Mapping.TryResolveType(text, out name, out qualifiers, out arguments, strict);
    }
    public void SetOwner(ImportContainer owner, string alias)
    {
        this.Owner = owner;
        this.Alias = alias;
    }
    /// <summary>
    /// Handles only members that have a qualifier and checks the single occurrence at the caller's
    /// index; index is by reference so the caller sees the shift from inserted text.
    /// </summary>
    public bool ConvertGlobalReference(ref string line, string className, ref int index, bool inExpression, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        if (this.QualifierName.Length > 0 && !IsCallOfSameNamedMember(line, index) && ReferenceFinder.IsReference(line, this.Name, index, ReferenceScope.Global, this.IsMember, this.IsStaticMember, this.Arguments, this.ArgumentTypes, out string explicitInterface, className, out int start, out int end, inExpression, CodeOrigin.UserCode, false))
        {
            this.ConvertReference(ref line, className, explicitInterface, ReferenceScope.Global, state, false, 0, ref start, ref index, ref end);
            return true;
        }
        return false;
    }
    public void ConvertClassReferences(ref string line, string className, bool inExpression, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        // Skips the per-occurrence loop entirely when the name does not appear in the line.
        if (StringHelper.FindIdentifier(line, this.Name, 0, false, true) > -1)
        {
            this.ConvertReferences(ref line, ReferenceScope.ClassLevel, className, inExpression, state, false, 0);
        }
    }
    public void ConvertMemberReferences(ref string line, string globalClassName, string className, int nestingDepth, bool inExpression, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        // Special properties and fields are left untouched in every scope.
        if (CodeConverter.Current.IsSpecialProperty(this.Name))
        {
            return;
        }
        if (CodeConverter.Current.IsSpecialField(this.Name))
        {
            return;
        }
        if (this.IsMember)
        {
            if (StringHelper.FindIdentifier(line, this.Name, 0, false, true) > -1)
            {
                this.ConvertReferences(ref line, ReferenceScope.ClassLevel, className, inExpression, state, false, nestingDepth);
            }
        }
        else
        {
            // A non-member global gets two passes: first against the global class, then as a
            // method group at class level with outer-class qualifiers added per nestingDepth.
            if (this.IsGlobal && StringHelper.FindIdentifier(line, this.Name, 0, false, true) > -1)
            {
                this.ConvertReferences(ref line, ReferenceScope.Global, globalClassName, inExpression, state, false, 0);
            }
            if (this.Name != Keywords.SelfReference && this.Name != Keywords.ClassReference && StringHelper.FindMethodGroup(line, this.Name, 0, true) > -1)
            {
                this.ConvertReferences(ref line, ReferenceScope.ClassLevel, className, inExpression, state, true, nestingDepth);
            }
        }
    }
    public void ConvertLocalReferences(ref string line, string className, bool inExpression, JavaToVBConverter.ConversionPasses.ConversionState state)
    {
        if (StringHelper.FindMethodGroup(line, this.Name, 0, true) > -1)
        {
            this.ConvertReferences(ref line, ReferenceScope.Local, className, inExpression, state, false, 0);
        }
    }
    private void ConvertReferences(ref string line, ReferenceScope scope, string className, bool inExpression, JavaToVBConverter.ConversionPasses.ConversionState state, bool addOuterQualifier, int nestingDepth)
    {
        // Starting at -1 makes the first search begin at 0; later searches start one past index,
        // which ConvertReference leaves on the name after any inserted prefix, so converted text
        // is not matched again.
        int index = -1;
        while ((index = StringHelper.FindIdentifier(line, this.Name, index + 1, false, true)) > -1)
        {
            // Cancellation stops mid-line, keeping the edits already made to line.
            if (App.IsCancelled)
            {
                return;
            }
            if (!IsCallOfSameNamedMember(line, index) && ReferenceFinder.IsReference(line, this.Name, index, scope, this.IsMember, this.IsStaticMember, this.Arguments, this.ArgumentTypes, out string explicitInterface, className, out int start, out int end, inExpression, CodeOrigin.UserCode, false))
            {
                this.ConvertReference(ref line, className, explicitInterface, scope, state, addOuterQualifier, nestingDepth, ref start, ref index, ref end);

                // Only when the name is still at index, meaning no alias or replacement swapped
                // it, is the member access that follows it converted as well.
                if (explicitInterface.Length == 0 && scope == ReferenceScope.ClassLevel && this.Name != "Me" && this.Name != "MyBase" && index < line.Length)
                {
                    if (StringHelper.IsIdentifierAt(line, index, this.Name, false, true, true))
                    {
                        CodeConverter.Current.ConvertMemberAccess(ref line, index, className, inExpression, state);
                    }
                }
            }
        }
    }
    // A field renamed for a method of its name: "name(" calls that method.
    private bool IsCallOfSameNamedMember(string line, int index) =>
        this.Owner == ImportContainer.FieldSameNameAsOtherClassMember && StringHelper.NextNonSpaceChar(line, index + this.Name.Length) == '(';
    /// <summary>
    /// Each step rechecks that the name still sits at index, because an earlier step may have
    /// inserted text or replaced the name.
    /// </summary>
    private void ConvertReference(ref string line, string className, string explicitInterface, ReferenceScope scope, JavaToVBConverter.ConversionPasses.ConversionState state, bool addOuterQualifier, int nestingDepth, ref int start, ref int index, ref int end)
    {
        int temp = start;
        this.Mapping.Qualify(ref line, explicitInterface, ref start, ref end, "");
        // Whatever distance Qualify moved start is added to index; for example, if start goes from
        // 10 to 14, index moves by 4 as well.
        index += start - temp;

        // Interface resolution is tried only for class-level references or members qualified by
        // the module name.
        if (scope == ReferenceScope.ClassLevel || this.QualifierName == ConversionSettings.Current.ModuleName)
        {
            if (index < line.Length && StringHelper.IsIdentifierAt(line, index, this.Name, false, true, true) && InterfaceResolver.TryQualify(ref line, this.Name, explicitInterface, ref index, this.IsMember, state.CurrentClass, className, out string resolvedInterface))
            {
                explicitInterface = resolvedInterface;
            }
        }

        if (index < line.Length && StringHelper.IsIdentifierAt(line, index, this.Name, false, true, true))
        {
            if (addOuterQualifier && this.Name != TypeNames.OuterClass && explicitInterface != TypeNames.OuterClass)
            {
                // With nestingDepth 2 this is the outer-class name followed by a dot, twice. With
                // depth 0 it is empty, and explicitInterface becomes empty too.
                string processedQualifier = StringHelper.Repeat(nestingDepth, TypeNames.OuterClass + ".");
                line = line.Insert(index, processedQualifier);
                index += processedQualifier.Length;
                end += processedQualifier.Length;
                // Records the inserted chain without its trailing dot, so the self or interface
                // qualifier below is not added on top of it.
                explicitInterface = processedQualifier.TrimEnd(new[] { '.' });
            }
        }

        if (this.replacementName.Length > 0 && index < line.Length && StringHelper.IsIdentifierAt(line, index, this.Name, false, true, true))
        {
            line = StringHelper.ReplaceAt(line, index, this.Name.Length, this.replacementName);
        }

        if (index < line.Length && StringHelper.IsIdentifierAt(line, index, this.Name, false, true, true))
        {
            string currentInterface = "";

            if (this.Alias.Length > 0)
            {
                // Whether a qualifier is needed is decided before the name is swapped for the
                // alias, and only when no explicit interface was already applied.
                if (this.NeedsQualifier && explicitInterface.Length == 0)
                {
                    if (CodeConverter.Current.IsQualifiedAlias(this.Alias) || CodeConverter.Current.IsAliasOf(this.Name, this.Alias))
                    {
                        if (this.IsMember)
                        {
                            currentInterface = this.QualifierName;
                        }
                        else
                        {
                            currentInterface = Keywords.SelfReference;
                        }
                    }
                }

                line = StringHelper.ReplaceAt(line, index, this.Name.Length, this.Alias);
            }
            else if (this.NeedsQualifier && explicitInterface.Length == 0 && CodeConverter.Current.NeedsInterfaceQualifier(this.Name))
            {
                if (this.IsMember)
                {
                    currentInterface = this.QualifierName;
                }
                else
                {
                    currentInterface = Keywords.SelfReference;
                }
            }

            if (currentInterface.Length > 0)
            {
                // The qualifier is inserted before the name, and index is advanced past it so it
                // keeps pointing at the name.
                line = line.Insert(index, currentInterface + ".");
                index += (currentInterface + ".").Length;
            }
        }
    }
    public void UpdateRenamedTypes(List<string> oldNames, List<string> newNames)
    {
        // The lists are treated as parallel; if either is null or their counts differ, nothing
        // changes.
        if (oldNames != null && newNames != null && oldNames.Count == newNames.Count)
        {
            for (int index = 0; index < oldNames.Count; index++)
            {
                // Only the first matching old name is applied, because of the break below.
                if (this.Mapping.Name == oldNames[index])
                {
					TypeNameParser.Parse(newNames[index], out string newClass, out string typeQualifiers, out string argList);
					string newPackageIdentifier = PackageNames.GetIdentifier(newClass);
					QualifierHelper.Normalize(ref typeQualifiers, ref argList);
                    // Unlike the constructor, the rebuilt mapping uses a ConversionObject made
                    // with no arguments.
                    this.Mapping = new Variable(newClass, newPackageIdentifier, typeQualifiers, argList, new ConversionObject());

					break;
                }
            }
        }
    }
}
