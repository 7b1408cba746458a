// After "x.isEmpty()" became "x.Count == 0", a negation in front would bind to x alone:
// "!x.Count == 0" is turned into "x.Count > 0".
static class ConditionHelper
{
	public static void AdjustCountComparison(ref string text, ref int variable_index, ref int index)
	{
		int comparison = text.IndexOf(" == 0", index);
		int negation = variable_index - 1;
		while (negation >= 0 && text[negation] == ' ')
			negation--;
		if (comparison == -1 || negation < 0 || text[negation] != '!' || (negation > 0 && text[negation - 1] == '!'))
			return;
		text = text.Substring(0, comparison) + " > 0" + text.Substring(comparison + " == 0".Length);
		int removed = variable_index - negation;
		text = text.Remove(negation, removed);
		variable_index -= removed;
		index -= removed;
	}
}
