/*
 * Zodiac signs for a person, with Unknown as the first member and so the default value 0.
 */
namespace com.mivenia.family.businessobjects.person.enums
{
    public enum StarSign
    {
        Unknown,
        Aries,
        Taurus,
        Gemini,
        Cancer,
        Leo,
        Virgo,
        Libra,
        Scorpio,
        Sagittarius,
        Capricorn,
        Aquarius,
        Pisces
    }
}
