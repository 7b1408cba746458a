internal enum NameCase
{
    UpperCamelCase,
    LowerCamelCase,
    SnakeCase
}

/// <summary>
/// The case given to the names of properties converted from accessor and mutator methods.
/// </summary>
internal static class NameCaseSettings
{
    private const string DotNetNameCaseKey = "property_idiomatic_naming";

    public static NameCase DotNetNameCase
    {
        get => System.Enum.TryParse(TorbeLio.GetStringSetting(DotNetNameCaseKey, ""), out NameCase nameCase) ? nameCase : NameCase.UpperCamelCase;
        set => TorbeLio.SetStringSetting(DotNetNameCaseKey, value.ToString());
    }
}
