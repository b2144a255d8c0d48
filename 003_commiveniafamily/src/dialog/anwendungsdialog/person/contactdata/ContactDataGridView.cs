using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.gui.grid;

using System;
using System.Collections.Generic;


namespace com.mivenia.family.dialog.anwendungsdialog.person.contactdata
{
    public class ContactDataGridView : CheckDirtyDataGridView<IContact>
    {
        protected override IEnumerable<CellConverter> CellConverters()
        {
            // A null or undefined type value falls back to Phone.
            yield return new CellConverter("type", val => val != null && Enum.IsDefined(typeof(TypeOfContact), val)
                ? (TypeOfContact)Enum.Parse(typeof(TypeOfContact), val.ToString())
                : TypeOfContact.LandlinePhone);

            // Non-bool values, including null, become false.
            yield return new CellConverter("valid", val => val as bool? ?? false);

            yield return new CellConverter("display", val => val?.ToString() ?? string.Empty);
        }

        /// <summary>
        /// Relies on the converters above, so every key is present with the type cast here.
        /// </summary>
        protected override IContact BuildEntity(IDictionary<string, object> properties)
        {
            TypeOfContact type = (TypeOfContact)properties["type"];
            bool valid = (bool)properties["valid"];
            string display = (string)properties["display"];

            IContact contact = Contact.Create(type, display);
            contact.Valid = valid;
            return contact;
        }
    }
}
