/*
 * Fallback description that always renders three question marks.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class NullTypeDescription : ITypeDescription
    {
        public string Describe()
        {
            return "???";
        }
    }
}
