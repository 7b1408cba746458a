/*
 * Lists indexer target kinds, aliased project-wide as AccessKind; CollectionObjectType equals
 * ParameterizedCollection.
 */
global using AccessKind = IndexerTargetType;

internal enum IndexerTargetType
{
	ArrayObjectType,
	ParameterizedCollection,
	CollectionObjectType = ParameterizedCollection,
	NonGenericTypeWithIndexer,
	None
}
