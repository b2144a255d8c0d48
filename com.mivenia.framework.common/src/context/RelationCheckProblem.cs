/*
 * Carries a message text, usable as a context value.
 */
namespace com.mivenia.framework.common.context
{
	public class RelationCheckProblem
	{
		public string Message { get; set; }
	}
}
