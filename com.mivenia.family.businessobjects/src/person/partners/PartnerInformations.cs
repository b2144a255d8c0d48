/*
 * Keeps one person's partner records, one PartnerInformation per partner, and switches one off
 * whenever more than one is active. Activation runs through SetActivePartner, which mirrors the
 * change onto the partner's own records by calling the partner's SetActivePartner. The static
 * NoRecursion guard ends that back-and-forth. AddInfo and activation both call
 * EnsureNoMoreThanOneActive. UpdateInfo can activate a partner whose start date is the newest. The
 * record list is serialized as a single "Infos" node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.framework.common;
using com.mivenia.framework.common.nesting;
using com.mivenia.framework.common.serializing;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;

using InfoList = System.Collections.Generic.List<com.mivenia.family.businessobjects.person.verwandschaft.partner.PartnerInformation>;

namespace com.mivenia.family.businessobjects.person.partners
{
    internal class PartnerInformations : SerializableObject
    {
        /// <summary>
        /// Shared by every instance, so a call entered through one person's records is visible to
        /// the mirrored call made on the partner's records.
        /// </summary>
        private static readonly NoRecursionPair<IPerson> NoRecursion = new NoRecursionPair<IPerson>();

        private readonly InfoList _infos = new InfoList();

        public IEnumerable<PartnerInformation> GetPartnerInformations()
        {
            return _infos;
        }

        /// <summary>
        /// This method and IsInactivPartner both return false for a partner without a record here,
        /// so one is not the negation of the other.
        /// </summary>
        public bool IsActivPartner(IPerson partner)
        {
            var i = _infos.FirstOrDefault(pi => pi.Partner == partner);
            return i != null && i.IsActive;
        }

        public bool IsInactivPartner(IPerson partner)
        {
            var i = _infos.FirstOrDefault(pi => pi.Partner == partner);
            return i != null && !i.IsActive;
        }

        public void SetActivePartner(IPerson ego, IPerson partner, bool activate)
        {
            bool executeMethod;
            using (NoRecursion.EnterFor(ego, partner, out executeMethod))
            {
                // The guard reports through executeMethod whether to proceed. Returning when it is
                // false ends the mirrored calls between ego and partner.
                if (!executeMethod)
                {
                    return;
                }
                var pi = _infos.FirstOrDefault(i => i.Partner == partner);
                if (pi == null)
                {
                    return;
                }

                if (activate)
                {
                    pi.Activate();
                    EnsureNoMoreThanOneActive(ego, partner);
                    // The partner is called only when its current active partner differs from ego,
                    // so an already consistent pair triggers no further call.
                    if (ActivePartnerOf(partner) != ego)
                    {
                        partner.SetActivePartner(ego, true);
                    }
                }
                else
                {
                    pi.Deactivate();
                    if (ActivePartnerOf(partner) == ego)
                    {
                        partner.SetActivePartner(ego, false);
                    }
                }
            }
        }

        public void AddInfo(IPerson ego, PartnerInformation partnerInformation)
        {
            var partner = partnerInformation.Partner;
            if (_infos.Any(pi => pi.Partner == partner))
            {
                // Rejecting duplicates keeps at most one record per partner. RemoveInfo's
                // RemoveAll therefore removes at most one record.
                throw new ArgumentException($"Must not add same partner twice!");
            }

            _infos.Add(partnerInformation);
            // If the added record is already active, two records can be active now; this switches
            // one of them off.
            EnsureNoMoreThanOneActive(ego, partner);
        }

        public bool TryGetDateOfActivePartnership(out IEventTime latestPartnerDate)
        {
            // OrderBy on the bool puts inactive records first and keeps list order, so
            // LastOrDefault yields the last active record. If none is active, it yields the last
            // inactive one. False comes only from an empty list.
            var pi = _infos.OrderBy(i => i.IsActive).LastOrDefault();
            latestPartnerDate = pi?.Date ?? EventTime.Empty;
            return pi != null;
        }

        public bool UpdateInfo(IPerson ego, IPerson partner, IEventTime startDate)
        {
            var info = _infos.FirstOrDefault(pi => pi.Partner == partner);
            if (info == null)
            {
                return false;
            }

            // Another partner's active record with a later date blocks activation. MoreRecentThan
            // is false when either date lacks a value, so undated records never block. Example: an
            // active record dated 1990 blocks a startDate of 1985 but not one of 1995.
            var laterActivePartnershipIsPresent = _infos.Any(i => i.Partner != partner && i.IsActive && MoreRecentThan(i.Date, startDate));

            if (info.Update(startDate) && !laterActivePartnershipIsPresent)
            {
                // Activation also requires the partner to have no partnership, or one that
                // CompareTo places no later than startDate. The method returns true whenever the
                // record exists, whether or not anything was activated.
                if (!partner.TryGetDateOfActivePartnership(out var partnerDate) || partnerDate.CompareTo(startDate) <= 0)
                {
                    ego.SetActivePartner(partner, true);
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the record without changing active flags on either side; false means the partner
        /// had no record.
        /// </summary>
        public bool RemoveInfo(IPerson partner)
        {
            if (_infos.All(pi => pi.Partner != partner))
            {
                return false;
            }
            _infos.RemoveAll(pi => pi.Partner == partner);
            return true;
        }

        public int NumberOfActivePartners()
        {
            return _infos.Count(pi => pi.IsActive);
        }

        public static IPerson ActivePartnerOf(IPerson person)
        {
            // Reads the given person's own records, so it can inspect the other side of a
            // partnership. With several active records the last one wins, and null means none is
            // active.
            var pi = person.GetPartnerInformations().LastOrDefault(i => i.IsActive);
            return pi?.Partner;
        }

        private static bool MoreRecentThan(IEventTime left, IEventTime right)
        {
            if (!left.HasValue || !right.HasValue)
            {
                return false;
            }
            return left.LaterThan(right);
        }

        private void EnsureNoMoreThanOneActive(IPerson ego, IPerson newPartner)
        {
            var activeInfos = _infos.Where(i => i.IsActive).ToArray();
            if (activeInfos.Length <= 1)
            {
                return;
            }

            // Sorts by TechnicalDate string in ascending order, and the record with the smallest
            // technical date is switched off through ego. Only one record is deactivated per call.
            var latestActiveInfo = activeInfos.OrderBy(PartnerOrder).FirstOrDefault();
            if (latestActiveInfo != null)
            {
                ego.SetActivePartner(latestActiveInfo.Partner, false);
            }

            string PartnerOrder(PartnerInformation information)
            {
                string order = information.Date.TechnicalDate;
                bool isNewPartner = information.Partner == newPartner;
                // A new partner with an empty technical date sorts as the current time, so it
                // outlasts older dated partners. Any other empty date sorts as the empty string,
                // ahead of all dated records.
                return string.IsNullOrEmpty(order) && isNewPartner ? EventTime.Now.TechnicalDate : order;
            }
        }

        #region implementation of SerializableObject

        public override ObjectVersion Version => new ObjectVersion("1.0.0");

        public override IEnumerable<IAttribute> Attributes
        {
            get { yield break; }
        }

        public override IEnumerable<ISerializable> Nodes
        {
            get { yield return new SerializableList<PartnerInformation>("Infos", _infos, false); }
        }

        public override ISerializable CreateFor(string nodeName)
        {
            if (nodeName == "Infos")
            {
                // The factory creates blank PartnerInformation objects, which the serialized data
                // fills into _infos; any other node name throws.
                return new SerializableList<PartnerInformation>(nodeName, _infos, _ => new PartnerInformation(), false);
            }

            throw new ArgumentException($"nodeName=<{nodeName}> unknown for {GetType().Name}");
        }

        #endregion
    }
}
