/*
 * Maps a sample name to a fixed Java snippet used as input for the converter. Each private method
 * returns a literal with CRLF line breaks and tab indentation, and each snippet covers one group
 * of Java constructs. GetSourceAndTarget parses the name into the Sample enum and picks the
 * matching snippet. The target output is set to "" and no path assigns it again.
 */
#region using

using System;

#endregion

namespace JavaToVBConverter
{
	internal static class Samples
	{
		/// <summary>
		/// Both outputs are assigned first, so every early return still leaves them as empty
		/// strings.
		/// </summary>
		public static void GetSourceAndTarget(string sampleStringValue, out string source, out string target)
		{
			source = "";
			target = "";

			Sample sample;
			// This overload is case-sensitive, so "arrays" fails and both outputs stay empty. A
			// numeric string such as "99" parses to an undefined enum value; no case then matches,
			// and the source stays "".
			if (!Enum.TryParse(sampleStringValue, out sample))
			{
				return;
			}

			// There is no default branch, so an enum member without a case leaves the source
			// empty.
			switch (sample)
			{
				case Sample.Annotations:
					source = AnnotationsSource();
					break;
				case Sample.AnonymousInnerClasses:
					source = AnonymousInnerClassesSource();
					break;
				case Sample.Arrays:
					source = ArraysSource();
					break;
				case Sample.Casting:
					source = CastingSource();
					break;
				case Sample.Collections:
					source = CollectionsSource();
					break;
				case Sample.Enums:
					source = EnumsSource();
					break;
				case Sample.FileHandling:
					source = FileHandlingSource();
					break;
				case Sample.ForLoops:
					source = ForLoopsSource();
					break;
				case Sample.FunctionalInterfaces:
					source = FunctionalInterfacesSource();
					break;
				case Sample.GenericClasses:
					source = GenericClassesSource();
					break;
				case Sample.GenericMethods:
					source = GenericMethodsSource();
					break;
				case Sample.Inheritance:
					source = InheritanceSource();
					break;
				case Sample.Interfaces:
					source = InterfacesSource();
					break;
				case Sample.LogicalExpressions:
					source = LogicalSource();
					break;
				case Sample.Switch:
					source = SwitchSource();
					break;
			}
		}

		private static string FunctionalInterfacesSource()
		{
			return "@FunctionalInterface\r\npublic interface FooFunctional\r\n{\r\n\tvoid invoke();\r\n}\r\n\r\npublic class UseFunctionalInterface\r\n{\r\n\tvoid method()\r\n\t{\r\n\t\tFooFunctional funcVar = () -> voidMethod();\r\n\t\tfuncVar.invoke();\r\n\t}\r\n\tvoid voidMethod()\r\n\t{\r\n\t}\r\n}";
		}

		/// <summary>
		/// A plain constant enum is contrasted with an enum whose constants pass constructor
		/// arguments to a private final field, plus an instance method.
		/// </summary>
		private static string EnumsSource()
		{
			return "public enum SimpleEnum\r\n{\r\n\tFOO,\r\n\tBAR\r\n}\r\n\r\npublic enum ComplexEnum\r\n{\r\n\tFOO(\"Foo\"),\r\n\tBAR(\"Bar\");\r\n\r\n\tprivate final String value;\r\n\r\n\tComplexEnum(String enumValue)\r\n\t{\r\n\t\tthis.value = enumValue;\r\n\t}\r\n\r\n\tpublic void InstanceMethod()\r\n\t{\r\n\t\t//...\r\n\t}\r\n}";
		}

		/// <summary>
		/// Generic classes combine bounded type parameters, extends with a generic base, implements
		/// with a generic interface, and intersection bounds joined by &amp;.
		/// </summary>
		private static string GenericClassesSource()
		{
			return "class Foo1<T1 extends aa, T2> extends foobase<f>\r\n{\r\n}\r\nclass Foo2 implements IFoo<g>\r\n{\r\n}\r\nclass Foo3<T1 extends aa, T2> extends foobase<f> implements IFoo<g>\r\n{\r\n}\r\nclass Foo4<T1 extends aa & bb, T2 extends cc & dd> extends foobase<f>\r\n{\r\n}";
		}

		/// <summary>
		/// A lone generic method with no enclosing class, testing how a method-level type parameter
		/// placed before the return type is handled.
		/// </summary>
		private static string GenericMethodsSource()
		{
			return "public <T> void Generic()\r\n{\r\n}";
		}

