/*
 * An empty class whose instances differ only by reference, as used for ApplicationId.
 */
namespace com.mivenia.framework.common
{
    public class Id
    {
		public Id()
		{
		}
    }
}
