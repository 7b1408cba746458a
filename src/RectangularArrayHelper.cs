/// <summary>
/// Collects one helper method per distinct element type, generic marker and rank during a
/// conversion, then emits a class or module that holds them. AddArrayMethod fills the static
/// methods dictionary, ClassCode renders it below Header, and each ArrayMethod builds one method
/// whose nested loops allocate every level of a jagged array from size parameters. The emitted
/// syntax depends on App._g13, _g32, _g14, _g15 and _g25, which are read when the code is
/// generated. Reset must be called between runs because the dictionary outlives any single
/// conversion.
/// </summary>
internal static class RectangularArrayHelper
{
	/// <summary>
	/// Without this clear, methods registered in an earlier run would be emitted again.
	/// </summary>
	public static void Reset()
	{
		methods.Clear();
	}

	public static void AddArrayMethod(string typeName, string genericParameter, System.Collections.Generic.List<string> dimensions)
	{
		_g3617._g3625(HelperClass.OtherHelper);
		// Example: type "int" with no generic parameter and two dimensions gives the key "int2". A
		// later request with the same type and rank is ignored, so the first request's generic
		// parameter is the one kept.
		string key = typeName + (genericParameter.Length > 0 ? "Generic" : "") + dimensions.Count.ToString();
		if (!methods.ContainsKey(key))
		{
			methods.Add(key, new ArrayMethod(typeName, genericParameter, dimensions.Count));
		}
	}

	public static string ClassName
	{
		get
		{
			return "RectangularArrays";
		}
	}

	public static string FileName
	{
		get
		{
			return "RectangularArrays" + App._g104;
		}
	}

	public static string GetMethodName(string typeName)
	{
		// A dotted name is split, and its trimmed parts are passed through _g2525._g2557 and
		// joined, so no dot reaches the method name.
		if (typeName.IndexOf('.') > -1)
		{
			string[] parts = _g2525._g2570(typeName, '.', false);
			typeName = "";
			for (var index = 0; index < parts.Length; index++)
			{
				typeName += _g2525._g2557(parts[index].Trim());
			}
		}
		else
		{
			typeName = _g2525._g2557(typeName);
		}
		return "Rectangular" + typeName + "Array";
	}

	private static string Header
	{
		get
		{
			return _g124._g127 + "----------------------------------------------------------------------------------------\r\n" + _g124._g127 + "\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Contoso Ltd.\r\n" + _g124._g127 + "\tThis " + (App._g25 ? "module" : "class") + " can be used by anyone provided that the copyright notice remains intact.\r\n" + _g124._g127 + "\r\n" + _g124._g127 + "\tThis " + (App._g25 ? "module" : "class") + " includes methods to convert Java rectangular arrays (jagged arrays\r\n" + _g124._g127 + "\twith inner arrays of the same length).\r\n" + _g124._g127 + "----------------------------------------------------------------------------------------";
		}
	}

	/// <summary>
	/// Returns an empty string when no method was registered. Otherwise the header and wrapper
	/// syntax follow the App flags.
	/// </summary>
	public static string ClassCode
	{
		get
		{
			if (methods.Count > 0)
			{
				string code = "";
				code += Header;
				if (App._g13 || App._g32)
				{
					code += "\r\ninternal static class " + ClassName + "\r\n{";
				}
				else if (App._g15)
				{
					code += "\r\nFriend Module " + ClassName;
				}
				else if (App._g14)
				{
					code += "\r\nclass ";
					code += ClassName + "\r\n{";
					code += "\r\npublic:";
				}
				// Despite its name, first becomes true after the first method, so the blank
				// separator line appears only between methods.
				bool first = false;
				foreach (var key in methods.Keys)
				{
					if (first)
					{
						code += "\r\n";
					}
					else
					{
						first = true;
					}
					code += "\r\n" + methods[key].GetCode();
				}
				if (App._g13 || App._g32)
				{
					code += "\r\n}";
				}
				else if (App._g15)
				{
					code += "\r\nEnd Module";
				}
				else if (App._g14)
				{
					code += "\r\n};";
				}
				return code;
			}
			return "";
		}
	}

