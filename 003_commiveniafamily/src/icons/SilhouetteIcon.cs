using System.Drawing;
using com.mivenia.family.businessobjects.enumerations;

namespace com.mivenia.family.icons
{
    /// <summary>
    /// Maps each silhouette kind to its built-in 128-pixel placeholder picture.
    /// </summary>
    public class SilhouetteIcon
    {
        public static Bitmap Get(Silhouette silhouette)
        {
            // Silhouette values not listed here give null, so callers must handle a missing
            // picture.
            switch (silhouette)
            {
                case Silhouette.Place: return Properties.Resources.Orte_Nobody_128;
                case Silhouette.Event: return Properties.Resources.Ereignis_nobody_128;
                case Silhouette.Unknown: return Properties.Resources.Nobody_128;
                case Silhouette.BoyAlive: return Properties.Resources.Junge_128;
                case Silhouette.BoyDead: return Properties.Resources.JungeTot_128;
                case Silhouette.BoyUnknown: return Properties.Resources.JungeUnbekannt_128;
                case Silhouette.GirlAlive: return Properties.Resources.Maedchen_128;
                case Silhouette.GirlDead: return Properties.Resources.MaedchenTot_128;
                case Silhouette.GirlUnknown: return Properties.Resources.MaedchenUnbekannt_128;
                case Silhouette.ManAlive: return Properties.Resources.Mann_128;
                case Silhouette.ManDead: return Properties.Resources.MannTot_128;
                case Silhouette.ManUnknown: return Properties.Resources.MannUnbekannt_128;
                case Silhouette.WomanAlive: return Properties.Resources.Frau_128;
                case Silhouette.WomanDead: return Properties.Resources.Frau_Tot128;
                case Silhouette.WomanUnknown: return Properties.Resources.FrauUnbekannt_128;
                case Silhouette.GrampaAlive: return Properties.Resources.Opa_128;
                case Silhouette.GrampaDead: return Properties.Resources.OpaTot_128;
                case Silhouette.GrampaUknown: return Properties.Resources.OpaUnbekannt_128;
                case Silhouette.GrammaAlive: return Properties.Resources.Oma_128;
                case Silhouette.GrammaDead: return Properties.Resources.OmaTot_128;
                case Silhouette.GrammaUnknown: return Properties.Resources.OmaUnbekannt_128;
                default: return null;
            }
        }
    }
}
