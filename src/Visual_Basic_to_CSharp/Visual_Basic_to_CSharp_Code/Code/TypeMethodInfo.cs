/*
 * Holds a type's qualifier, names and position, plus a set of method keys. AddMethod joins name,
 * arity, signature and suffix into one key, so a repeated method is stored once.
 */
using System.Collections.Generic;

namespace CSharp
{
    class TypeMethodInfo
    {
        public HashSet<string> MethodKeys { get; private set; } = new HashSet<string>();
        private readonly string name;
        public readonly string Qualifier;
        public readonly int Position;
        public readonly List<string> Names;

        public TypeMethodInfo(string name, string qualifier, List<string> names, int position)
        {
            this.name = name;
            Qualifier = qualifier;
            Names = names;
            Position = position;
        }
        public void AddMethod(string methodName, int arity, string signature, string suffix)
        {
            // There is no separator, so ("F", 12, "", "") and ("F1", 2, "", "") both produce the
            // key "F12".
            var key = methodName + arity.ToString() + signature + suffix;

            if (!MethodKeys.Contains(key))
                MethodKeys.Add(key);
        }
    }
}