	/// <summary>
	/// Static and shared by all callers. Keys follow the format built in AddArrayMethod.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, ArrayMethod> methods = new System.Collections.Generic.Dictionary<string, ArrayMethod>();

	private class ArrayMethod
	{
		private readonly string typeName;
		private readonly string genericParameter;
		private readonly int rank;
		private readonly bool elementIsPointer;

		public ArrayMethod(string typeName, string genericParameter, int rank)
		{
			this.typeName = typeName;
			this.genericParameter = genericParameter;
			this.rank = rank;
		}

		/// <summary>
		/// Builds the signature, then one allocation per level. Level 1 declares newArray sized by
		/// size1, and each deeper level allocates newArray, indexed by the enclosing loop
		/// variables, inside a loop over the previous size.
		/// </summary>
		public string GetCode()
		{
			string genericSuffix;
			if (App._g15)
			{
				genericSuffix = genericParameter.Length > 0 ? "(Of T)" : "";
			}
			else
			{
				genericSuffix = genericParameter.Length > 0 ? "<T>" : "";
			}
			string elementType = typeName + genericSuffix;
			int dimensions = rank;
			string code = "";
			string returnType = "";
			if (App._g13 || App._g32)
			{
				returnType = elementType + _g2525._g2595(dimensions, "[]");
				code = _g3210._g3219 + "public static " + returnType;
				code += " " + RectangularArrayHelper.GetMethodName(typeName) + genericSuffix + "(";
			}
			else if (App._g15)
			{
				returnType = elementType + _g2525._g2595(dimensions, "()");
				code = _g3210._g3219 + "Public Function";
				code += " " + RectangularArrayHelper.GetMethodName(typeName) + genericSuffix + "(";
			}
			else if (App._g14)
			{
				if (elementIsPointer)
				{
					returnType = elementType + _g2525._g2595(dimensions, "*");
				}
				else
				{
					returnType = elementType + _g2525._g2595(1 + dimensions, "*");
				}
				if (genericSuffix.Length > 0)
				{
					code = _g3210._g3219 + "template<typename T>\r\n";
				}
				code += _g3210._g3219 + "static " + returnType;
				code += " " + RectangularArrayHelper.GetMethodName(typeName) + "(";
			}
			// The parameters are size1 to sizeN, one per dimension, in the order the levels are
			// allocated.
			for (var param = 1; param <= dimensions; param++)
			{
				if (param > 1)
				{
					code += ", ";
				}
				if (App._g25)
				{
					code += "ByVal size" + param.ToString() + " As Integer";
				}
				else
				{
					code += "int size" + param.ToString();
				}
			}
			code += ")";
			if (App._g25)
			{
				code += " As " + returnType;
			}
			else
			{
				code += "\r\n" + _g3210._g3219 + "{";
			}
			string arrayName = "newArray";
			string indent = "";
			for (int level = 1; level <= dimensions; level++)
			{
				// Levels 1 and 2 add one indent unit and deeper levels add two, because from the
				// third level on each loop sits inside the extra size-test block.
				if (level == 1 || level == 2)
				{
					indent += _g3210._g3219;
				}
				else
				{
					indent += _g2525._g2595(2, _g3210._g3219);
				}
				string loopVariable = "array" + level.ToString();
				string sizeName = "size" + level.ToString();
				if (App._g15)
				{
					if (level == 1)
					{
						code += "\r\n" + _g3210._g3219 + _g3210._g3219 + "Dim " + arrayName + " As";
						code += " " + returnType;
					}
					else
					{
						string indexes = "";
						for (var index = 1; index < level; index++)
						{
							indexes += "(array" + index.ToString() + ")";
						}
						code += "\r\n" + indent + _g3210._g3219 + arrayName + indexes;
					}
					// Arrays in this syntax are declared by their upper bound, hence "size - 1".
					code += " = New " + elementType + "(" + sizeName + " - 1)" + _g2525._g2595(dimensions - level, "()") + " {}";
				}
				else if (App._g13 || App._g32)
				{
					if (level == 1)
					{
						code += "\r\n" + _g3210._g3219 + _g3210._g3219 + returnType + " " + arrayName;
					}
					else
					{
						string indexes = "";
						for (var index = 1; index < level; index++)
						{
							indexes += "[array" + index.ToString() + "]";
						}
						code += "\r\n" + indent + _g3210._g3219 + arrayName + indexes;
					}
					code += " = new " + elementType + "[" + sizeName + "]" + _g2525._g2595(dimensions - level, "[]") + ";";
				}
				else if (App._g14)
				{
					if (level == 1)
					{
						code += "\r\n" + _g3210._g3219 + _g3210._g3219 + returnType + " " + arrayName;
					}
					else
					{
						string indexes = "";
						for (var index = 1; index < level; index++)
						{
							indexes += "[array" + index.ToString() + "]";
						}
						code += "\r\n" + indent + _g3210._g3219 + arrayName + indexes;
					}
					if (elementIsPointer)
					{
						code += " = new " + elementType + _g2525._g2595(dimensions - level, "*") + "[" + sizeName + "]";
					}
					else
					{
						code += " = new " + elementType + _g2525._g2595(1 + dimensions - level, "*") + "[" + sizeName + "]";
					}
					if (level == dimensions)
					{
						// The innermost C++ allocation gets "{}" so that its elements are
						// value-initialized.
						code += " {}";
					}
					code += ";";
				}
				// Example for three dimensions: level 1 allocates newArray and loops array1 over
				// size1. Level 2 allocates newArray[array1], then wraps its loop over size2 in a
				// test that size3 > -1. Level 3 allocates newArray[array1][array2]. Passing -1 for
				// size3 therefore skips allocating the innermost arrays.
				if (level < dimensions)
				{
					string loopIndent;
					if (level + 1 > 2)
					{
						loopIndent = indent + _g3210._g3219 + _g3210._g3219;
					}
					else
					{
						loopIndent = indent + _g3210._g3219;
					}
					string nextSize = "size" + (level + 1).ToString();
					if (App._g25)
					{
						if (level + 1 > 2)
						{
							code += "\r\n" + indent + _g3210._g3219 + "If " + nextSize + " > -1 Then";
						}
						code += "\r\n" + loopIndent + "For " + loopVariable + " As Integer = 0 To " + sizeName + " - 1";
					}
					else
					{
						if (level + 1 > 2)
						{
							code += "\r\n" + indent + _g3210._g3219 + "if (" + nextSize + " > -1)";
							code += "\r\n" + indent + _g3210._g3219 + "{";
						}
						code += "\r\n" + loopIndent + "for (int " + loopVariable + " = 0; " + loopVariable + " < " + sizeName + "; " + loopVariable + "++)";
						code += "\r\n" + loopIndent + "{";
					}
				}
			}
			// Closes loops from the innermost outward, stripping the indent in the same one-unit
			// and two-unit steps used when opening. For levels above two it also closes the extra
			// size-test block.
			for (int level = dimensions; level > 1; level--)
			{
				if (level == 2)
				{
					if (indent.Length >= _g3210._g3219.Length)
					{
						indent = indent.Substring(_g3210._g3219.Length);
					}
				}
				else if (indent.Length >= _g3210._g3219.Length * 2)
				{
					indent = indent.Substring(_g3210._g3219.Length * 2);
				}
				string closeIndent;
				if (level > 2)
				{
					closeIndent = indent + _g3210._g3219 + _g3210._g3219;
				}
				else
				{
					closeIndent = indent + _g3210._g3219;
				}
				if (App._g25)
				{
					string loopVariable = "array" + (level - 1).ToString();
					code += "\r\n" + closeIndent + "Next " + loopVariable;
					if (level > 2)
					{
						code += "\r\n" + indent + _g3210._g3219 + "End If";
					}
				}
				else
				{
					code += "\r\n" + closeIndent + "}";
					if (level > 2)
					{
						code += "\r\n" + indent + _g3210._g3219 + "}";
					}
				}
			}
			code += "\r\n";
			if (App._g25)
			{
				code += "\r\n" + _g3210._g3219 + _g3210._g3219 + "Return " + arrayName;
				code += "\r\n" + _g3210._g3219 + "End Function";
			}
			else
			{
				code += "\r\n" + _g3210._g3219 + _g3210._g3219 + "return " + arrayName + ";";
				code += "\r\n" + _g3210._g3219 + "}";
			}
			return code;
		}
	}
}
