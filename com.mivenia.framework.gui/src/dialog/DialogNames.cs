using System.ComponentModel;

namespace com.mivenia.framework.gui.dialog {
    /// <summary>
    /// Stellt alle DialogNames zur Verfügung.
    /// </summary>
    public class DialogNames {
        /// <summary>
        /// Zum "Dialog" Diagnose wechseln
        /// </summary>
        public const string Diagnose = "Diagnose";
        /// <summary>
        /// Zum "Dialog" Patient wechseln
        /// </summary>
        public const string Person = "Person";
        /// <summary>
        /// Zum "Dialog" Ort wechseln
        /// </summary>
        public const string Location = "Ort";

        /// <summary>
        /// All existing Dialog Names
        /// </summary>
        [TypeConverter(typeof(DialogNamesTypeConverter))]
        public enum DialogName {
            /// <summary>
            /// DialogNamesTypeConverter converts only Diagnose to text. Converting Person to text
            /// throws FormatException.
            /// </summary>
            Diagnose,
            Person
        }
    }
}
