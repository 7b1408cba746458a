global using BlockKind = JavaToVBConverter.VBBlockType;
global using CodeBlockType = JavaToVBConverter.VBBlockType;
global using BlockStatus = BlockParseState;
global using EnumCategory = BlockParseState;
global using ParserState = BlockParseState;
global using BlockEnds = Converter_Java.Program_Files.Main.Coding.KeyWords;
