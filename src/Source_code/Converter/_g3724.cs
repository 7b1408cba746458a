/*
 * Holds a class's name, base class name, item list and position, plus a set of method signature
 * keys that AddMethod adds to without repeats.
 */
using System.Collections.Generic;
class _g3724
{
    readonly string className;
    public readonly string _g1910;
    public readonly int _g343;
    public readonly List<string> _g2467;
    public HashSet<string> _g2470
        {
            get;
            private set
            ;
        } = new HashSet<string>()
    ;
    public _g3724(string name, string baseClassName, List<string> items, int position)
    {
        className = name;
        _g1910 = baseClassName;
        _g2467 = items;
        _g343 = position;
    }
    public void AddMethod(string methodName, int parameterCount, string parameterTypes, string returnType)
    {
        // The four parts are joined with no separator, so Run with 2 parameters, types "int,int"
        // and return "void" gives "Run2int,intvoid".
        string key = methodName + parameterCount + parameterTypes + returnType;
        if (!_g2470.Contains(key))
        {
            _g2470.Add(key);
        }
    }
}
