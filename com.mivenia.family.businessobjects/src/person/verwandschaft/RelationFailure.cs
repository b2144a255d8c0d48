/*
 * Reports a failed relation check. When the person is inside an active "relationCheck" context,
 * the reason becomes that context's problem message, and unless the assertion context suppresses
 * this reason, it is also logged as a warning.
 */
using com.mivenia.family.businessobjects.assertions;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.businessobjects.person.verwandschaft
{
    internal static class RelationFailure
    {
        private static readonly ILogAdapter Logger = new LogAdapter(LogManager.GetLogger(typeof(Person)));

        public static void SetRelationFailure(this IPersonData forPerson, string reason)
        {
            RelationCheckProblem problem;
            if (RelationCheckProblemContextHelper.InContextOf(forPerson, "relationCheck", out problem))
                problem.Message = reason;

            if(!AssertionContext<IPerson>.Suppressed(reason))
                Logger.WarnFormat(reason);
        }
    }
}
