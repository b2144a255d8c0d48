/*
 * Records a person's partner set as a text footprint and rebuilds the partner relationships from
 * such a footprint, with a data grid as the watched control. BuildFootprint writes one entry per
 * partner, holding the partner id and an active flag. RestoreFootprint parses the entries, adds
 * partners the person lacks and sets each one's active state. It then removes, on both sides,
 * every current partner not named in the footprint. SetPartnerData passes straight to the base
 * SetState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person.relative
{
    public class PartnerChangeState
        : PersonChangeState
    {
        private readonly IPersonService m_personService;
        private readonly DataGridView m_DataGrid;

        public PartnerChangeState(
            IPersonService personService,
            DataGridView dgv)
        {
            m_personService = personService;
            m_DataGrid = dgv;
        }

        public void SetPartnerData(
            bool initial,
            IPerson person)
        {
            SetState(
                initial,
                person);
        }

        public override Control WatchedControl => m_DataGrid;

        public override string TypeName => "A";

        public override string BuildFootprint(IPerson person)
        {
            StringBuilder sb = new StringBuilder();
            // A delimiter goes only before the second and later entries, so there is none at the
            // start or end.
            foreach (PartnerInformation pInf in person.GetPartnerInformations())
            {
                if (sb.Length > 0)
                    sb.Append(Constants.FOOTPRINT_DELIMITER);
                sb.Append(pInf.Partner.Id);
                sb.Append(Constants.FOOTPRINT_SUB_DELIMITER);
                sb.Append(pInf.IsActive ? Constants.FOOTPRINT_TRUE : Constants.FOOTPRINT_FALSE);
            }
            return sb.ToString();
        }

        public override void RestoreFootprint(
            IPerson person,
            string footprint)
        {
            // This snapshot of the current partners is trimmed as footprint entries match, so
            // whatever is left afterwards is a partner to drop.
            List<IPerson> partners = person.Relationships
                .Where(r => r.Role.Key == RoleOfRelationship.RoleKeyPartner)
                .Select(r => r.Relative)
                .ToList<IPerson>();

            // Empty pieces are skipped, and entries without exactly two non-empty parts are
            // ignored below.
            foreach (string item in footprint.Split(new char[] { ',' }).Where(s => !string.IsNullOrEmpty(s)))
            {
                string[] foot = item.Split(new char[] { ';' }).Where(s => !string.IsNullOrEmpty(s)).ToArray();
                if (foot.Length == 2)
                {
                    // A first part that is not a valid GUID makes the Guid constructor throw a
                    // FormatException.
                    IPerson partner = m_personService.GetPerson(new Guid(foot[0]));
                    // Any value other than FOOTPRINT_TRUE counts as inactive.
                    bool active = foot[1] == Constants.FOOTPRINT_TRUE;

                    // If the partner is not already a relative, it is added first, so
                    // SetActivePartner always has a relationship to work on.
                    if (partners.Remove(partner) == false)
                        person.AddRelative(
                            partner,
                            new PartnerBase(!active));

                    person.SetActivePartner(
                        partner,
                        active);
                }
            }

            // Links are removed in both directions so that neither person keeps a one-sided
            // partner entry or relationship.
            foreach (IPerson partner in partners)
            {
                person.RemovePartnerInfo(partner);
                partner.RemovePartnerInfo(person);
                person.RemoveRelative(partner.Id);
                partner.RemoveRelative(person.Id);
            }
        }
    }
}
