/// <summary>
/// Values are implicit; the numbers in the member comments hold only while this order stays.
/// </summary>
internal enum ScopeRelation
{
	SameScope,  // 0.  Use if one identifier is entirely contained within another.
	SecondIsOutsideOfFirst,   // 1. Use for possible modifications to an identifier where it can go outside
	SecondIsNestedWithinFirst   // 2. Use for possible modifications to an identifier where it will be nested
}
