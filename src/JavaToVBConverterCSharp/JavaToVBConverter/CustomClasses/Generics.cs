/*
 * Holds per-name import state (NamespaceData) and per-member output mappings (NamespaceMapping)
 * for rewriting converted code held as a string. NamespaceMapping scans the code for its Name and,
 * for each occurrence the ReferenceFinder resolves for a scope, runs WriteReference.
 * WriteReference writes the OutputMapping, may resolve or insert a qualifier, may swap in a
 * replacement name, and records QualifiedReference entries in the caller's list. Every rewrite
 * passes the code and a running index by ref, so later steps search from positions already shifted
 * by earlier inserts.
 */
using System;
using System.Collections.Generic;

namespace JavaToVBConverter
{
	internal class NamespaceData : BaseNamespaceData
	{
		/// <summary>
		/// Set only by AddImportInfo; it also decides DependencyIsClassNotClassMember and the
		/// return value of GetImportInfo.
		/// </summary>
		private bool explicitImportAtThisOrHigherLevel = false;
		private bool importIsNested = false;
		private bool importIsStatic = false;

		public bool NestedMappingTransferred { get; private set; }

		public NamespaceData(string unaliasedName, string write, UsingKind writeKind, List<string> keepUsing, bool customNamespaceMapping, bool recheckMappingCase) :
			base(unaliasedName, write, writeKind, keepUsing, customNamespaceMapping, recheckMappingCase)
		{
		}

		/// <summary>
		/// Does the same thing as TransferExplicitImportToChildLevel: both only set
		/// NestedMappingTransferred.
		/// </summary>
		public void TransferredNestedMapping()
		{
			NestedMappingTransferred = true;
		}

		/// <summary>
		/// The static and nested flags are only stored when some explicit import exists; with both
		/// explicit flags false they keep their earlier values, while the returned import flag
		/// becomes false.
		/// </summary>
		public void AddImportInfo(bool explicitImportAtThisLevel, bool explicitImportAtHigherLevel, bool isStatic, bool isNested)
		{
			explicitImportAtThisOrHigherLevel = explicitImportAtThisLevel || explicitImportAtHigherLevel;
			if (explicitImportAtThisOrHigherLevel)
			{
				importIsStatic = isStatic;
				importIsNested = isNested;
			}
		}

		/// <summary>
		/// The out flags are whatever AddImportInfo last stored, so callers should read them only
		/// when this returns true.
		/// </summary>
		public bool GetImportInfo(out bool isNested, out bool isStatic)
		{
			isNested = importIsNested;
			isStatic = importIsStatic;
			return explicitImportAtThisOrHigherLevel;
		}

		public bool DependencyIsClassNotClassMember
		{
			get
			{
				// True only for an EnumType write kind with no explicit import; an explicit import
				// at this or a higher level makes it false.
				return WriteKind == UsingKind.EnumType && !explicitImportAtThisOrHigherLevel;
			}
		}

		public void TransferExplicitImportToChildLevel()
		{
			NestedMappingTransferred = true;
		}
	}

	internal class NamespaceMapping : BaseNamespaceMapping
	{
		private readonly string replacementName;

		public OutputMapping Mapping { get; private set; }

		public TypeData TypeToWrite { get; private set; }

		public string NoMappingFound { get; private set; }

		public bool IsConstant { get; private set; }

