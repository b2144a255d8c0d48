/*
 * Wraps a three-member nested enum in EnumWrapper, and a new instance starts at
 * DateiablageNurAnzeigen.
 */
using com.mivenia.framework.gui.databinding;

namespace com.mivenia.family.enumerations
{
    public class DateiablageType : EnumWrapper<DateiablageType.Dateiablage>
    {
        public enum Dateiablage
        {
            DateiablageNurAnzeigen,
            DateiablageOrdner,
            DateiablageWebservice
        }

        public DateiablageType()
        {
            // This is also the enum's zero value, its first member.
            Value = Dateiablage.DateiablageNurAnzeigen;
        }
    }
}
