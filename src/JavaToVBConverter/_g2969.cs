internal enum IndexerTargetType
{
	ArrayObjectType,
	ParameterizedCollection,
	NonGenericTypeWithIndexer,
	None
}
