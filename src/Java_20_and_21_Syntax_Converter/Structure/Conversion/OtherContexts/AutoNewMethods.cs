using System.Collections.Generic;

// The note text no other table of OtherContextMethods words: the main pass's note for a static import of a single member.
internal static class AutoNewMethods
{
    public static void AddStatusMessages(Dictionary<ConversionStatus, StatusMessageInfo> p_MessageList)
    {
        p_MessageList.Add(ConversionStatus.ImportStaticStatementCannotBeConverted, new StatusMessageInfo("The following 'import static' statement was not converted by " + App.ProductName + ":", StatusType.ToDo, true));
    }
}
