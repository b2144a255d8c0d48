/*
 * Helpers that let grid rows in the user interface reach the Relationship behind them and switch a
 * partnership on or off.
 */
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;

namespace com.mivenia.family.businessobjects.person.verwandschaft
{
    public static class RelationshipHelper
    {
        /// <summary>
        /// A row may be bound directly to a Relationship or to a PartnerRelationship that wraps
        /// one; anything else, or a null row, gives null.
        /// </summary>
        public static Relationship Relationship(this DataGridViewRow row)
        {
            var relationship = row?.DataBoundItem as Relationship;
            if(relationship != null)
                return relationship;

            var partnerRelationship = row?.DataBoundItem as PartnerRelationship;
            return partnerRelationship?.Relationship;
        }

        /// <summary>
        /// Returns false and changes nothing when ego or the row's relationship is missing;
        /// otherwise it updates the ego's active partner and repaints the grid.
        /// </summary>
        public static bool ActivatePartnership(this DataGridViewRow row, IPerson ego, bool activate, DataGridView dgv)
        {
            var relationship = row.Relationship();
            if(ego == null || relationship == null)
                return false;

            ego.SetActivePartner(relationship.Relative, activate);

            dgv.Update();
            dgv.Refresh();

            return true;
        }
    }
}
