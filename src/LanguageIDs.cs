internal enum LanguageIDs
{
    C_Sharp,
    Visual_Basic,
    Java,
    CPlusPlus
}
