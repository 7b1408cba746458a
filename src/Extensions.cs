using System;
using System.Collections.Generic;

internal static class Extensions
{
    // A null converter copies the list.
    public static List<T> ConvertAll<T>(List<T> list, Converter<T, T> converter) => list.ConvertAll(converter ?? (item => item));
}