		/// <summary>
		/// The first switch has stacked case labels and a nested switch inside default. The second
		/// switch has cases that fall through because they have no break.
		/// </summary>
		private static string SwitchSource()
		{
			return "switch(SomeSwitch)\r\n{\r\ncase 1:\r\n\tx();\r\n\tbreak;\r\ncase 2:\r\ncase 3:\r\ncase 4:\r\n\ty();\r\n\tbreak;\r\ndefault:\r\n\tz();\r\n\tswitch (SomeOtherSwitch)\r\n\t{\r\n\tcase 11:\r\n\t\tu();\r\n\t\tbreak;\r\n\tcase 22:\r\n\t\tv();\r\n\t\tbreak;\r\n\t}\r\n\tbreak;\r\n}\r\n\r\nswitch (SomeCondition)\r\n{\r\n\tcase 1:\r\n\t\tcode;\r\n\tcase 2:\r\n\t\tcode;\r\n\tdefault:\r\n\t\tcode;\r\n}";
		}

		/// <summary>
		/// The same array forms appear as fields and as locals: unsized, jagged, sized with an
		/// expression, sized jagged, and initialised with and without the new keyword.
		/// </summary>
		private static string ArraysSource()
		{
			return "class TestArrays\r\n{\r\n\tint[] x1;\r\n\tprivate z[] x2;\r\n\tprivate z[][] x3;\r\n\tprivate z[] x4 = new z[e];\r\n\tprivate int[][] x5 = new int[2][];\r\n\tshort[] x6 = new short[2];\r\n\tshort[] x7 = new short[] {1,2};\r\n\tshort[] x8 = {1,2};\r\n\r\n\tprivate void TestLocalArrays()\r\n\t{\r\n\t\tint[] x9;\r\n\t\tz[] x10;\r\n\t\tz[][] x11;\r\n\t\tz[] x12 = new z[e];\r\n\t\tint[][] x13 = new int[2][];\r\n\t\tshort[] x14 = new short[2];\r\n\t\tshort[] x15 = new short[] {1,2};\r\n\t\tshort[] x16 = {1,2};\r\n\t}\r\n}";
		}

		private static string HiddenJavaNativeInterfaceSource()
		{
			// Two static native method declarations with no bodies, one returning int and one
			// void.
			return "private static native int A(String x, String y, String z);\r\nprivate static native void B(String x, String y, String z);";
		}

		/// <summary>
		/// Anonymous inner classes implement a one-method functional interface and a two-method
		/// interface, so the converter sees both shapes.
		/// </summary>
		private static string AnonymousInnerClassesSource()
		{
			return "@FunctionalInterface\r\npublic interface Functional\r\n{\r\n\tvoid method();\r\n}\r\n\r\npublic interface NonFunctional\r\n{\r\n\tvoid method1();\r\n\tvoid method2(int i, boolean b);\r\n}\r\n\r\npublic class ConversionOfAnonymousInnerClasses\r\n{\r\n\tprivate void Test()\r\n\t{\r\n\t\tFunctional funcVar = new Functional()\r\n\t\t{\r\n\t\t\tpublic void method()\r\n\t\t\t{\r\n\t\t\t\tsomeCode();\r\n\t\t\t}\r\n\t\t};\r\n\r\n\t\tNonFunctional localVar = new NonFunctional()\r\n\t\t{\r\n\t\t\tpublic void method1()\r\n\t\t\t{\r\n\t\t\t\tsomeCode();\r\n\t\t\t}\r\n\t\t\tpublic void method2(int i, boolean b)\r\n\t\t\t{\r\n\t\t\t\tsomeCode();\r\n\t\t\t}\r\n\t\t};\r\n\t}\r\n}";
		}

		private static string AnnotationsSource()
		{
			// Covers built-in annotations, an @interface declaration with meta-annotations,
			// stacked annotations with and without empty parentheses in varied orders, and Javadoc
			// tags on a deprecated method.
			return "@Override\r\npublic void TestOverride()\r\n{\r\n}\r\n\r\n@Deprecated\r\npublic void TestDeprecated()\r\n{\r\n}\r\n\r\n@SuppressWarnings({\"deprecation\"})\r\npublic void TestSuppressWarnings()\r\n{\r\n}\r\n\r\nclass Blah implements Serializable\r\n{\r\n}\r\n\r\n@Retention(RetentionPolicy.RUNTIME)\r\n@Target({ElementType.TYPE, ElementType.METHOD})\r\n@Inherited\r\npublic @interface FooAttribute\r\n{\r\n\t//...\r\n}\r\n\r\n@one\r\n@two()\r\npublic int Test1;\r\n\r\n@one()\r\n@two\r\npublic int Test2;\r\n\r\n@one\r\n@two()\r\n@three\r\npublic int Test3;\r\n\r\n@one()\r\n@two\r\n@three()\r\npublic int Test4;\r\n\r\n/**\r\n * @param bInherit recurse through ancestors when searching\r\n * @return true if attribute exists\r\n * @deprecated use hasAttribute\r\n */\r\n@Deprecated\r\npublic boolean hasSettingsPolicy(boolean bInherit)\r\n{\r\n\treturn hasAttribute(AttributeName.SETTINGSPOLICY, null, bInherit);\r\n}";
		}

