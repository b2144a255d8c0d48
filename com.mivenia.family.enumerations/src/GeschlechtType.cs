/*
 * Wraps a three-member nested enum in EnumWrapper, and new instances start at GeschlechtUnbekannt.
 */
using com.mivenia.framework.gui.databinding;

namespace com.mivenia.family.enumerations
{
    public class GeschlechtType : EnumWrapper<GeschlechtType.Geschlecht>
    {
        public enum Geschlecht
        {
            GeschlechtMaennlich,
            GeschlechtWeiblich,
            GeschlechtUnbekannt
        }

        public GeschlechtType()
        {
            // This is not the enum's zero value. KnownGenderRule fails on this value until a real
            // gender is chosen.
            Value = Geschlecht.GeschlechtUnbekannt;
        }
    }
}