		public NamespaceMapping(string name, bool isShared, string className, bool isInherited, bool isConstant, string mappedOutputName, bool useClassNameAsQualifier, TypeData typeToWrite, string namespaceToWrite, int accessLevel, bool isAccessibleGlobally, bool requiresQualifier, string mappedNamespace, string mappedTypeName, string mappedInputName, string replacementName) :
			base(name, isShared, isAccessibleGlobally, requiresQualifier, isInherited, className, accessLevel)
		{
			// Without a class name the qualifier is empty; otherwise it is the owning class name,
			// or the class being converted when the class name is not to be used as qualifier.
			if (ClassName.Length > 0)
			{
				if (useClassNameAsQualifier)
				{
					Qualifier = ClassName;
				}
				else
				{
					Qualifier = ClassRegistry.Instance.CurrentClassName;
				}
			}
			else
			{
				Qualifier = "";
			}
			IsConstant = isConstant;
			this.replacementName = replacementName;
			SetNamespaceToWrite(typeToWrite, namespaceToWrite);
			// Both the output name and namespace also feed the MappingSource, so the mapping
			// records where it came from.
			Mapping = new OutputMapping(mappedInputName, mappedOutputName, mappedNamespace, mappedTypeName, new MappingSource(mappedOutputName, mappedNamespace));
		}

		/// <summary>
		/// Hides the base Parent and casts it, so the parent must itself be a NamespaceMapping or
		/// the cast throws.
		/// </summary>
		public new NamespaceMapping Parent
		{
			get
			{
				return (NamespaceMapping)base.Parent;
			}
		}

		/// <summary>
		/// NoMappingFound is the same field NamespaceToWrite returns, so both overloads replace the
		/// namespace set by SetNamespaceToWrite.
		/// </summary>
		public void SetNoMappingFound()
		{
			NoMappingFound = "";
		}

		public void SetNoMappingFound(string noMappingFoundPlaceholder)
		{
			NoMappingFound = noMappingFoundPlaceholder;
		}

		/// <summary>
		/// Both GetMapping overrides only delegate to the current Mapping, which
		/// ApplyCustomMappings may have replaced.
		/// </summary>
		public override bool GetMapping(string inputName, bool reportUnmappedNames, out string unaliasedName, out string write, out string writeSafe, bool fullyQualifyFoundMapping = false)
		{
			return Mapping.GetMapping(inputName, reportUnmappedNames, out unaliasedName, out write, out writeSafe, fullyQualifyFoundMapping);
		}

		public override bool GetMapping(string writeClause, out string unaliasedName, out string writeFound, out string writeSafeFound, bool fullyQualifyFoundMapping = false)
		{
			return Mapping.GetMapping(writeClause, out unaliasedName, out writeFound, out writeSafeFound, fullyQualifyFoundMapping);
		}

		public string NamespaceToWrite { get { return NoMappingFound; } }
		public void SetNamespaceToWrite(TypeData typeToWrite, string namespaceToWrite)
		{
			TypeToWrite = typeToWrite;
			NoMappingFound = namespaceToWrite;
		}

		/// <summary>
		/// Handles one occurrence at index; members without a class name are never qualified here.
		/// </summary>
		public bool TryQualifyGlobalReference(ref string code, string contextName, ref int index, bool isDeclaration, CodeConverter.ConversionState state, List<QualifiedReference> references)
		{
			string qualifierFound;
			int start, end;
			if (ClassName.Length > 0 && ReferenceFinder.TryResolveReference(code, Name, index, ReferenceScope.Global, IsShared, Qualifier, ScopeStart, ScopeEnd, out qualifierFound, contextName, out start, out end, isDeclaration, CodeOrigin.UserCode, false))
			{
				WriteReference(ref code, contextName, qualifierFound, ReferenceScope.Global, state, false, 0, ref start, ref index, ref end, references);
				return true;
			}
			return false;
		}

		public void QualifyClassLevelReferences(ref string code, string contextName, bool isDeclaration, CodeConverter.ConversionState state, List<QualifiedReference> references)
		{
			if (StringHelper.IndexOfIdentifier(code, Name, 0, false, true) > -1)
			{
				QualifyAllReferences(ref code, ReferenceScope.ClassLevel, contextName, isDeclaration, state, false, 0, references);
			}
		}

