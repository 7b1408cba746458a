/*
 * Lists helper class kinds in this namespace; None is the zero default.
 */
namespace JavaToVBConverter
{
	internal enum HelperClassType
	{
		None,
		ArrayHelper,
		DateTimeHelper,
		HashMapHelper,
		CollectionHelper,
		ListHelper,
		StringHelper,
		MathHelper,
		FileHelper
	}
}
