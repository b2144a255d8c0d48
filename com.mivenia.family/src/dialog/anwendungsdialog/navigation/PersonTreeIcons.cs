/*
 * Maps person-navigation icons to positions in a caller-supplied ImageList and offers static
 * lookups by key or by Silhouette value. Create builds the one shared instance, whose base
 * constructor runs FillImageList to append the 25 images and record each key's index. Until Create
 * has run, every lookup returns -1 or null. SilhouetteIndex turns a Silhouette into one of the key
 * strings, and SihouetteIcon turns that index back into the Image.
 */
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.Properties;

namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
    public class PersonTreeIcons : TreeIcons
    {
        public const string Names = "NamesIcon";
        public const string LastNames = "LastNamesIcon";
        public const string Families = "FamiliesIcon";
        public const string Domiciles = "DomicilesIcon";
        public const string Birthdays = "BirthdaysIcon";
        public const string StarSigns = "StarSignsIcon";
        public const string Female = "FemaleIcon";
        public const string FemaleDead = "FemaleDeadIcon";
        public const string FemaleUnknown = "FemaleUnknownIcon";
        public const string Male = "MaleIcon";
        public const string MaleDead = "MaleDeadIcon";
        public const string MaleUnknown = "MaleUnknownIcon";
        public const string Girl = "GirlIcon";
        public const string GirlDead = "GirlDeadIcon";
        public const string GirlUnknown = "GirlUnknownIcon";
        public const string Boy = "BoyIcon";
        public const string BoyDead = "BoyDeadIcon";
        public const string BoyUnknown = "BoyUnknownIcon";
        public const string FemaleSenior = "FemaleSeniorIcon";
        public const string FemaleSeniorDead = "FemaleSeniorDeadIcon";
        public const string FemaleSeniorUnknown = "FemaleSeniorUnknownIcon";
        public const string MaleSenior = "MaleSeniorIcon";
        public const string MaleSeniorDead = "MaleSeniorDeadIcon";
        public const string MaleSeniorUnknown = "MaleSeniorUnknownIcon";
        public const string PersonUnknown = "PersonUnknownIcon";

        /// <summary>
        /// Typed as the base class, since only IndexOfKey and IconOfIndex are used; each Create
        /// replaces it rather than merging.
        /// </summary>
        static TreeIcons _instance;

        PersonTreeIcons(ImageList imageList) : base(imageList) { }

        /// <summary>
        /// Create list with images for person's navigator tree
        /// </summary>
        /// <param name="imageList">imagelist with images for person's navigator tree</param>
        public static void Create(ImageList imageList)
        {
            // Each call appends another 25 images to the given list. The new instance records
            // indexes counted from the list's current size, so after a second call on the same
            // list, lookups point only at the second set.
            _instance = new PersonTreeIcons(imageList);
        }

        /// <summary>
        /// Get image index in image list of neigation's tree for given key
        /// </summary>
        /// <param name="key">unique key for an image</param>
        /// <returns>index in image list</returns>
        public static int ImageIndex(string key)
        {
            // Returns -1 both before Create and for a key that was never added, such as a
            // misspelled constant.
            return _instance == null ? -1 : _instance.IndexOfKey(key);
        }

        /// <summary>
        /// Return index of given silhouette in image list of navigation's person tree
        /// </summary>
        /// <param name="silhouette"></param>
        /// <returns></returns>
        public static int SilhouetteIndex(Silhouette silhouette)
        {
            // Reading the static field once lets the null check and the lookups below use the same
            // instance.
            var instance = _instance;

            if (instance == null)
            {
                return -1;
            }

            // Each case uses the literal key that FillImageList adds and a constant above names;
            // changing the string in only one place makes that silhouette return -1. If the list
            // was empty at Create, Silhouette.Boy resolves to "BoyIcon" at index 15, after the six
            // category icons and nine person icons.
            switch (silhouette)
            {
                case Silhouette.GirlDead: return instance.IndexOfKey("GirlDeadIcon");
                case Silhouette.GirlUnknown: return instance.IndexOfKey("GirlUnknownIcon");
                case Silhouette.Girl: return instance.IndexOfKey("GirlIcon");
                case Silhouette.BoyDead: return instance.IndexOfKey("BoyDeadIcon");
                case Silhouette.BoyUnknown: return instance.IndexOfKey("BoyUnknownIcon");
                case Silhouette.Boy: return instance.IndexOfKey("BoyIcon");
                case Silhouette.FemaleSeniorDead: return instance.IndexOfKey("FemaleSeniorDeadIcon");
                case Silhouette.FemaleSeniorUnknown: return instance.IndexOfKey("FemaleSeniorUnknownIcon");
                case Silhouette.FemaleSenior: return instance.IndexOfKey("FemaleSeniorIcon");
                case Silhouette.MaleSeniorDead: return instance.IndexOfKey("MaleSeniorDeadIcon");
                case Silhouette.MaleSeniorUnknown: return instance.IndexOfKey("MaleSeniorUnknownIcon");
                case Silhouette.MaleSenior: return instance.IndexOfKey("MaleSeniorIcon");
                case Silhouette.FemaleDead: return instance.IndexOfKey("FemaleDeadIcon");
                case Silhouette.FemaleUnknown: return instance.IndexOfKey("FemaleUnknownIcon");
                case Silhouette.Female: return instance.IndexOfKey("FemaleIcon");
                case Silhouette.MaleDead: return instance.IndexOfKey("MaleDeadIcon");
                case Silhouette.MaleUnknown: return instance.IndexOfKey("MaleUnknownIcon");
                case Silhouette.Male: return instance.IndexOfKey("MaleIcon");
                case Silhouette.NoPerson: return instance.IndexOfKey("PersonUnknownIcon");
                // Any other Silhouette value yields -1, so SihouetteIcon returns null for it.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Return image onf given silhouette in image list of navigation's person tree
        /// </summary>
        /// <param name="silhouette"></param>
        /// <returns></returns>
        public static Image SihouetteIcon(Silhouette silhouette)
        {
            // An index of -1 is passed on as is; IconOfIndex treats it as out of range and returns
            // null.
            int index = SilhouetteIndex(silhouette);

            // The null-conditional call returns null when Create has not run.
            return _instance?.IconOfIndex(index);
        }

        /// <summary>
        /// Called from the TreeIcons constructor. Indexes come from the list's image count at each
        /// add, so the index comments below hold only if the list passed to Create starts empty,
        /// and reordering these lines shifts every later index.
        /// </summary>
        protected override void FillImageList()
        {
            // index 0: P
            AddImageList("NamesIcon", Resources.Personen_16);

            // index 1: Nachn.
            AddImageList("LastNamesIcon", Resources.Schlagwort_16);

            // index 2: Fam.
            AddImageList("FamiliesIcon", Resources.Family_16);

            // index 3: Wohns.
            AddImageList("DomicilesIcon", Resources.Location_16);

            // index 4: Gebust.
            AddImageList("BirthdaysIcon", Resources.Calendar_16);

            // index 5: Sternz.
            AddImageList("StarSignsIcon", Resources.Stern_16);

            // From here on come the keys SilhouetteIndex looks up, each person type with its
            // normal, dead and unknown variant.
            AddImageList("FemaleIcon", Resources.Frau_16);
            AddImageList("FemaleDeadIcon", Resources.FrauTot_16);
            AddImageList("FemaleUnknownIcon", Resources.FrauUnbekannt_16);
            AddImageList("MaleIcon", Resources.Mann_16);
            AddImageList("MaleDeadIcon", Resources.MannTot_16);
            AddImageList("MaleUnknownIcon", Resources.MannUnbekannt_16);
            AddImageList("GirlIcon", Resources.Maedchen_16);
            AddImageList("GirlDeadIcon", Resources.MaedchenTot_16);
            AddImageList("GirlUnknownIcon", Resources.MaedchenUnbekannt_16);
            AddImageList("BoyIcon", Resources.Junge_16);
            AddImageList("BoyDeadIcon", Resources.JungeTot_16);
            AddImageList("BoyUnknownIcon", Resources.JungeUnbekannt_16);
            AddImageList("FemaleSeniorIcon", Resources.Oma_16);
            AddImageList("FemaleSeniorDeadIcon", Resources.OmaTot_16);
            AddImageList("FemaleSeniorUnknownIcon", Resources.OmaUnbekannt_16);
            AddImageList("MaleSeniorIcon", Resources.Opa_16);
            AddImageList("MaleSeniorDeadIcon", Resources.OpaTot_16);
            AddImageList("MaleSeniorUnknownIcon", Resources.OpaUnbekannt_16);
            // Silhouette.NoPerson maps to this last key, index 24 on an empty list.
            AddImageList("PersonUnknownIcon", Resources.Nobody_16);
        }
    }
}