		public void QualifyReferences(ref string code, string globalContextName, string classContextName, int depth, bool isDeclaration, CodeConverter.ConversionState state, List<QualifiedReference> references)
		{
			// Locals and parameters with this name shadow the member, so their code is left
			// untouched.
			if (ConversionContext.Instance.IsLocalVariable(Name))
			{
				return;
			}
			if (ConversionContext.Instance.IsParameter(Name))
			{
				return;
			}
			if (IsShared)
			{
				if (StringHelper.IndexOfIdentifier(code, Name, 0, false, true) > -1)
				{
					QualifyAllReferences(ref code, ReferenceScope.ClassLevel, classContextName, isDeclaration, state, false, depth, references);
					return;
				}
			}
			else
			{
				// A non-shared member can be rewritten twice: first as a global reference at depth
				// 0, then, for unqualified uses, at class level with the base qualifier insertion
				// enabled.
				if (IsAccessibleGlobally && StringHelper.IndexOfIdentifier(code, Name, 0, false, true) > -1)
				{
					QualifyAllReferences(ref code, ReferenceScope.Global, globalContextName, isDeclaration, state, false, 0, references);
				}
				// Me and MyBase are skipped so the keywords never receive a base qualifier.
				if (Name != VBKeywords.Me && Name != VBKeywords.MyBase && StringHelper.IndexOfUnqualifiedIdentifier(code, Name, 0, true) > -1)
				{
					QualifyAllReferences(ref code, ReferenceScope.ClassLevel, classContextName, isDeclaration, state, true, depth, references);
				}
			}
		}

		public void QualifyLocalReferences(ref string code, string contextName, bool isDeclaration, CodeConverter.ConversionState state, List<QualifiedReference> references)
		{
			if (StringHelper.IndexOfUnqualifiedIdentifier(code, Name, 0, true) > -1)
			{
				QualifyAllReferences(ref code, ReferenceScope.Local, contextName, isDeclaration, state, false, 0, references);
			}
		}

		/// <summary>
		/// The search restarts at index + 1, and WriteReference moves index past any inserted text,
		/// so an occurrence is not processed again. A cancel request stops the loop part way
		/// through and leaves the code partly rewritten.
		/// </summary>
		private void QualifyAllReferences(ref string code, ReferenceScope scope, string contextName, bool isDeclaration, CodeConverter.ConversionState state, bool insertBaseQualifier, int depth, List<QualifiedReference> references)
		{
			int index = -1;
			while ((index = StringHelper.IndexOfIdentifier(code, Name, index + 1, false, true)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}
				string qualifierFound;
				int start, end;
				if (ReferenceFinder.TryResolveReference(code, Name, index, scope, IsShared, Qualifier, ScopeStart, ScopeEnd, out qualifierFound, contextName, out start, out end, isDeclaration, CodeOrigin.UserCode, false))
				{
					WriteReference(ref code, contextName, qualifierFound, scope, state, insertBaseQualifier, depth, ref start, ref index, ref end, references);
					// If the name is still unqualified at index after writing, ConversionContext
					// gets a chance to qualify it.
					if (qualifierFound.Length == 0 && scope == ReferenceScope.ClassLevel && Name != "Me" && Name != "MyBase" && index < code.Length && StringHelper.IsIdentifierAt(code, index, Name, false, true, true))
					{
						ConversionContext.Instance.QualifyReference(ref code, index, contextName, isDeclaration, state);
					}
				}
			}
		}

