// Holds primitive types.
internal enum PrimitiveType
{
	/// <summary>
	/// None comes first, so the enum's zero default value is None.
	/// </summary>
	None,
	Int,
	Long,
	Short,
	Byte,
	SByte,
	Double,
	Float,
	Decimal,
	Char,
	String,
	Boolean,
	UnsignedInt,
	UnsignedLong,
	UnsignedShort,
	IntPtr,
	UIntPtr,
	Date,
	Object
}
