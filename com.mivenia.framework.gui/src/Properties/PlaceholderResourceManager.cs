using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace com.mivenia.framework.gui.Properties
{
    /// <summary>
    /// Ressourcen der Formulare; fehlt ein Bild, kommt ein leerer Platzhalter (bei Icons keiner, das
    /// Formular behält dann sein Standard-Icon).
    /// </summary>
    public class PlaceholderResourceManager : ComponentResourceManager
    {
        public PlaceholderResourceManager(Type t) : base(t)
        {
        }

        public override object GetObject(string name)
        {
            return GetObject(name, null);
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            try
            {
                return base.GetObject(name, culture);
            }
            catch (MissingManifestResourceException)
            {
                return name.EndsWith("Icon", StringComparison.Ordinal) ? null : new Bitmap(16, 16);
            }
        }
    }
}