		/// <summary>
		/// Steps run in a fixed order, and each checks that Name still sits at index, because an
		/// earlier step may have moved or replaced it.
		/// </summary>
		private void WriteReference(ref string code, string contextName, string qualifier, ReferenceScope scope, CodeConverter.ConversionState state, bool insertBaseQualifier, int depth, ref int start, ref int index, ref int end, List<QualifiedReference> references)
		{
			int originalStart = start;
			Mapping.WriteMapping(ref code, qualifier, ref start, ref end, "");
			// index shifts by the same amount start moved; for example, start 10 to 14 moves index
			// 12 to 16.
			index = index + (start - originalStart);

			if (scope == ReferenceScope.ClassLevel || ClassName == ClassRegistry.Instance.ModuleName)
			{
				string resolvedQualifier;
				if (index < code.Length && StringHelper.IsIdentifierAt(code, index, Name, false, true, true) && QualifierResolver.TryResolveQualifier(ref code, Name, qualifier, ref index, IsShared, state.CurrentFile, contextName, out resolvedQualifier))
				{
					qualifier = resolvedQualifier;
				}
			}

			if (index < code.Length && StringHelper.IsIdentifierAt(code, index, Name, false, true, true))
			{
				if (insertBaseQualifier && Name != KeywordNames.BaseQualifier && qualifier != KeywordNames.BaseQualifier)
				{
					// For depth 2 this gives two copies of the base qualifier, each followed by a
					// dot; the trailing dot is trimmed for the recorded qualifier.
					string baseQualifier = StringHelper.Repeat(depth, KeywordNames.BaseQualifier + ".");
					code = code.Insert(index, baseQualifier);
					index = index + baseQualifier.Length;
					end = end + baseQualifier.Length;
					qualifier = baseQualifier.TrimEnd(new char[] { '.' });
				}
			}

			if (replacementName.Length > 0 && index < code.Length && StringHelper.IsIdentifierAt(code, index, Name, false, true, true))
			{
				// After a replacement, Name usually no longer sits at index, so the prefix block
				// below is then skipped.
				code = StringHelper.ReplaceAt(code, index, Name.Length, replacementName);
			}

			if (index < code.Length && StringHelper.IsIdentifierAt(code, index, Name, false, true, true))
			{
				string prefix = "";
				if (NoMappingFound.Length > 0)
				{
					// A type name or shadowing symbol equal to the namespace to write makes a bare
					// name unclear, so ClassName for shared members or Me for instance members is
					// forced and the reference recorded with it.
					if (RequiresQualifier && qualifier.Length == 0 && (ConversionContext.Instance.IsTypeName(NoMappingFound) || ConversionContext.Instance.IsShadowed(Name, NoMappingFound)))
					{
						if (IsShared)
						{
							prefix = ClassName;
						}
						else
						{
							prefix = VBKeywords.Me;
						}
						// Any earlier entry for this name and prefix is removed first, so the list
						// keeps one such entry.
						QualifiedReferenceList.Remove(Name, prefix, references);
						references.Add(new QualifiedReference(prefix, Name, NoMappingFound, false));
					}
					else
					{
						references.Add(new QualifiedReference(qualifier, Name, NoMappingFound, false));
					}
				}
				else if (RequiresQualifier && qualifier.Length == 0 && ConversionContext.Instance.IsAmbiguous(Name))
				{
					if (IsShared)
					{
						prefix = ClassName;
					}
					else
					{
						prefix = VBKeywords.Me;
					}
				}

				if (prefix.Length > 0)
				{
					code = code.Insert(index, prefix + ".");
					// index is moved past the inserted "prefix." so the caller's next search
					// starts after it.
					index = index + (prefix + ".").Length;
				}
			}
		}

		public void ApplyCustomMappings(List<string> inputNames, List<string> customMappings)
		{
			// Lists of unequal length, or null lists, are ignored; only the first entry whose
			// input name matches replaces Mapping.
			if (inputNames != null && customMappings != null && inputNames.Count == customMappings.Count)
			{
				for (int i = 0; i < inputNames.Count; i++)
				{
					if (Mapping.InputName == inputNames[i])
					{
						string inputName, outputNamespace, outputTypeName;
						MappingParser.Parse(customMappings[i], out inputName, out outputNamespace, out outputTypeName);
						string safeName = NameHelper.GetSafeName(inputName);
						NamespaceHelper.Adjust(ref outputNamespace, ref outputTypeName);
						Mapping = new OutputMapping(inputName, safeName, outputNamespace, outputTypeName, new MappingSource());
						return;
					}
				}
			}
		}
	}
}
