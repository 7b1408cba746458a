using System.Collections.Generic;

internal static class OtherContextMethods
{
    public static void AddMessages(Dictionary<ConversionStatus, StatusMessageInfo> p_MessageList)
    {
        GeneralMethods.AddGeneralMessages(p_MessageList);

        EnumMethods.AddStatusMessages(p_MessageList);

        UnknownMethods.AddMessages(p_MessageList);

        AutoNewMethods.AddStatusMessages(p_MessageList);

        // Dictionary.Add throws on a duplicate key, so none of these statuses may already have
        // been added by the delegated methods. A second call with the same dictionary throws at
        // this line at the latest.
        p_MessageList.Add(ConversionStatus.FinalParameter, new StatusMessageInfo("'final' parameters are not available in VB:", StatusType.Warning, true));

        // App.ProductName is read when the entry is built, so the text carries whatever name is
        // set at that moment.
        p_MessageList.Add(ConversionStatus.SwitchExpressionNotConverted, new StatusMessageInfo("The following 'switch expression' was not converted by " + App.ProductName + ":", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.AnnotationDefinitions, new StatusMessageInfo("Annotation types are not converted:", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.NoEquivalentToInterfaceDefaultMethods, new StatusMessageInfo("There is no equivalent in VB to Java default interface methods:", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.NoEquivalentToInterfacePrivateMethods, new StatusMessageInfo("There is no equivalent in VB to Java private interface methods:", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.NoEquivalentToInterfaceStaticMethods, new StatusMessageInfo("There is no equivalent in VB to Java static interface methods:", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.InterfacesCannotContainFields, new StatusMessageInfo("Interfaces cannot contain fields in VB:", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.FallThroughFromNonEmptyCase, new StatusMessageInfo("VB does not allow fall-through from a non-empty 'case':", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.ConstructorDeclaredOutsideOfClass, new StatusMessageInfo("The following constructor is declared outside of its associated class:", StatusType.Warning, true));

        p_MessageList.Add(ConversionStatus.ReplaceUnknownWithDllName, new StatusMessageInfo("Replace 'unknown' with the appropriate dll name:", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.LocalClasses, new StatusMessageInfo("Local classes are not converted by " + App.ProductName + ":", StatusType.ToDo, false));

        p_MessageList.Add(ConversionStatus.LibraryIsSpecifiedInDllImportAttribute, new StatusMessageInfo("The library is specified in the 'DllImport' attribute for VB:", StatusType.ToDo, false));
    }
}
