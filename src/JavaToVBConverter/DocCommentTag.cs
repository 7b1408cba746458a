/// <summary>
/// Names documentation-comment tags, with DocNone first as the zero default.
/// </summary>
internal enum DocCommentTag
{
	DocNone,
	DocSummary,
	DocParameter,
	DocException,
	DocThrows,
	DocReturns,
	DocSeeAlso,
	DocDeprecated
}
