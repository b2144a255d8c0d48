/*
 * Holds the inputs and dialog outcome of a radius search in public fields, with no behaviour.
 */
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    public class RadiusSearch
    {
        public DialogResult Result;

        public uint CountImages;
        
        public object[] Arguments;

        public string Query;

        public Distance Radius;
    }
}
