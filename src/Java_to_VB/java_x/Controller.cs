using System;
using System.Collections.Generic;
using System.Text;

internal static partial class _g1854
{
    public static void ConvertStreams(ref string line)
    {
        foreach (string item in Copyright_LorriVik_g2011)
        {
            int start = -1;

            while ((start = _g2525.Copyright_LorriVik_g2571(line, item, start + 1, false, true)) > -1)
            {
                if (App._g69)
                    return;
                int streamStart;
                string streamExpression;
                int closingParen;
                if (_g2493._g2499(item, "java.util.Arrays.stream(") || _g2493._g2499(item, "Arrays.stream("))
                {
                    int openingParen = line.IndexOf('(', start);
                    closingParen = _g153.Copyright_LorriVik_g161(line, openingParen);
                    if (closingParen == -1)
                        return;
                    string arguments = _g153._g159(line, openingParen, closingParen);
                    if (arguments.Length == 0 || _g2525._g2570(arguments, ',', false).Length != 1)
                        continue;
                    streamExpression = arguments;
                    streamStart = start;
                }
                else if (_g2493._g2499(item, ".range("))
                {
                    int openingParen = line.IndexOf('(', start);
                    closingParen = _g153.Copyright_LorriVik_g161(line, openingParen);
                    if (closingParen == -1)
                        return;
                    string arguments = _g153._g159(line, openingParen, closingParen);
                    if (arguments.Length == 0)
                        continue;
                    string[] args = _g2525._g2570(arguments, ',', false);
                    if (args.Length != 2)
                        continue;
                    string from = args[0].Trim();
                    string to = args[1].Trim();
                    string toMinusFrom = _g1720._g1728(from, to, out bool fromAndToNumeric);
                    streamExpression = "System.Linq.Enumerable.Range(" + args[0].Trim() + ", " + toMinusFrom + ")";
                    streamStart = start;
                }
                else
                {
                    closingParen = line.IndexOf(')', start);
                    string objectVariableName = _g2695._g2785(line, start + 1);
                    if (objectVariableName.Length == 0)
                        continue;
                    streamExpression = objectVariableName;
                    streamStart = _g2493._g2504(line, streamExpression, start);
                }

                if (closingParen + 1 < line.Length && _g2525._g2587(line, closingParen + 1) == '.')  // to handle something like: System.out.println(Arrays.stream(arr).reduce(Integer::sum).getAsInt());
                {
                    string method = Copyright_LorriVik_g1656.Copyright_LorriVik_g1666(line, closingParen + 2);
                    if (method.Length > 0 && _g2012.Contains(method))
                    {
                        int methodNameEnd = _g2493._g2502(line, method, closingParen + 2) + method.Length;
                        if (_g2525._g2587(line, methodNameEnd) == '(') // it's a method
                        {
                            line = _g2525.Copyright_LorriVik_g2566(line, streamStart, 1 + closingParen - streamStart, streamExpression);
                            int methodIndex = _g2493._g2502(line, method, streamStart + streamExpression.Length);
                            string m = method;

                            // this do while loop will convert a chain of Java stream method calls to C#/VB

                            bool doWhile = true;
                            do
                            {

                                switch (m)
                                {
                                    case "allMatch":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "All");
                                        break;
                                    case "anyMatch":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Any");
                                        break;
                                    case "average":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Average");
                                        break;
                                    case "collect":
                                        int opening = line.IndexOf('(', methodIndex);
                                        int closing = _g153.Copyright_LorriVik_g161(line, opening);
                                        if (closing == -1)
                                            return;
                                        string parameters = _g153._g159(line, opening, closing);
                                        if (parameters.Length > 0 && _g2525._g2570(parameters, ',', false).Length == 1)
                                        {
                                            if (_g2493._g2499(parameters, "toList()"))
                                            {
                                                line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, 1 + closing - methodIndex, "ToList()");
                                                break;
                                            }
                                            else if (_g2493.Copyright_LorriVik_g2496(parameters, ')'))
                                            {
                                                int openingIndex = _g153.Copyright_LorriVik_g166(parameters, parameters.Length - 1);
                                                if (openingIndex > -1 && _g2493._g2499(parameters.Substring(0, openingIndex).TrimEnd(), "toMap"))
                                                {
                                                    string arguments = _g153._g159(parameters, openingIndex, parameters.Length - 1);
                                                    line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, 1 + closing - methodIndex, "ToDictionary(" + arguments + ")");
                                                    break;
                                                }
                                            }
                                        }
                                        _g2190._g2213(Copyright_LorriVik_g346.JavaStreamCollectors);
                                        break;
                                    case "concat":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Concat");
                                        break;
                                    case "count":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Count");
                                        break;
                                    case "distinct":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Distinct");
                                        break;
                                    case "filter":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Where");
                                        break;
                                    case "findAny":
                                    case "findFirst":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "First");
                                        break;
                                    case "forEach":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "ForEach");
                                        break;
                                    case "limit":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Take");
                                        break;
                                    case "map":
                                    case "mapToInt":
                                    case "mapToDouble":
                                    case "mapToLong":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Select");
                                        break;
                                    case "max":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Max");
                                        break;
                                    case "min":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Min");
                                        break;
                                    case "parallel":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "AsParallel");
                                        break;
                                    case "reduce":
                                        int opening2 = line.IndexOf('(', methodIndex);
                                        int closing2 = _g153.Copyright_LorriVik_g161(line, opening2);
                                        if (closing2 == -1)
                                            return;
                                        string[] args = _g2525._g2570(_g153._g159(line, opening2, closing2), ',', false);
                                        if(args.Length == 2)
                                        {
                                            string initialValueParameter = args[0].Trim();
                                            if(initialValueParameter == "0" || initialValueParameter == "0.0")
                                            {
                                                if(_g2493._g2499(args[1].Trim(), ".sum"))
                                                {
                                                    line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, 1 + closing2 - methodIndex, "Sum()");
                                                    break;
                                                }
                                            }
                                        }
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Aggregate");
                                        break;
                                    case "skip":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Skip");
                                        break;
                                    case "sorted":
                                        int opening3 = line.IndexOf('(', methodIndex);
                                        int closing3 = _g153.Copyright_LorriVik_g161(line, opening3);
                                        if (closing3 == -1)
                                            return;
                                        if (_g153._g159(line, opening3, closing3).Length == 0)
                                        {
                                            line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, 1 + closing3 - methodIndex, "OrderBy(c -> c)");
                                            break;
                                        }
                                        else
                                        {
                                            line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "OrderBy");
                                            break;
                                        }
                                    case "sum":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "Sum");
                                        break;
                                    case "toArray":
                                        line = _g2525.Copyright_LorriVik_g2566(line, methodIndex, m.Length, "ToArray");
                                        break;
                                }

                                int nextOpeningParen = line.IndexOf('(', methodIndex);
                                int nextClosingParen = _g153.Copyright_LorriVik_g161(line, nextOpeningParen);
                                if (nextClosingParen == -1)
                                    return;
                                if (nextClosingParen + 1 < line.Length && _g2525._g2587(line, nextClosingParen + 1) == '.')
                                {
                                    m = Copyright_LorriVik_g1656.Copyright_LorriVik_g1666(line, nextClosingParen + 2);
                                    if (m.Length == 0)
                                        doWhile = false;
                                    methodIndex = _g2493._g2502(line, m, nextClosingParen + 2);
                                    int methodEnd = methodIndex + m.Length;
                                    if (methodEnd == line.Length || _g2525._g2587(line, methodEnd) != '(')
                                        doWhile = false;
                                }
                                else
                                {
                                    doWhile = false;
                                }

                                if (App._g69)
                                    return;

                            } while (doWhile);

                        }
                    }
                }

            }
        }
    }

    public static void InsertAfterAccessModifier(ref string line, string size)
    {
        if (App._g13)
        {
            if (_g2525._g2572(line, _g415._g453, 0, true) > -1)
                line = _g2525._g2568(line, _g415._g453, _g415._g453 + " " + size, false, true);
            else if (_g2525._g2572(line, _g415.Copyright_LorriVik_g451, 0, true) > -1)
                line = _g2525._g2568(line, _g415.Copyright_LorriVik_g451, _g415.Copyright_LorriVik_g451 + " " + size, false, true);
            else if (_g2525._g2572(line, _g415._g452 + " " + _g415._g442, 0, true) > -1)
                line = _g2525._g2568(line, _g415._g452 + " " + _g415._g442, _g415._g452 + " " + _g415._g442 + " " + size, false, true);
            else if (_g2525._g2572(line, _g415._g452, 0, true) > -1)
                line = _g2525._g2568(line, _g415._g452, _g415._g452 + " " + size, false, true);
            else if (_g2525._g2572(line, _g415._g442, 0, true) > -1)
                line = _g2525._g2568(line, _g415._g442, _g415._g442 + " " + size, false, true);
        }
        else if (App._g15)
        {
            if (_g2525._g2572(line, "Public", 0, true) > -1)
                line = _g2525._g2568(line, "Public", "Public " + size, false, true);
            else if (_g2525._g2572(line, "Private", 0, true) > -1)
                line = _g2525._g2568(line, "Private", "Private " + size, false, true);
            else if (_g2525._g2572(line, "Protected Friend", 0, true) > -1)
                line = _g2525._g2568(line, "Protected Friend", "Protected Friend " + size, false, true);
            else if (_g2525._g2572(line, "Protected", 0, true) > -1)
                line = _g2525._g2568(line, "Protected", "Protected " + size, false, true);
            else if (_g2525._g2572(line, "Friend", 0, true) > -1)
                line = _g2525._g2568(line, "Friend", "Friend " + size, false, true);
        }
    }

    public static void ConvertNullableTypeArguments(ref string line)
    {
        foreach (var variableInfo in _g3827._g3689.Copyright_LorriVik_g1831)
        {
            if (_g2493._g2502(line, variableInfo.Copyright_LorriVik_g836) > -1)
            {
                string openingAngleBracket, closingAngleBracket;
                if (App._g13)
                {
                    openingAngleBracket = "System.Nullable<";
                    closingAngleBracket = ">";
                }
                else
                {
                    openingAngleBracket = "System.Nullable(Of ";
                    closingAngleBracket = ")";
                }

                if (Copyright_LorriVik_g2951._g3052(variableInfo.Copyright_LorriVik_g836, variableInfo._g2454))
                {
                    if (App._g13)
                    {
                        int index = -1;
                        while ((index = _g2525.Copyright_LorriVik_g2571(line, "(" + variableInfo.Copyright_LorriVik_g836, index + 1, false, true)) > -1)
                        {
                            if (!_g2525._g2550(line, index - 1, "typeof", true, false, true))
                            {
                                int closingParen = _g153.Copyright_LorriVik_g161(line, index);
                                if (closingParen > -1)
                                {
                                    int argsStart = index + ("(" + variableInfo.Copyright_LorriVik_g836).Length;
                                    if(closingParen > argsStart)
                                    {
                                        string s = line.Substring(argsStart, closingParen - argsStart).Trim();
                                        if (s.Length > 0 && _g2525._g2559(s, "[], "))
                                            continue;
                                    }
                                    line = _g2525.Copyright_LorriVik_g2566(line, index + 1, variableInfo.Copyright_LorriVik_g836.Length, openingAngleBracket + variableInfo.Copyright_LorriVik_g836 + closingAngleBracket);
                                }
                            }
                        }
                    }
                    else if (App._g15)
                    {
                        int index = -1;
                        while ((index = _g2525._g2572(line, variableInfo.Copyright_LorriVik_g836, index + 1, true)) > -1)
                        {
                            int closingParen = line.IndexOf(')', index);
                            if (closingParen > -1)
                            {
                                int argsStart = index + variableInfo.Copyright_LorriVik_g836.Length;
                                string methodArguments = line.Substring(argsStart, closingParen - argsStart);
                                if(methodArguments.Length <= 0 || !_g2525._g2559(methodArguments, "[], "))
                                {
                                    int openingParen = _g153.Copyright_LorriVik_g166(line, closingParen);
                                    if (openingParen > -1 && _g2525._g2550(line, openingParen - 1, "CType", true, false, true))
                                        line = _g2525.Copyright_LorriVik_g2566(line, index, variableInfo.Copyright_LorriVik_g836.Length, openingAngleBracket + variableInfo.Copyright_LorriVik_g836 + closingAngleBracket);
                                }
                            }
                        }
                    }
                    line = _g2525._g2568(line, _g2082._g2119 + " " + variableInfo.Copyright_LorriVik_g836 + "(", _g2082._g2119 + " " + openingAngleBracket + variableInfo.Copyright_LorriVik_g836 + closingAngleBracket + "(", true, true);
                }
                if (App._g13)
                {
                    int index = -1;
                    while ((index = _g2525.Copyright_LorriVik_g2571(line, "(" + variableInfo._g2454, index + 1, false, true)) > -1)
                    {
                        if (!_g2525._g2550(line, index - 1, "typeof", true, false, true))
                        {
                            int closingParen = _g153.Copyright_LorriVik_g161(line, index);
                            if (closingParen > -1)
                            {
                                int argsStart = index + ("(" + variableInfo._g2454).Length;
                                if (closingParen > argsStart)
                                {
                                    string s = line.Substring(argsStart, closingParen - argsStart).Trim();
                                    if (s.Length > 0 && _g2525._g2559(s, "[], "))
                                        continue;
                                }
                                line = _g2525.Copyright_LorriVik_g2566(line, index + 1, variableInfo._g2454.Length, openingAngleBracket + variableInfo._g2454 + closingAngleBracket);
                            }
                        }
                    }
                }
                else if (App._g15)
                {
                    int index = -1;
                    while ((index = _g2525._g2572(line, variableInfo._g2454, index + 1, true)) > -1)
                    {
                        int closingParen = line.IndexOf(')', index);
                        if (closingParen > -1)
                        {
                            int argsStart = index + variableInfo._g2454.Length;
                            string argsString = line.Substring(argsStart, closingParen - argsStart);
                            if (argsString.Length <= 0 || !_g2525._g2559(argsString, "[], "))
                            {
                                int openingParen = _g153.Copyright_LorriVik_g166(line, closingParen);
                                if (openingParen > -1 && _g2525._g2550(line, openingParen - 1, "CType", true, false, true))
                                    line = _g2525.Copyright_LorriVik_g2566(line, index, variableInfo._g2454.Length, openingAngleBracket + variableInfo._g2454 + closingAngleBracket);
                            }
                        }
                    }
                }
                line = _g2525._g2568(line, _g2082._g2119 + " " + variableInfo._g2454 + "(", _g2082._g2119 + " " + openingAngleBracket + variableInfo._g2454 + closingAngleBracket + "(", true, true);
            }
        }
    }

    public static void AddLongestFirst(string item)
    {
        if (!_g1873.Contains(item))
        {
            if (_g1873.Count == 0)
            {
                _g1873.Add(item);
            }
            else
            {
                for (int i = 0; i < _g1873.Count; i++)
                {
                    if (item.Length > _g1873[i].Length)
                    {
                        _g1873.Insert(i, item);
                        break;
                    }
                    else if (i == _g1873.Count - 1)
                    {
                        _g1873.Add(item);
                        break;
                    }
                }
            }
        }
    }

    public static void ConvertTryWithResources(ref string line, List<string> lines, int lineIndex, StringBuilder commentBuilder, out bool replaced)
    {
        replaced = false;

        if (_g2493._g2497(_g2493._g2494(line), _g415._g467 + "("))
        {
            int openingParen = line.IndexOf('(');
            int closingParen = _g153.Copyright_LorriVik_g161(line, openingParen);
            if (closingParen == -1)
                return;
            string exceptions = _g153._g159(line, openingParen, closingParen);
            string[] exceptionArray = _g2525._g2570(exceptions, ';', false);
            string strExceptions = _g415._g468 + " (";
            if (exceptionArray.Length > 1)
            {
                for (int i = 0; i < exceptionArray.Length; i++)
                {
                    if (i > 0)
                        strExceptions += ", ";
                    string asStatement = exceptionArray[i].Trim();
                    strExceptions += asStatement;
                }
            }
            else
            {
                strExceptions += exceptions;
            }
            strExceptions += ')';
            string leadingSpaces = _g2525._g2543(line);
            _g3402._g3454(ref strExceptions, out string comments);
            if (comments.Length > 0)
                commentBuilder.Append("\r\n" + leadingSpaces + comments);
            _g1720._g1764(lines, lineIndex, out int functionStatementIndex, out int endFunctionStatementIndex, out int nadaStatementIndex, out bool blockFound, out bool nadaStatementFound);
            if (blockFound || nadaStatementFound)
            {
                // Temporarily surround the code in a try block

                replaced = false;
                if (App._g15)
                    line = leadingSpaces + "Try";
                else if (App._g13)
                    line = leadingSpaces + "try";
                lines.Insert(endFunctionStatementIndex, leadingSpaces + _g3210._g3219 + "}");
                lines.Insert(functionStatementIndex + 1, leadingSpaces + _g3210._g3219 + "{");
                lines.Insert(functionStatementIndex + 1, leadingSpaces + _g3210._g3219 + strExceptions);
                endFunctionStatementIndex += 3;
                for (int i = functionStatementIndex + 3; i <= endFunctionStatementIndex; i++)
                    if (lines[i].Length > 0)  // don't want to add spaces to blank lines
                        lines[i] = _g3210._g3219 + lines[i];
            }
            else
            {
                replaced = true;
                line = leadingSpaces + strExceptions;
            }
        }
    }

    public static void ConvertInterfaceDeclaration(ref string line, out string implementedInterfaces)
    {
        implementedInterfaces = "";

        line = _g2525._g2568(line, _g415._g433 + " ", "", false, true);
        line = _g2525._g2568(line, _g415._g459 + " ", "", false, true);
        int interfacesIndex = _g2525._g2572(line, _g415._g430, 0, true);
        if (interfacesIndex > -1)
        {
            if (!_g153._g172(line, interfacesIndex, Copyright_LorriVik_g151.Angle))
            {
                implementedInterfaces = line.Substring(interfacesIndex + _g415._g430.Length).Trim();
                line = line.Substring(0, interfacesIndex).TrimEnd();
                if (_g2493._g2502(implementedInterfaces, "Serializable") > -1)
                {
                    string[] interfaceArray = _g2525._g2570(implementedInterfaces, ',', false);
                    string strInterfaces = "";
                    for (int i = 0; i < interfaceArray.Length; i++)
                    {
                        string interfaceStatement = interfaceArray[i].Trim();
                        if (interfaceStatement != "Serializable" && interfaceStatement != "java.io.Serializable")
                        {
                            if (strInterfaces.Length > 0)
                                strInterfaces += ", ";
                            strInterfaces += interfaceStatement;
                        }
                    }
                    implementedInterfaces = strInterfaces;
                }
            }
        }

        _g3587._g3597(ref line, true);
        if (App._g15)
            line = _g2525._g2568(line, "interface", "Interface", false, true);
    }

    public static void ConvertClassDeclaration(ref string line, string name, List<string> extendedInterfaces, out string extendedClass, out bool hasSerializableInterface, out bool isFinal, out bool isStatic)
    {
        extendedClass = "";
        hasSerializableInterface = false;

        isStatic = _g2525._g2572(line, _g415._g459, 0, true) > -1;

        line = _g2525._g2568(line, "strictfp ", "", false, true);
        if (isStatic && _g2525._g2572(line, "static partial ", 0, true) == -1)
            line = _g2525._g2568(line, _g415._g459 + " ", "", false, true);

        int extendsIndex = _g2525._g2572(line, _g415._g440, 0, true);
        if (extendsIndex > -1)
        {
            if (!_g153._g172(line, extendsIndex, Copyright_LorriVik_g151.Angle))
            {
                string[] interfaceArray = _g2525._g2570(line.Substring(extendsIndex + _g415._g440.Length).Trim(), ',', false);
                for (int i = 0; i < interfaceArray.Length; i++)
                {
                    if (interfaceArray[i].Trim() == "Serializable" || interfaceArray[i].Trim() == "java.io.Serializable")
                    {
                        hasSerializableInterface = true;
                    }
                    else
                    {
                        extendedInterfaces.Add(interfaceArray[i].Trim());
                    }
                }
                line = line.Substring(0, extendsIndex).TrimEnd();
            }
        }

        int extendsClassIndex = _g2525._g2572(line, _g415._g430, 0, true);
        if (extendsClassIndex > -1)
        {
            if (!_g153._g172(line, extendsClassIndex, Copyright_LorriVik_g151.Angle))
            {
                string extendsStatement = line.Substring(extendsClassIndex + _g415._g430.Length).Trim();
                extendedClass = _g2695.Copyright_LorriVik_g2761(extendsStatement, -1, _g2693.None);
                line = line.Substring(0, extendsClassIndex).TrimEnd();
            }
        }

        isFinal = _g2525._g2572(line, _g415._g433, 0, true) > -1;
        _g3587._g3597(ref line, true);

        line = _g2525._g2568(line, _g415._g422, _g3242._g422, false, true);
        line = _g2525._g2568(line, _g415.Copyright_LorriVik_g416, _g3242._g3307, false, true);
        line = _g2525._g2568(line, _g415._g433, _g3242._g3314, false, true);
    }

    public static void ConvertEnumNameCalls(ref string line)
    {
        int index = -1;
        while ((index = _g2525.Copyright_LorriVik_g2571(line, ".name()", index + 1, false, true)) > -1)
        {
            if (App._g69)
                return;
            if (_g1720.Copyright_LorriVik_g1731(Copyright_LorriVik_g1656._g1663(line, index - 1)))
                line = _g2525.Copyright_LorriVik_g2566(line, index, ".name".Length, ".ToString");
        }
    }

    public static void ConvertJaggedArrayCreation(ref string line)
    {
        int index = -1;
        while ((index = _g2525._g2572(line, _g2082._g2119 + " ", index + 1, true)) > -1)
        {
            if (App._g69)
                return;
            int startOfClassName = index + _g2082._g2119.Length + 1;
            string temp = line.Substring(startOfClassName);
            string normalListClassNameFollowingNew = Copyright_LorriVik_g1656.Copyright_LorriVik_g1666(temp, 0);
            _g2525._g2589(line, index - 1);
            int closingArrayCurlyBrace = -1;
            if (App._g13)
            {
                if (_g2493._g2497(_g2493._g2494(temp), normalListClassNameFollowingNew + "<"))
                {
                    int openingBracket = temp.IndexOf('<');
                    int closingBracket = _g153._g183(temp, openingBracket);
                    if (closingBracket > -1)
                        closingArrayCurlyBrace = closingBracket + 1;
                    else
                        closingArrayCurlyBrace = normalListClassNameFollowingNew.Length;
                }
                else
                {
                    closingArrayCurlyBrace = normalListClassNameFollowingNew.Length;
                }
            }
            else if (App._g15)
            {
                if (_g2493._g2497(_g2493._g2494(temp), normalListClassNameFollowingNew + "(Of"))
                {
                    int openingBracket = _g2493._g2502(temp, "(Of ");
                    int closingBracket = _g153.Copyright_LorriVik_g161(temp, openingBracket);
                    if (closingBracket > -1)
                        closingArrayCurlyBrace = closingBracket + 1;
                    else
                        closingArrayCurlyBrace = normalListClassNameFollowingNew.Length;
                }
                else
                {
                    closingArrayCurlyBrace = normalListClassNameFollowingNew.Length;
                }
            }
            if (_g2525._g2549(temp, closingArrayCurlyBrace, '[', true) || _g2525._g2549(temp, closingArrayCurlyBrace, " [", true, true, true))
            {
                int includeCurlyBracesBeforeBrackets = line.IndexOf('[', index);
                int closingArrayBracket = _g153.Copyright_LorriVik_g181(line, includeCurlyBracesBeforeBrackets);
                string curlyBraceBrackets = line.Substring(includeCurlyBracesBeforeBrackets, 1 + closingArrayBracket - includeCurlyBracesBeforeBrackets);
                if (curlyBraceBrackets.Contains("][") && _g153.Copyright_LorriVik_g166(line, closingArrayBracket) > -1)
                {
                    string arrayValue = _g153._g159(line, includeCurlyBracesBeforeBrackets);
                    if(arrayValue == "0")
                    {
                        string curlyBracesAfterIndex = curlyBraceBrackets.Replace("[0]", "[]");
                        curlyBracesAfterIndex = _g2525._g2567(curlyBracesAfterIndex, "[]", "[0]", false, false, true);
                        line = _g2525.Copyright_LorriVik_g2566(line, includeCurlyBracesBeforeBrackets, 1 + closingArrayBracket - includeCurlyBracesBeforeBrackets, curlyBracesAfterIndex);
                    }
                    else
                    {
                        int secondSetOfBracketsIndex = _g2493._g2502(curlyBraceBrackets, "][") + 1;
                        if (_g153._g159(curlyBraceBrackets, secondSetOfBracketsIndex).Length > 0) // there is a dimension value between the second set of brackets
                        {
                            string type = line.Substring(startOfClassName, includeCurlyBracesBeforeBrackets - startOfClassName).Trim();
                            string generics;
                            string genericListType = "";
                            string genericType = "";
                            if (App._g15)
                            {
                                int openingBracket = _g2493._g2502(type, "(Of ");
                                if (openingBracket > -1)
                                {
                                    int closingBracket = _g153.Copyright_LorriVik_g161(type, openingBracket);
                                    if (closingBracket > -1)
                                    {
                                        genericType = type.Substring(openingBracket, 1 + closingBracket - openingBracket);
                                        generics = type.Substring(0, openingBracket).TrimEnd();
                                    }
                                    else
                                    {
                                        generics = type;
                                    }
                                }
                                else
                                {
                                    generics = type;
                                }
                                genericListType = _g3857._g3863(generics);
                            }
                            else
                            {
                                int openingBracket = type.IndexOf('<');
                                if (openingBracket > -1)
                                {
                                    int closingBracket = _g153._g183(type, openingBracket);
                                    if (closingBracket > -1)
                                    {
                                        genericType = type.Substring(openingBracket, 1 + closingBracket - openingBracket);
                                        generics = type.Substring(0, openingBracket).TrimEnd();
                                    }
                                    else
                                    {
                                        generics = type;
                                    }
                                }
                                else
                                {
                                    generics = type;
                                }
                                genericListType = _g3857._g3863(generics);
                            }
                            string varTypeStatement = genericListType + genericType;
                            List<string> arrayValues = _g354._g358(curlyBraceBrackets);
                            if (arrayValues.Count == 2 && _g2270._g2274(arrayValues[0]) && _g2270._g2297(arrayValues[0]) <= 3)
                            {
                                string sbWordArray;
                                if (App._g13)
                                {
                                    sbWordArray = "{ ";
                                    for (int count = _g2270._g2297(arrayValues[0]), n = 1; n <= count; n++)
                                    {
                                        if (n > 1)
                                            sbWordArray += ", ";
                                        sbWordArray += _g2082._g2119 + " " + varTypeStatement + "[" + arrayValues[1] + "]";
                                    }
                                    sbWordArray += " }";
                                }
                                else
                                {
                                    sbWordArray = "{ ";
                                    for (int count = _g2270._g2297(arrayValues[0]), n = 1; n <= count; n++)
                                    {
                                        if (n > 1)
                                            sbWordArray += ", ";
                                        sbWordArray += _g2082._g2119 + " " + varTypeStatement + "[" + arrayValues[1] + "]{}";
                                    }
                                    sbWordArray += " }";
                                }
                                line = _g2525.Copyright_LorriVik_g2566(line, index, 1 + closingArrayBracket - index, sbWordArray);
                            }
                            else
                            {
                                string multiDimensionArray = _g1812._g1819 + "." + _g1812.Copyright_LorriVik_g1821(genericListType) + genericType + "(";
                                for (int i = 1; i <= arrayValues.Count; i++)
                                {
                                    if (i > 1)
                                        multiDimensionArray += ", ";
                                    multiDimensionArray += arrayValues[i - 1];
                                }
                                multiDimensionArray += ')';
                                line = _g2525.Copyright_LorriVik_g2566(line, index, 1 + closingArrayBracket - index, multiDimensionArray);
                                _g1812._g1818(genericListType, genericType, arrayValues);
                                _g2190._g2213(Copyright_LorriVik_g346.RectangularArrayInitialization);
                            }
                        }
                    }
                }
            }
        }
    }

    public static void ConvertLambdaDeclaration(ref string line, List<string> lines, int startLineIndex, int lineIndex, out bool converted)
    {
        converted = false;

        if (_g2493.Copyright_LorriVik_g2496(line, ')') && _g1687._g1705(lines, startLineIndex, lineIndex, out string lambdaParams))
        {
            line = line.Substring(0, line.Length - 1);
            line = line + "(" + lambdaParams + ") ->";

            int nextLineIndex = _g2695._g2748(lines, lineIndex + 1);

            if (nextLineIndex > -1 && _g2525._g2549(lines[nextLineIndex], 0, ')', true))
            {
                lines[lineIndex] = lines[lineIndex].TrimEnd() + ')'; // move the ')'
                lines[lineIndex] += lines[nextLineIndex].Trim();
                lines[nextLineIndex] = "ignore";
            }
            else if (nextLineIndex > -1 && _g2525._g2549(lines[nextLineIndex], 0, '.', true) && _g2525._g2549(line, 0, _g2082._g2119 + " ", true, true, true))
            {
                lines[lineIndex] = lines[lineIndex].TrimEnd() + ')' + lines[nextLineIndex].Trim(); // move the ')' and the next line onto the first line
                lines[nextLineIndex] = "ignore"; // the next line is now part of the first line
            }
            else
            {
                lines[lineIndex] = lines[lineIndex].TrimEnd().TrimEnd(';') + ");";
            }
            converted = true;
        }
    }
}
