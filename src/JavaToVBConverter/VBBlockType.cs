namespace JavaToVBConverter
{
	/// <summary>
	/// This is used in the quasi constructed source tree to help coordinate the resultant lines and blank lines needed when converting Java to Visual Basic.</summary>
	internal enum VBBlockType
	{
		/// <summary>
		/// UnknownBlock is 0, so an uninitialized block type reads as unknown rather than as a real
		/// block kind.
		/// </summary>
		UnknownBlock,
		LockBlock,
		ClassBlock,
		EnumBlock,
		InterfaceBlock,
		SubBlock,
		FunctionBlock,
		FunctionLambdaBlock,
		SubLambdaBlock,
		IfBlock,
		ElseIfBlock,
		ElseBlock,
		SwitchBlock,
		DoWhileBlock,
		WhileBlock,
		ForBlock,
		TryBlock,
		CatchBlock,
		FinallyBlock,
		UsingBlock,
		TryWithResourceManagementBlock
	}
}
