/*
 * Builds a localized sentence that says how a person relates to a root person. It uses the
 * detailed relation text and picks a message by the person's gender.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person.relative
{
    internal class RoleOfPerson
    {
        private readonly IResourceManager m_resourceManager;
        private readonly IPerson m_person;
        private readonly IPerson m_rootPerson;

        public RoleOfPerson(
            IResourceManager resourceManager,
            IPerson person,
            IPerson rootPerson)
        {
            m_resourceManager = resourceManager;
            m_person = person;
            m_rootPerson = rootPerson;
        }

        public string Describe()
        {
            // Without a root person there is nothing to compare, so the result is an empty string.
            if (m_rootPerson != null)
            {
                // The `as` cast passes null when the person is not the concrete Person type.
                var relDesc = m_rootPerson.DescribRelationToPerson(m_person as com.mivenia.family.businessobjects.person.Person);
                string desc = relDesc != null ? relDesc.Detailed : string.Empty;
                // A missing or empty relation text gives the "not similar" message, filled with
                // the root person's name.
                if (string.IsNullOrEmpty(desc))
                    return m_resourceManager.GetMessage("tx.describ.not_similar", new object[1] { m_rootPerson.Name });
                // Male and Female each get their own message key; any other gender value falls
                // through to the neutral wording.
                switch (m_person.Geschlecht)
                {
                    case Gender.Male:
                        return m_resourceManager.GetMessage("tx.describ.masculine", new object[1] { desc });
                    case Gender.Female:
                        return m_resourceManager.GetMessage("tx.describ.feminine", new object[1] { desc });
                    default:
                        return m_resourceManager.GetMessage("tx.describ.neutral", new object[1] { desc });
                }
            }
            return string.Empty;
        }
    }
}
