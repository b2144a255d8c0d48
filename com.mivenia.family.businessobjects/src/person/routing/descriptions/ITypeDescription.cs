/*
 * Common contract for the classes that render an edge kind as text.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal interface ITypeDescription
    {
        string Describe();
    }
}
