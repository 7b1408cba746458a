/// <summary>
/// Names variable scope as local, class level or global; Local is zero.
/// </summary>
internal enum VariableScope
{
	Local,
	ClassLevel,
	Global
}
