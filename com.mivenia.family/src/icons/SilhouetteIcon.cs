/*
 * Turns a silhouette value into a picture from the project's resources through one static switch
 * that keeps no state, so it can be called at any time and in any order.
 */
using System.Drawing;
using com.mivenia.family.businessobjects.enumerations;

namespace com.mivenia.family.icons
{
    /// <summary>
    /// Maps each silhouette kind to its built-in 128-pixel placeholder picture.
    /// </summary>
    public class SilhouetteIcon
    {
        /// <summary>
        /// Static, so no instance of the class is needed; each call returns whatever the resources
        /// property gives for the matched case.
        /// </summary>
        public static Bitmap Get(Silhouette silhouette)
        {
            // Silhouette values not listed here give null, so callers must handle a missing
            // picture.
            switch (silhouette)
            {
                // The first three kinds stand for a missing location, event or person, and carry
                // no gender or age.
                case Silhouette.NoLocation: return Properties.Resources.Orte_Nobody_128;
                case Silhouette.NoEvent: return Properties.Resources.Ereignis_nobody_128;
                case Silhouette.NoPerson: return Properties.Resources.Nobody_128;
                // From here on, each figure (boy, girl, man, woman and the two seniors) comes as a
                // plain, a dead and an unknown variant, in that order.
                case Silhouette.Boy: return Properties.Resources.Junge_128;
                case Silhouette.BoyDead: return Properties.Resources.JungeTot_128;
                case Silhouette.BoyUnknown: return Properties.Resources.JungeUnbekannt_128;
                case Silhouette.Girl: return Properties.Resources.Maedchen_128;
                case Silhouette.GirlDead: return Properties.Resources.MaedchenTot_128;
                case Silhouette.GirlUnknown: return Properties.Resources.MaedchenUnbekannt_128;
                case Silhouette.Male: return Properties.Resources.Mann_128;
                case Silhouette.MaleDead: return Properties.Resources.MannTot_128;
                case Silhouette.MaleUnknown: return Properties.Resources.MannUnbekannt_128;
                case Silhouette.Female: return Properties.Resources.Frau_128;
                // Unlike its neighbours, this resource name has the underscore before Tot rather
                // than before the size, so a search for "_128" misses it.
                case Silhouette.FemaleDead: return Properties.Resources.Frau_Tot128;
                case Silhouette.FemaleUnknown: return Properties.Resources.FrauUnbekannt_128;
                case Silhouette.MaleSenior: return Properties.Resources.Opa_128;
                case Silhouette.MaleSeniorDead: return Properties.Resources.OpaTot_128;
                case Silhouette.MaleSeniorUnknown: return Properties.Resources.OpaUnbekannt_128;
                case Silhouette.FemaleSenior: return Properties.Resources.Oma_128;
                case Silhouette.FemaleSeniorDead: return Properties.Resources.OmaTot_128;
                case Silhouette.FemaleSeniorUnknown: return Properties.Resources.OmaUnbekannt_128;
                default: return null;
            }
        }
    }
}
