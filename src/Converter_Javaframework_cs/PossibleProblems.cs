using System.Collections.Generic;

namespace Converter_Javaframework_cs
{
  internal static class PossibleProblems
  {
    /// <summary>
    /// Dictionary.Add throws if a ProblemType is already a key, so this must run only once per
    /// dictionary. Each ProblemType gets exactly one description and severity.
    /// </summary>
    public static void AddProblems(Dictionary<ProblemType, ProblemDescription> problems)
    {
      problems.Add(ProblemType.UnderscoreIdentifier, new ProblemDescription("An underscore by itself is not a valid identifier in VB:", ProblemSeverity.Note, true));
      problems.Add(ProblemType.AssignmentsWithinExpressions, new ProblemDescription("The following line contains an assignment within expression that was not extracted by " + App.ProductName + ":", ProblemSeverity.ToDo, true));
      problems.Add(ProblemType.ExtractedAssignmentWithinExpression, new ProblemDescription("An assignment within expression was extracted from the following statement:", ProblemSeverity.Warning, true));
      problems.Add(ProblemType.PossibleIntegerDivision, new ProblemDescription(App.ProductName + " cannot determine whether both operands of this division are integer types - if they are then you should use the VB integer division operator:", ProblemSeverity.Warning, false));
    }
  }
}
