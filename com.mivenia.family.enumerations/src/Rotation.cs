/*
 * Three rotation directions, with None as the zero default.
 */
namespace com.mivenia.Family.Enumerations
{
    public enum Rotation
    {
        None,
        ToTheRight,
        ToTheLeft
    }
}
