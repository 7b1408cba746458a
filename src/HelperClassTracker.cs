global using HelperClassKind = HelperClass;
global using Helper = HelperClass;
global using ConversionNoteKey = ConversionIssue;

// CoreClassMethodConverter's and FilesIOConverter's names for HelperClassManager.SetRequired.
static class HelperClassTracker
{
	public static void Require(HelperClass helperClass) => HelperClassManager.SetRequired(helperClass);
}

static class UsedHelperClasses
{
	public static void AddHelperClass(HelperClass helperClass) => HelperClassManager.SetRequired(helperClass);
}
