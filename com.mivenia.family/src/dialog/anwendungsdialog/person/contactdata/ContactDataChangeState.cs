/*
 * Tracks undo and redo for a person's contact data in the grid by turning contacts into XML
 * snapshots of the form <contact_data><contact type valid display/>…</contact_data>.
 * BuildFootprint snapshots the person's contacts. Each DirtyChanged event of the grid snapshots
 * the rows being edited and passes them to SetContent as a non-initial state. RestoreFootprint
 * parses a snapshot back into contacts, replaces the contact list and refreshes the grid. Every
 * build shares the _doc field, which GetXmlArchitecture replaces at its start.
 */
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace com.mivenia.family.dialog.anwendungsdialog.person.contactdata
{
    /// <summary>
    /// Watched control: ContactDataGridView
    /// </summary>
    public class ContactDataChangeState : PersonChangeState
    {
        private readonly ContactDataGridView _contactGrid;
        /// <summary>
        /// Document being built or parsed. Elements and attributes are created from it, so
        /// GetXmlArchitecture must run before AppendContact in each build.
        /// </summary>
        private XmlDocument _doc;

        public ContactDataChangeState(ContactDataGridView grid)
        {
            _contactGrid = grid;
            _contactGrid.DirtyChanged += _contactGrid_DirtyChanged;
        }

        private void _contactGrid_DirtyChanged(object sender, EventArgs e)
        {
            SetContent(false, BuildContent());
        }

        public void SetContactData(bool initial, IPerson person) => SetState(initial, person);

        public override Control WatchedControl => _contactGrid;

        public override string TypeName => "contact_data_changed";

        public override string BuildFootprint(IPerson person)
        {
            XmlNode root = GetXmlArchitecture();
            foreach (IContact contact in person.ContactData)
                AppendContact(root, contact);

            return _doc.InnerXml;
        }

        public override void RestoreFootprint(IPerson person, string footprint)
        {
            // Discards any open cell edit before the bound list is replaced.
            _contactGrid.CancelEdit();

            _doc = new XmlDocument();
            _doc.LoadXml(footprint);

            // The list of the Person property is cleared and refilled in place, and the
            // CurrencyManager refresh below makes the grid redraw from it.
            Person.ContactData.Clear();
            GetContactList(_doc.DocumentElement).ForEach(c => Person.ContactData.Add(c));

            CurrencyManager cm = _contactGrid.BindingContext[_contactGrid.DataSource] as CurrencyManager;
            if (cm != null)
                cm.Refresh();
        }

        private string BuildContent()
        {
            XmlNode root = GetXmlArchitecture();
            foreach (IContact contact in _contactGrid.BuildContent())
                AppendContact(root, contact);

            return _doc.InnerXml;
        }

        private XmlNode GetXmlArchitecture()
        {
            _doc = new XmlDocument();

            XmlDeclaration declaration = _doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = _doc.DocumentElement;
            // A new document has no DocumentElement, so root is null here and InsertBefore appends
            // the declaration as the first node, ahead of the root element added next.
            _doc.InsertBefore(declaration, root);

            XmlNode result = _doc.CreateElement(string.Empty, "contact_data", string.Empty);
            _doc.AppendChild(result);

            return result;
        }

        private List<IContact> GetContactList(XmlNode xmlContacts)
        {
            List<IContact> contacts = new List<IContact>();
            foreach (XmlNode xmlContact in xmlContacts.ChildNodes)
                contacts.Add(CreateContactFromAttributes(xmlContact.Attributes));

            return contacts;
        }

        private IContact CreateContactFromAttributes(XmlAttributeCollection xmlContact)
        {
            // Missing attributes keep these defaults and unknown attribute names are ignored; an
            // unknown type name makes Enum.Parse throw.
            TypeOfContact type = TypeOfContact.LandlinePhone;
            bool valid = false;
            string display = string.Empty;

            foreach (XmlAttribute attribute in xmlContact)
                switch (attribute.Name)
                {
                    case "type":
                        type = (TypeOfContact)Enum.Parse(typeof(TypeOfContact), attribute.Value);
                        break;

                    case "valid":
                        // Only the exact text "true" counts, which matches what AppendContact
                        // writes.
                        valid = attribute.Value == "true";
                        break;

                    case "display":
                        display = attribute.Value;
                        break;
                }

            IContact contact = Contact.Create(type, display);
            contact.Valid = valid;

            return contact;
        }

        private void AppendContact(XmlNode xmlContacts, IContact contact)
        {
            XmlElement nContact = _doc.CreateElement(string.Empty, "contact", string.Empty);
            xmlContacts.AppendChild(nContact);

            SetXmlAttributes(nContact, "type", contact.Type.ToString());
            SetXmlAttributes(nContact, "valid", contact.Valid ? "true" : "false");
            SetXmlAttributes(nContact, "display", contact.Display);
        }

        private void SetXmlAttributes(XmlNode xmlNode, string name, string value)
        {
            XmlAttribute xmlAttribute = _doc.CreateAttribute(string.Empty, name, string.Empty);
            xmlAttribute.Value = value;
            // Attributes is null only for non-element nodes; the contact elements passed in by
            // AppendContact always have it.
            if (xmlNode.Attributes != null)
                xmlNode.Attributes.Append(xmlAttribute);
        }
    }
}
