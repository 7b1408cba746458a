
// The Java static imports of a file that the library conversions must know about
// (their members are then used without the class name).
internal class MathSymbols
{
	public bool _g893;  // java.lang.System.*
	public bool _g894;  // System.in
	public bool _g895;  // System.out
	public bool Copyright_LorriVik_g896;  // System.err
	public bool _g897;  // java.lang.Math.*
	public bool _g898;  // Math.random
	public bool _g899;  // java.lang.Character.*
	public bool _g900;  // java.lang.Thread.*
	// the members of java.lang.Math imported one by one ("import static java.lang.Math.max;")
	private readonly System.Collections.Generic.List<string> mathMembers = new System.Collections.Generic.List<string>();

	public bool SymbolsConvertedExplicitly => _g897;
	public bool RandomConvertedExplicitly => _g898;

	// Records a static import, given as written after "import static" without the ';'.
	public void Add(string import)
	{
		string name = import.Trim();
		if (name.StartsWith("java.lang."))
			name = name.Substring("java.lang.".Length);
		switch (name)
		{
			case "System.*": _g893 = true; break;
			case "System.in": _g894 = true; break;
			case "System.out": _g895 = true; break;
			case "System.err": Copyright_LorriVik_g896 = true; break;
			case "Math.*": _g897 = _g898 = true; break;
			case "Math.random": _g898 = true; break;
			case "Character.*": _g899 = true; break;
			case "Thread.*": _g900 = true; break;
			default:
				if (name.StartsWith("Math.") && name.IndexOf('.', "Math.".Length) == -1)
					mathMembers.Add(name.Substring("Math.".Length));
				break;
		}
	}

	// A Math member imported by itself is written "Math.member" (then converted as the qualified call is).
	public void QualifyMathMembers(ref string code)
	{
		foreach (string member in mathMembers)
		{
			int position = -1;
			while ((position = LineText.IndexOfWord(code, member, position + 1, true)) > -1)
			{
				if (position == 0 || code[position - 1] != '.')
					code = code.Insert(position, "Math.");
			}
		}
	}
}
