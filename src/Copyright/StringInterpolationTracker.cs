/// <summary>
/// Tracks the nesting of string interpolation and of preprocessor branches while code is analyzed token by token.
/// </summary>
internal class StringInterpolationTracker
{
	private readonly bool _isVB;
	private readonly bool _ignorePreprocessor;

	/// <summary>Gets the level of string interpolation.</summary>
	/// <returns>The level of string interpolation.</returns>
	public int InterpolationLevel { get; private set; }
	private System.Collections.Generic.Stack<bool> _activeBranches = new System.Collections.Generic.Stack<bool>();
	private int _preprocessorDepth;

	/// <summary>
	/// Initializes a new instance of the
	/// <see cref="StringInterpolationTracker"/>
	/// class.
	/// </summary>
	public StringInterpolationTracker()
	{
		_isVB = true;
		_ignorePreprocessor = true;
	}

	/// <summary>
	/// Initializes a new instance of the
	/// <see cref="StringInterpolationTracker"/>
	/// class.
	/// </summary>
	/// <param name="stringInterpolationLevel">The initial level of string interpolation.</param>
	public StringInterpolationTracker(int stringInterpolationLevel)
		: this()
	{
		// Lets a caller resume inside an interpolation; starting at 1, one closing token ends it.
		InterpolationLevel = stringInterpolationLevel;
	}

	/// <summary>
	/// Processes a token and updates the level of string interpolation.
	/// </summary>
	/// <param name="token">The token to be analyzed.</param>
	/// <param name="interpolationEnded">if set to <c>true</c>, the token ends the string interpolation.</param>
	/// <returns>
	/// <c>true</c> if the token changed the level of string interpolation; otherwise, <c>false</c>.
	/// </returns>
	public bool ProcessToken(string token, out bool interpolationEnded)
	{
		interpolationEnded = false;

		// An empty token changes no level and never reaches preprocessor tracking.
		if (token.Length == 0)
		{
			return false;
		}

		// The level only changes when no conditional block is open or the innermost branch is
		// active.
		if (_activeBranches.Count == 0 || _activeBranches.Peek())
		{
			// If end of string interpolation.
			if (_g383._g384(token))
			{
				// The level can fall below zero. The end is reported for any result of 0 or less,
				// e.g. 1 to 0 or 0 to -1.
				InterpolationLevel--;

				// Interpolated string has ended.
				if (InterpolationLevel <= 0)
				{
					interpolationEnded = true;
				}

				return true;
			} // If an interpolation level has begun.
			else if (token == "{" || (Copyright_LorriVik_g2516._g2519(token, '{')
				&& !Copyright_LorriVik_g2516._g2520(token, App.Copyright_LorriVik_g1)))
			{
				InterpolationLevel++;
				return true;
			}
		}

		// Only tokens that left the level unchanged get here, because the others return above.
		TrackPreprocessor(token);

		return false;
	}

	/// <summary>
	/// Keeps track of preprocessor conditional blocks.
	/// </summary>
	/// <param name="token">The token to be analyzed.</param>
	private void TrackPreprocessor(string token)
	{
		if (_ignorePreprocessor)
		{
			return;
		}

		if (token.Length == 0)
		{
			return;
		}

		// If start of a conditional block.
		if ((_isVB && Copyright_LorriVik_g2516._g2520(token, "#If"))
			|| (!_isVB && Copyright_LorriVik_g2516._g2520(token, "#if")))
		{
			_preprocessorDepth++;
			// Each open block pushes one flag; the top flag says whether tokens in the current
			// branch count.
			_activeBranches.Push(true);
		} // If an alternative branch of a conditional block.
		else if ((_isVB && Copyright_LorriVik_g2516._g2520(token, "#Else"))
			|| (!_isVB && (Copyright_LorriVik_g2516._g2520(token, "#elif") || Copyright_LorriVik_g2516._g2520(token, "#else"))))
		{
			// An else with no open block still pushes an inactive flag, so later tokens are
			// ignored until an end token pops it.
			if (_activeBranches.Count > 0)
			{
				_activeBranches.Pop();
			}

			// #elif and #else both mark the branch inactive, so only the first branch of each
			// block is followed.
			_activeBranches.Push(false);
		} // If end of a conditional block.
		else if ((_isVB && Copyright_LorriVik_g2516._g2520(token, "#End If"))
			|| (!_isVB && Copyright_LorriVik_g2516._g2520(token, "#endif")))
		{
			// Both guards keep an unmatched end token from driving the depth negative or popping
			// an empty stack.
			if (_preprocessorDepth > 0)
			{
				_preprocessorDepth--;
			}

			if (_activeBranches.Count > 0)
			{
				_activeBranches.Pop();
			}
		}
	}
}
