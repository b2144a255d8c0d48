using com.mivenia.family.businessobjects.person.ereignis;

namespace com.mivenia.family.service.gedcom.patterns
{
    /// <summary>
    /// One way of writing a date: Match checks a text, Apply gives the time of the last match.
    /// </summary>
    internal interface IDatePattern
    {
        bool Match(string s);

        IEventTime Apply();
    }
}
