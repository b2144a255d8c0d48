/*
 * Binds RelationCheckProblem values to an object under a name through
 * ValuedContext<RelationCheckProblem>, reading back the most recently bound one.
 */
using System;

namespace com.mivenia.framework.common.context
{
    public static class RelationCheckProblemContextHelper
    {
        public static bool InContextOf(this object item, string name, out RelationCheckProblem val)
        {
            return ValuedContext<RelationCheckProblem>.Exists(item, name, out val);
        }

        public static IDisposable DefineContext(this object item, string name, RelationCheckProblem val)
        {
            return ValuedContext<RelationCheckProblem>.Create(item, name, val);
        }
    }
}
