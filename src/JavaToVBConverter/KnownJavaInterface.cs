/// <summary>
/// Names recognised Java interfaces, with None first as the zero default.
/// </summary>
internal enum KnownJavaInterface
{
	None,
	Iterable,
	Comparator,
	Comparable,
	Map,
	List,
	Collection,
	Closeable
}