		private static string InterfacesSource()
		{
			// A minimal interface plus a class that implements its single method.
			return "interface IFoo\r\n{\r\n\tvoid InterfaceMethod();\r\n}\r\n\r\nclass Foo implements IFoo\r\n{\r\n\tvoid InterfaceMethod()\r\n\t{\r\n\t}\r\n}";
		}

		private static string InheritanceSource()
		{
			// A subclass declares a final method next to an ordinary overridable one.
			return "class Foo extends FooBase\r\n{\r\n\tpublic final void SealedMethod()\r\n\t{\r\n\t}\r\n\tpublic void VirtualMethod()\r\n\t{\r\n\t}\r\n}";
		}

		private static string CastingSource()
		{
			// Casts to int apply to a bare name, a parenthesised name, a member access, and a
			// chained call, index and member.
			return "private void SampleCasts()\r\n{\r\n\tint i1 = (int)z;\r\n\tint i2 = (int)(z);\r\n\tint i3 = (int)z.d;\r\n\tint i4 = (int)z.d()[3].e;\r\n}";
		}

		private static string CollectionsSource()
		{
			// Covers java.util.ArrayList add, indexed add, set and get, and HashMap put, get,
			// size, isEmpty and remove.
			return "void Collections()\r\n{\r\n\tjava.util.ArrayList<Integer> myList = new java.util.ArrayList<Integer>();\r\n\tmyList.add(1);\r\n\tmyList.add(1, 2);\r\n\tmyList.set(0, i);\r\n\ti = myList.get(0);\r\n\r\n\tjava.util.HashMap<String, Integer> myDictionary = new java.util.HashMap<String, Integer>();\r\n\tmyDictionary.put(s, 1);\r\n\tint j = myDictionary.get(s);\r\n\tj = myDictionary.size();\r\n\tboolean b = myDictionary.isEmpty();\r\n\tmyDictionary.remove(s);\r\n}";
		}

		private static string ForLoopsSource()
		{
			// For-each loops and counting loops, with and without braces, using outer and declared
			// counters, decrement and step, and several comma-separated variables with compound
			// conditions.
			return "for (Foo f : FooList)\r\n{\r\n  code;\r\n}\r\n\r\nint i;\r\nfor (i = 1; i < 9; i ++)\r\n{\r\n  code;\r\n}\r\n\r\nfor (int j = 1; j < 9; j ++)\r\n{\r\n  code;\r\n}\r\n\r\nfor (i=1; i<9; i++)\r\n  code;\r\n\r\nfor (int j=1; j<9; j++)\r\n  code;\r\n\r\nfor (int j=9; j>0; j--)\r\n  code;\r\n\r\nfor (int j=9; j>0; j-=2)\r\n  code;\r\n\r\nfor (int j=9, k=1; j == k + 1 || j != k; j--, k++)\r\n{\r\n\tcode;\r\n}\r\n\r\nfor (i=9, j=1; i>0 && j<9; i--, j++)\r\n{\r\n\tcode;\r\n}";
		}

		private static string LogicalSource()
		{
			// Mixes short-circuit || and &&, null comparisons, and the non-short-circuit |, & and
			// ^ operators with negation.
			return "private void Testing()\r\n{\r\n\tboolean b1 = false;\r\n\tboolean b2 = false;\r\n\tObject o1 = null;\r\n\tObject o2 = null;\r\n\r\n\tif (b1 || b2)\r\n\t{\r\n\t}\r\n\tif (b1 && b2)\r\n\t{\r\n\t}\r\n\r\n\tif (o1 != null)\r\n\t{\r\n\t}\r\n\tif (o1 == null | ! (true & false) ^ b1)\r\n\t{\r\n\t}\r\n\tif (o1 != null | o2 != null)\r\n\t{\r\n\t}\r\n}";
		}

		private static string FileHandlingSource()
		{
			// Writes through FileOutputStream and BufferedWriter and reads through FileInputStream
			// and BufferedReader, each with an encoding name and several read and write overloads.
			return "import java.io.*;\r\n\r\npublic class FileHandling\r\n{\r\n\tpublic void TestOutput()\r\n\t{\r\n\t\tOutputStream fos = new FileOutputStream(new File(outputFile));\r\n\t\tBufferedWriter bw = new BufferedWriter(new OutputStreamWriter(fos, \"UTF8\"));\r\n\r\n\t\tbw.write(i);\r\n\t\tbw.write(charArray, offset, length);\r\n\t\tString aString;\r\n\t\tbw.write(aString, offset, length);\r\n\t\tbw.close();\r\n\t}\r\n\r\n\tpublic void TestInput()\r\n\t{\r\n\t\tInputStream fis = new FileInputStream(new File(inputFile));\r\n\t\tBufferedReader br = new BufferedReader(new InputStreamReader(fis, \"unicode\"));\r\n\r\n\t\tint i = br.read();\r\n\t\ti = br.read(charArray, offset, length);\r\n\t\tString s = br.readLine();\r\n\t\tbr.close();\r\n\t}\r\n}";
		}
	}
}
