/*
 * Declares a contract for types exposing a short display string.
 */
namespace com.mivenia.framework.common
{
	public interface IShortDisplay
	{
		string ShortDisplay { get; }
	}
}
