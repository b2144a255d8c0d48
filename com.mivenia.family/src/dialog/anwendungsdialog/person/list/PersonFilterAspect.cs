namespace com.mivenia.family.dialog.anwendungsdialog
{
    /// <summary>
    /// The aspects by which persons are filtered, as in the person list: alive or dead, age, gender.
    /// </summary>
    public enum PersonFilterAspect
    {
        Alive,
        Dead,
        Underage,
        Adult,
        UnknownAge,
        Male,
        Female,
        UnknownGender
    }
}
