/*
 * Holds a date kept as a string, used as a context value.
 */
namespace com.mivenia.framework.common.context
{
	public class EventDate
	{
		public string TechnicalDate { get; set; }
	}
}
