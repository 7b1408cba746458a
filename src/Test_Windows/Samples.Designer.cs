public static class Samples
{
    public static string DisplayedName(Sample sample)
    {
        switch (sample)
        {
            case Sample.AnonymousInnerClasses: return "Anonymous Inner Classes";
            case Sample.Arrays: return "Arrays";
            case Sample.Collections: return "Collections";
            case Sample.Casting: return "Casting";
            case Sample.Enums: return "Enums";
            case Sample.FileHandling: return "File Handling";
            case Sample.ForLoops: return "For Loops";
            case Sample.FunctionalInterfaces: return "Functional Interfaces";
            case Sample.GenericClasses: return "Generic Classes";
            case Sample.GenericMethods: return "Generic Methods";
            case Sample.Inheritance: return "Inheritance";
            case Sample.Interfaces: return "Interfaces";
            case Sample.LogicalExpressions: return "Logical Expressions";
            case Sample.Switch: return "Switch";
            case Sample.WhileLoops: return "While Loops";
            default: return "";
        }
    }

    public static void GetSourceAndTarget(Sample sample,out string source,out string target)
    {
        switch (sample)
        {
            case Sample.AnonymousInnerClasses: source = AnonymousInnerClassesSource(); target = AnonymousInnerClassesTarget(); break;
            case Sample.Arrays: source = ArraysSource(); target = ArraysTarget(); break;
            case Sample.Casting: source = CastingSource(); target = CastingTarget(); break;
            case Sample.Collections: source = CollectionsSource(); target = CollectionsTarget(); break;
            case Sample.Enums: source = EnumsSource(); target = EnumsTarget(); break;
            case Sample.FileHandling: source = FileHandlingSource(); target = FileHandlingTarget(); break;
            case Sample.ForLoops: source = ForLoopsSource(); target = ForLoopsTarget(); break;
            case Sample.FunctionalInterfaces: source = FunctionalInterfacesSource(); target = FunctionalInterfacesTarget(); break;
            case Sample.GenericClasses: source = GenericClassesSource(); target = GenericClassesTarget(); break;
            case Sample.GenericMethods: source = GenericMethodsSource(); target = GenericMethodsTarget(); break;
            case Sample.Inheritance: source = InheritanceSource(); target = InheritanceTarget(); break;
            case Sample.Interfaces: source = InterfacesSource(); target = InterfacesTarget(); break;
            case Sample.LogicalExpressions: source = LogicalExpressionsSource(); target = LogicalExpressionsTarget(); break;
            case Sample.Switch: source = SwitchSource(); target = SwitchTarget(); break;
            case Sample.WhileLoops: source = WhileLoopsSource(); target = WhileLoopsTarget(); break;
            default: source = ""; target = ""; break;
        }
    }

    private static string InterfacesSource()
    {
        return
@"interface IFoo
{
	void InterfaceMethod();
}

class Foo implements IFoo
{
	void InterfaceMethod()
	{
	}
}";
    }

    private static string InterfacesTarget()
    {
        return
@"Friend Interface IFoo
	Sub InterfaceMethod()
End Interface

Friend Class Foo
	Implements IFoo

	Friend Overridable Sub InterfaceMethod() Implements IFoo.InterfaceMethod
	End Sub
End Class";
    }

    private static string AnonymousInnerClassesSource()
    {
        return
@"@FunctionalInterface
public interface Functional
{
	void method();
}

public interface NonFunctional
{
	void method1();
	void method2(int i, boolean b);
}

public class ConversionOfAnonymousInnerClasses
{
	private void Test()
	{
		Functional funcVar = new Functional()
		{
			public void method()
			{
				someCode();
			}
		};

		NonFunctional localVar = new NonFunctional()
		{
			public void method1()
			{
				someCode();
			}
			public void method2(int i, boolean b)
			{
				someCode();
			}
		};
	}
}";
    }

    private static string AnonymousInnerClassesTarget()
    {
        return
@"Public Delegate Sub Functional()

Public Interface NonFunctional
	Sub method1()
	Sub method2(ByVal i As Integer, ByVal b As Boolean)
End Interface

Public Class ConversionOfAnonymousInnerClasses
	Private Sub Test()
		Dim funcVar As Functional = Sub()
			someCode()
		End Sub

		Dim localVar As NonFunctional = New NonFunctionalAnonymousInnerClass(Me)
	End Sub

	Private Class NonFunctionalAnonymousInnerClass
		Implements NonFunctional

		Private ReadOnly outerInstance As ConversionOfAnonymousInnerClasses

		Public Sub New(ByVal outerInstance As ConversionOfAnonymousInnerClasses)
			Me.outerInstance = outerInstance
		End Sub

		Public Sub method1() Implements NonFunctional.method1
			someCode()
		End Sub
		Public Sub method2(ByVal i As Integer, ByVal b As Boolean) Implements NonFunctional.method2
			someCode()
		End Sub
	End Class
End Class";
    }

    private static string ArraysSource()
    {
        return
@"class Arrays
{
	int[] x1;
	private z[] x2;
	private z[][] x3;
	private z[] x4 = new z[e];
	private int[][] x5 = new int[2][];
	short[] x6 = new short[2];
	short[] x7 = new short[] {1,2};
	short[] x8 = {1,2};

	private void LocalArrays()
	{
		int[] x9;
		z[] x10;
		z[][] x11;
		z[] x12 = new z[e];
		int[][] x13 = new int[2][];
		short[] x14 = new short[2];
		short[] x15 = new short[] {1,2};
		short[] x16 = {1,2};
	}
}";
    }

    private static string ArraysTarget()
    {
        return
@"Friend Class Arrays
	Friend x1() As Integer
	Private x2() As z
	Private x3()() As z
	Private x4(e - 1) As z
	Private x5(1)() As Integer
	Friend x6(1) As Short
	Friend x7() As Short = {1, 2}
	Friend x8() As Short = {1, 2}

	Private Sub LocalArrays()
		Dim x9() As Integer
		Dim x10() As z
		Dim x11()() As z
		Dim x12(e - 1) As z
		Dim x13(1)() As Integer
		Dim x14(1) As Short
		Dim x15() As Short = {1, 2}
		Dim x16() As Short = {1, 2}
	End Sub
End Class";
    }

    private static string InheritanceSource()
    {
        return
@"class Foo extends FooBase
{
	public final void SealedMethod()
	{
	}
	public void VirtualMethod()
	{
	}
}";
    }

    private static string InheritanceTarget()
    {
        return
@"Friend Class Foo
	Inherits FooBase

	Public Sub SealedMethod()
	End Sub
	Public Overridable Sub VirtualMethod()
	End Sub
End Class";
    }

    private static string CastingSource()
    {
        return
@"private void SampleCasts()
{
	int i1 = (int)z;
	int i2 = (int)(z);
	int i3 = (int)z.d;
	int i4 = (int)z.d()[3].e;
}";
    }

    private static string CastingTarget()
    {
        return
@"Imports System

Private Sub SampleCasts()
	Dim i1 As Integer = CInt(Math.Truncate(z))
	Dim i2 As Integer = CInt(Math.Truncate(z))
	Dim i3 As Integer = CInt(Math.Truncate(z.d))
	Dim i4 As Integer = CInt(Math.Truncate(z.d()(3).e))
End Sub";
    }

    private static string CollectionsSource()
    {
        return
@"void Collections()
{
	java.util.ArrayList<Integer> myList = new java.util.ArrayList<Integer>();
	myList.add(1);
	myList.add(1, 2);
	myList.set(0, i);
	i = myList.get(0);

	java.util.HashMap<String, Integer> myDictionary = new java.util.HashMap<String, Integer>();
	myDictionary.put(s, 1);
	int j = myDictionary.get(s);
	j = myDictionary.size();
	boolean b = myDictionary.isEmpty();
	myDictionary.remove(s);
}";
    }

    private static string CollectionsTarget()
    {
        return
@"Imports System.Collections.Generic

Friend Overridable Sub Collections()
	Dim myList As New List(Of Integer)()
	myList.Add(1)
	myList.Insert(1, 2)
	myList(0) = i
	i = myList(0)

	Dim myDictionary As New Dictionary(Of String, Integer)()
	myDictionary(s) = 1
	Dim j As Integer = myDictionary(s)
	j = myDictionary.Count
	Dim b As Boolean = myDictionary.Count = 0
	myDictionary.Remove(s)
End Sub";
    }

    private static string EnumsSource()
    {
        return
@"public enum SimpleEnum
{
	FOO,
	BAR
}

public enum ComplexEnum
{
	FOO(""Foo""),
	BAR(""Bar"");

	private final String value;

	ComplexEnum(String enumValue)
	{
		this.value = enumValue;
	}

	public void InstanceMethod()
	{
		//...
	}
}";
    }

    private static string EnumsTarget()
    {
        return
@"Imports System.Collections.Generic

Public Enum SimpleEnum
	FOO
	BAR
End Enum

Public NotInheritable Class ComplexEnum
	Public Shared ReadOnly FOO As New ComplexEnum(""FOO"", InnerEnum.FOO, ""Foo"")
	Public Shared ReadOnly BAR As New ComplexEnum(""BAR"", InnerEnum.BAR, ""Bar"")

	Private Shared ReadOnly valueList As New List(Of ComplexEnum)()

	Shared Sub New()
		valueList.Add(FOO)
		valueList.Add(BAR)
	End Sub

	Public Enum InnerEnum
		FOO
		BAR
	End Enum

	Public ReadOnly innerEnumValue As InnerEnum
	Private ReadOnly nameValue As String
	Private ReadOnly ordinalValue As Integer
	Private Shared nextOrdinal As Integer = 0

	Private ReadOnly value As String

	Friend Sub New(ByVal name As String, ByVal thisInnerEnumValue As InnerEnum, ByVal enumValue As String)
		Me.value = enumValue

		nameValue = name
		ordinalValue = nextOrdinal
		nextOrdinal += 1
		innerEnumValue = thisInnerEnumValue
	End Sub

	Public Sub InstanceMethod()
		'...
	End Sub

	Public Shared Function values() As ComplexEnum()
		Return valueList.ToArray()
	End Function

	Public Function ordinal() As Integer
		Return ordinalValue
	End Function

	Public Overrides Function ToString() As String
		Return nameValue
	End Function

	Public Shared Operator =(ByVal one As ComplexEnum, ByVal two As ComplexEnum) As Boolean
		Return one.innerEnumValue = two.innerEnumValue
	End Operator

	Public Shared Operator <>(ByVal one As ComplexEnum, ByVal two As ComplexEnum) As Boolean
		Return one.innerEnumValue <> two.innerEnumValue
	End Operator

	Public Shared Function valueOf(ByVal name As String) As ComplexEnum
		For Each enumInstance As ComplexEnum In ComplexEnum.valueList
			If enumInstance.nameValue = name Then
				Return enumInstance
			End If
		Next
		Throw New System.ArgumentException(name)
	End Function
End Class";
    }

    private static string GenericClassesSource()
    {
        return
@"class Foo1<T1 extends aa, T2> extends foobase<f>
{
}
class Foo2 implements IFoo<g>
{
}
class Foo3<T1 extends aa, T2> extends foobase<f> implements IFoo<g>
{
}
class Foo4<T1 extends aa & bb, T2 extends cc & dd> extends foobase<f>
{
}";
    }

    private static string GenericClassesTarget()
    {
        return
@"Friend Class Foo1(Of T1 As aa, T2)
	Inherits foobase(Of f)

End Class
Friend Class Foo2
	Implements IFoo(Of g)

End Class
Friend Class Foo3(Of T1 As aa, T2)
	Inherits foobase(Of f)
	Implements IFoo(Of g)

End Class
Friend Class Foo4(Of T1 As {aa, bb}, T2 As {cc, dd})
	Inherits foobase(Of f)

End Class";
    }

    private static string GenericMethodsSource()
    {
        return
@"public <T> void Generic()
{
}";
    }

    private static string GenericMethodsTarget()
    {
        return
@"Public Overridable Sub Generic(Of T)()
End Sub";
    }

    private static string FileHandlingSource()
    {
        return
@"import java.io.*;

public class FileHandling
{
	public void SampleOutput()
	{
		OutputStream fos = new FileOutputStream(new File(outputFile));
		BufferedWriter bw = new BufferedWriter(new OutputStreamWriter(fos, ""UTF8""));

		bw.write(i);
		bw.write(charArray, offset, length);
		String aString;
		bw.write(aString, offset, length);
		bw.close();
	}

	public void SampleInput()
	{
		InputStream fis = new FileInputStream(new File(inputFile));
		BufferedReader br = new BufferedReader(new InputStreamReader(fis, ""unicode""));

		int i = br.read();
		i = br.read(charArray, offset, length);
		String s = br.readLine();
		br.close();
	}
}";
    }

    private static string FileHandlingTarget()
    {
        return
@"Imports System.IO
Imports System.Text

Public Class FileHandling
	Public Overridable Sub SampleOutput()
		Dim fos As Stream = New FileStream(outputFile, FileMode.Create, FileAccess.Write)
		Dim bw As New StreamWriter(fos, Encoding.UTF8)

		bw.BaseStream.WriteByte(i)
		bw.Write(charArray, offset, length)
		Dim aString As String
		bw.Write(aString.Substring(offset, length))
		bw.Close()
	End Sub

	Public Overridable Sub SampleInput()
		Dim fis As Stream = New FileStream(inputFile, FileMode.Open, FileAccess.Read)
		Dim br As New StreamReader(fis, Encoding.Unicode)

		Dim i As Integer = br.Read()
		i = br.Read(charArray, offset, length)
		Dim s As String = br.ReadLine()
		br.Close()
	End Sub
End Class";
    }

    private static string WhileLoopsSource()
    {
        return
@"while (x < y)
{
	//...
	break;
}

do
{
	//...
	continue;
	//...
} while (x < y);";
    }

    private static string WhileLoopsTarget()
    {
        return
@"Do While x < y
	'...
	Exit Do
Loop

Do
	'...
	Continue Do
	'...
Loop While x < y";
    }

    private static string ForLoopsSource()
    {
        return
@"for (Foo f : FooList)
{
	code;
}

for (int j = 1; j < 9; j ++)
{
	code;
}

for (int j=9; j>0; j-=2)
	code;

//complex formats - these will convert to VB 'Do While' loops:
for (int j=9, k=1; j == k + 1 || j != k; j--, k++)
{
	code;
}

for (i=9, j=1; i>0 && j<9; i--, j++)
{
	code;
}";
    }

    private static string ForLoopsTarget()
    {
        return
@"For Each f As Foo In FooList
	code
Next f

For j As Integer = 1 To 8
	code
Next j

For j As Integer = 9 To 1 Step -2
	code
Next j

'complex formats - these will convert to VB 'Do While' loops:
Dim j As Integer=9
Dim k As Integer=1
Do While j = k + 1 OrElse j <> k
	code
	j -= 1
	k += 1
Loop

i=9
j=1
Do While i>0 AndAlso j<9
	code
	i -= 1
	j += 1
Loop";
    }

    private static string FunctionalInterfacesSource()
    {
        return
@"@FunctionalInterface
public interface FooFunctional
{
	void invoke();
}

public class UseFunctionalInterface
{
	void method()
	{
		FooFunctional funcVar = () -> voidMethod();
		funcVar.invoke();
	}
	void voidMethod()
	{
	}
}";
    }

    private static string FunctionalInterfacesTarget()
    {
        return
@"Public Delegate Sub FooFunctional()

Public Class UseFunctionalInterface
	Friend Overridable Sub method()
		Dim funcVar As FooFunctional = Sub() voidMethod()
		funcVar()
	End Sub
	Friend Overridable Sub voidMethod()
	End Sub
End Class";
    }

    private static string LogicalExpressionsSource()
    {
        return
@"private void Logical()
{
	boolean b1 = false;
	boolean b2 = false;
	Object o1 = null;
	Object o2 = null;

	if (b1 || b2)
	{
	}
	if (b1 && b2)
	{
	}

	if (o1 != null)
	{
	}
	if (o1 == null | ! (true & false) ^ b1)
	{
	}
	if (o1 != null | o2 != null)
	{
	}
}";
    }

    private static string LogicalExpressionsTarget()
    {
        return
@"Private Sub Logical()
	Dim b1 As Boolean = False
	Dim b2 As Boolean = False
	Dim o1 As Object = Nothing
	Dim o2 As Object = Nothing

	If b1 OrElse b2 Then
	End If
	If b1 AndAlso b2 Then
	End If

	If o1 IsNot Nothing Then
	End If
	If o1 Is Nothing Or (Not (True And False) Xor b1) Then
	End If
	If o1 IsNot Nothing Or o2 IsNot Nothing Then
	End If
End Sub";
    }

    private static string SwitchSource()
    {
        return
@"switch(OuterSwitch)
{
case 1:
	x();
	break;
case 2:
case 3:
case 4:
	y();
	break;
default:
	switch (NestedSwitch)
	{
	case 11:
		u();
		break;
	case 22:
		v();
		break;
	}
	break;
}";
    }

    private static string SwitchTarget()
    {
        return
@"Select Case OuterSwitch
Case 1
	x()
Case 2, 3, 4
	y()
Case Else
	Select Case NestedSwitch
	Case 11
		u()
	Case 22
		v()
	End Select
End Select";
    }
}
