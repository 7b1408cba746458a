/// <summary>
/// Keeps track of the current nesting level in nested constructs within code.
/// </summary>
internal class NestingLevelTracker
{
	public void Enter()
	{
		_levels.Push(new NestingLevel());
	}

	public void Exit()
	{
		// Exiting with nothing entered is a no-op, so an extra Exit doesn't throw.
		if (_levels.Count > 0)
		{
			_levels.Pop();
		}
	}

	public void Increment()
	{
		if (_levels.Count > 0)
		{
			_levels.Peek().Increment();
		}
	}

	/// <summary>
	/// Returns false and changes nothing when no level has been entered.
	/// </summary>
	public bool Decrement()
	{
		if (_levels.Count > 0)
		{
			_levels.Peek().Decrement();
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool IsNested
	{
		get
		{
			return _levels.Count > 0;
		}
	}

	public int CurrentLevel
	{
		get
		{
			if (_levels.Count > 0)
			{
				return _levels.Peek().Level;
			}
			else
			{
				// -1 means nothing is entered. A level decremented below zero can also read -1, so
				// use IsNested to tell them apart.
				return -1;
			}
		}
	}

	private readonly System.Collections.Generic.Stack<NestingLevel> _levels = new System.Collections.Generic.Stack<NestingLevel>();

	private class NestingLevel
	{
		public int Level { get; private set; }

		public void Increment()
		{
			Level++;
		}

		public void Decrement()
		{
			Level--;
		}
	}
}
