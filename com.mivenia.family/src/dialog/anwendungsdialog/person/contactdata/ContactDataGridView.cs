using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.gui.grid;

using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace com.mivenia.family.dialog.anwendungsdialog.person.contactdata
{
    /// <summary>
    /// A person's contacts as the grid shows and edits them, described by the properties of IContact: Mono's
    /// grid reads every row with the properties of the first row's class otherwise (a phone number's on an
    /// e-mail address).
    /// </summary>
    public class ContactDataList : BindingList<IContact>, ITypedList
    {
        public ContactDataList(IList<IContact> contacts) : base(contacts)
        {
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return TypeDescriptor.GetProperties(typeof(IContact));
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(IContact).Name;
        }
    }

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
