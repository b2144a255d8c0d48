/*
 * Engagement event: a PromiseOfPartnership whose remark falls back to a text built from both
 * partners' names when no remark is stored.
 */
namespace com.mivenia.family.businessobjects.person.ereignis
{
    public class Engagement : PromiseOfPartnership
    {
        #region constructors

        public Engagement(IEventTime startDate, string location, string remark)
            : base(startDate, location, remark)
        {
        }

        public Engagement(IPersonEvent relatedEvent, string remark)
            : base(relatedEvent, remark)
        {
        }
        
        public Engagement()
        {
        }

        #endregion

        #region accessors

        public override EventType EventType => EventType.Engagement;

        public override string Bemerkung
        {
            get
            {
                if(!string.IsNullOrEmpty(base.Bemerkung))
                {
                    return base.Bemerkung;
                }
                // The text is derived only when both partners are set: partners named A and B give
                // "A oo B". If either partner is missing, the result is empty.
                if (MalePartner != null && FemalePartner != null)
                {
                    return MalePartner.Name + " oo " + FemalePartner.Name;
                }
                return string.Empty;
            }
            set => base.Bemerkung = value;
        }

        #endregion

        public override IPersonEvent CreateOppositeEvent()
        {
            // Passes the Bemerkung getter, so a derived "A oo B" text becomes an explicitly stored
            // remark on the opposite event. The same partner objects are assigned to it.
            return new Engagement(this, Bemerkung)
            {
                MalePartner = MalePartner,
                FemalePartner = FemalePartner
            };
        }
    }
}
