/*
 * Extension methods on IPerson that link and unlink partners. ActivateNew adds partner data and
 * the relative link only when UpdatePartnerInfo returns false, and then calls SetActivePartner on
 * the partner unless the partner is already Ego's active partner.
 */
namespace com.mivenia.family.businessobjects.person.partners
{
    internal static class PartnerActivation
    {
        public static void ActivateNew(this interfaces.IPerson ego, interfaces.IPerson partner, ereignis.IEventTime startDate)
        {
            if (!ego.UpdatePartnerInfo(partner, startDate))
            {
                ego.AddPartnerInfo(new verwandschaft.partner.PartnerInformation(partner, startDate));
                // SetDate writes the start date into the PartnerContext created here, and
                // AddRelative runs before the using block disposes that context.
                using (verwandschaft.partner.PartnerContext.Create())
                {
                    verwandschaft.partner.PartnerContext.SetDate(startDate);
                    ego.AddRelative(partner, verwandschaft.partner.PartnerBase.PartnerObjekt);
                }
                if (PartnerInformations.ActivePartnerOf(ego) != partner)
                {
                    partner.SetActivePartner(ego, false);
                }
            }
        }

        public static bool Remove(this interfaces.IPerson ego, interfaces.IPerson partner)
        {
            // A null partner gives false. A person who is not a partner counts as removed and
            // gives true. Otherwise the result of RemoveRelative is returned.
            return partner != null && (!ego.IsPartnerOf(partner) || ego.RemoveRelative(partner));
        }
    }
}
