using System.Collections.Generic;

namespace CSharp
{
    internal class FileScopeStack : _g2417
    {
        /// <summary>
        /// The constructor is private, so this is the only instance.
        /// </summary>
        static public readonly FileScopeStack Instance = new FileScopeStack();
        private FileScopeStack()
        {
        }
        public void Push(string filePath, List<string> lines, Dictionary<string, List<string>> groupedLines, _g198 settings, bool firstSetting, bool secondSetting, bool thirdSetting, List<string> importAliases, HashSet<_g332> usedImports)
        {
            // The duplicate check looks only at the top frame. With stack [A, B], Push(B) does
            // nothing, but Push(A) adds a second frame for A.
            if (Copyright_LorriVik_g2376.Count > 0 && Copyright_LorriVik_g2376.Peek().Copyright_LorriVik_g831 == filePath)
                return;

            // The constructor takes settings before the three flags. groupedLines is not passed to
            // the constructor; it is handed over through _g2423 before the frame is pushed.
            var frame = new FileScope(filePath, lines, settings, importAliases, usedImports, firstSetting, secondSetting, thirdSetting);
            frame._g2423(groupedLines);
            Copyright_LorriVik_g2376.Push(frame);

            // These calls run after the push, so the new frame is already on top.
            _g2408();

            _g2415();
        }
        private class FileScope : _g2419
        {
            /// <summary>
            /// Builds all lookups eagerly. Each used import adds a pair to UsedImports and expands
            /// its _g334 through _g1863._g1948 into ImportedNamespaces. Each alias string is split
            /// by _g2707._g2748 into key and value. The key's namespaces go into AliasedNamespaces
            /// and are mapped to the value in NamespaceAliases. Neither usedImports nor
            /// importAliases may be null, because foreach would throw.
            /// </summary>
            public FileScope(string filePath, List<string> lines, _g198 settings, List<string> importAliases, HashSet<_g332> usedImports, bool firstSetting, bool secondSetting, bool thirdSetting) : base(filePath, lines, settings)
            {
                FirstSetting = firstSetting;
                SecondSetting = secondSetting;
                ThirdSetting = thirdSetting;
                ImportAliases = importAliases;

                foreach (var usedImport in usedImports)
                {
                    UsedImports.Add(new Copyright_LorriVik_g886(usedImport._g334, usedImport._g338));
                    AddDependentNamespaces(usedImport._g334, ImportedNamespaces);
                }

                foreach (var alias in ImportAliases)
                {
                    _g2707._g2748(alias, out var key, out var value);
                    AddDependentNamespaces(key, AliasedNamespaces, value, NamespaceAliases);
                }
            }
            public readonly bool FirstSetting;
            public List<string> ImportAliases { get; private set; }
            /// <summary>
            /// Starts empty, and nothing in this class adds to it. Callers fill it through
            /// CurrentEntries.
            /// </summary>
            public List<_g2144> Entries { get; private set; } = new List<_g2144>();
            public List<Copyright_LorriVik_g886> UsedImports { get; private set; } = new List<Copyright_LorriVik_g886>();
            public HashSet<_g1862> ImportedNamespaces { get; private set; } = new HashSet<_g1862>();
            public HashSet<_g1862> AliasedNamespaces { get; private set; } = new HashSet<_g1862>();
            public Dictionary<_g1862, string> NamespaceAliases { get; private set; } = new Dictionary<_g1862, string>();
            public List<_g3748> ScopeTypes { get; private set; } = new List<_g3748>();
            public List<_g3784> ScopeSymbols { get; private set; } = new List<_g3784>();
            public readonly bool SecondSetting;
            public readonly bool ThirdSetting;
            /// <summary>
            /// When _g335 is empty, the previous lists stay as they are; on a new frame they are
            /// empty lists.
            /// </summary>
            public void Refresh()
            {
                if (_g335.Length > 0)
                {
                    // Both lists are replaced by new objects rather than changed in place. A list
                    // obtained earlier through CurrentScopeSymbols or CurrentScopeTypes keeps its
                    // old contents.
                    ScopeSymbols = _g3850._g3712._g1837(_g335);
                    ScopeTypes = _g3850._g3712.Copyright_LorriVik_g1836(_g335);
                }       
            }
            /// <summary>
            /// Duplicate namespaces are ignored by the HashSet. Aliases are written only when a
            /// dictionary is given and alias is non-empty. A later alias for the same namespace
            /// overwrites the earlier one.
            /// </summary>
            private void AddDependentNamespaces(string namespaceName, HashSet<_g1862> target, string alias = "", Dictionary<_g1862, string> aliases = null)
            {
                foreach (var dependentNamespace in _g1863._g1948(namespaceName))
                {
                    target.Add(dependentNamespace);

                    if (aliases != null && alias.Length > 0)
                        aliases[dependentNamespace] = alias;
                }
            }
        }
        /// <summary>
        /// Does nothing on an empty stack. The casts here and in the properties rely on every
        /// pushed frame being a FileScope, which is what Push creates.
        /// </summary>
        public override void _g2427(string name, string value)
        {
            if (Copyright_LorriVik_g2376.Count > 0)
            {
                base._g2427(name, value);

                if (!App._g5)
                    ((FileScope)Copyright_LorriVik_g2376.Peek()).Refresh();
            }
        }
        /// <summary>
        /// False when the stack is empty; FirstSetting and ThirdSetting follow the same rule.
        /// </summary>
        public bool SecondSetting
        {
            get
            {
                return Copyright_LorriVik_g2376.Count > 0 && ((FileScope)Copyright_LorriVik_g2376.Peek()).SecondSetting;
            }
        }
        public bool FirstSetting
        {
            get
            {
                return Copyright_LorriVik_g2376.Count > 0 && ((FileScope)Copyright_LorriVik_g2376.Peek()).FirstSetting;
            }
        }
        public string CurrentName
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek())._g333;
                else
                    return "";
            }
        }
        public string CurrentKey
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek())._g335;
                else
                    return "";
            }
        }
        /// <summary>
        /// Returns the top frame's live list, not a copy. Null on an empty stack, so callers must
        /// check before use.
        /// </summary>
        public List<_g3748> CurrentScopeTypes
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek()).ScopeTypes;
                else
                    return null;
            }
        }
        public List<_g3784> CurrentScopeSymbols
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek()).ScopeSymbols;
                else
                    return null;
            }
        }
        public List<Copyright_LorriVik_g886> CurrentUsedImports
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek()).UsedImports;
                else
                    return null;
            }
        }
        public List<string> CurrentImportAliases
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek()).ImportAliases;
                else
                    return null;
            }
        }
        public HashSet<_g1862> CurrentAliasedNamespaces
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek()).AliasedNamespaces;
                else
                    return null;
            }
        }
        public Dictionary<_g1862, string> CurrentNamespaceAliases
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek()).NamespaceAliases;
                else
                    return null;
            }
        }
        public HashSet<_g1862> CurrentImportedNamespaces
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek()).ImportedNamespaces;
                else
                    return null;
            }
        }
        public bool ThirdSetting
        {
            get
            {
                return Copyright_LorriVik_g2376.Count > 0 && ((FileScope)Copyright_LorriVik_g2376.Peek()).ThirdSetting;
            }
        }
        /// <summary>
        /// The frame's own list, so entries added through it stay with that file's frame.
        /// </summary>
        public List<_g2144> CurrentEntries
        {
            get
            {
                if (Copyright_LorriVik_g2376.Count > 0)
                    return ((FileScope)Copyright_LorriVik_g2376.Peek()).Entries;
                else
                    return null;
            }
        }
        /// <summary>
        /// True only when more than one frame is on the stack and the top frame's SecondSetting is
        /// false. For example, two frames whose top has SecondSetting false give true; a single
        /// frame gives false.
        /// </summary>
        public bool IsNested
        {
            get
            {
                return !SecondSetting && Copyright_LorriVik_g2376.Count > 1;
            }
        }
    }
}
