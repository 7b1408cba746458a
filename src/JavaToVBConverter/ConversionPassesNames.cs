global using BlockKind = JavaToVBConverter.VBBlockType;
global using CodeBlockType = JavaToVBConverter.VBBlockType;
global using BlockStatus = BlockParseState;
global using EnumCategory = BlockParseState;
global using ParserState = BlockParseState;
