/*
 * Lists the silhouettes an image provider can report, with variants by age group, sex, and living,
 * dead or unknown state, plus several special figures. None comes first, so it is the default
 * value.
 */
namespace com.mivenia.family.businessobjects.enumerations
{
    public enum Silhouette
    {
        None,
        NoLocation,
        NoEvent,
        NoPerson,
        Boy,
        BoyDead,
        GirlUnknown,
        Girl,
        GirlDead,
        BoyUnknown,
        Male,
        MaleDead,
        MaleUnknown,
        Female,
        FemaleDead,
        FemaleUnknown,
        MaleSenior,
        MaleSeniorDead,
        MaleSeniorUnknown,
        FemaleSenior,
        FemaleSeniorDead,
        FemaleSeniorUnknown,
        Engineer,
        FemaleBrunetteWithBangs,
        FemaleRound,
        MaleBaldWithBeard,
        MaleBrunetteWithBeard,
        Monk
    }
}
