/*
 * Sex of a GEDCOM individual; Unknown is first, so it is the default 0.
 */
namespace com.mivenia.gedcom.common
{
    public enum Sex
    {
        Unknown,
        Male,
        Female
    }
}
