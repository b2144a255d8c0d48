/*
 * Joins the call names (Rufname) of the children passed to Announce into one string and shows
 * them, with the partner's name, in an info box when Display is called. Names build up across
 * Announce calls, so Display shows everything announced so far.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    internal class CommonChildren : ICommonChildren
    {
        private readonly IMessageService messageService;

        private readonly IResourceManager resourceManager;

        private readonly IPerson partner;

        /// <summary>
        /// Call names joined by a separator string; null until a child is announced, and never
        /// reset.
        /// </summary>
        private string commonChildren;

        public CommonChildren(IMessageService messageService, IResourceManager resourceManager, IPerson partner)
        {
            this.messageService = messageService;
            this.resourceManager = resourceManager;
            this.partner = partner;
        }

        /// <summary>
        /// Appends to any earlier names rather than replacing them: children A then B give "A",
        /// then "A" plus the separator plus "B". An empty sequence leaves the string unchanged.
        /// </summary>
        public void Announce(IEnumerable<IPerson> children)
        {
            foreach (IPerson item in children)
            {
                IPerson current = item;
                if (string.IsNullOrEmpty(commonChildren))
                    commonChildren = current.Rufname;
                else
                    commonChildren = commonChildren + dallaNorRessource.hg.hqn(27591) + current.Rufname;
            }
        }

        public void Display()
        {
            // A label chosen by the partner's gender (Male or anything else), the partner's Name
            // and the joined names go into the message; the names are null if nothing was
            // announced.
            messageService.ShowInfoBoxPlain(resourceManager.GetLabel(dallaNorRessource.hg.hqn(64210)), resourceManager.GetMessage(dallaNorRessource.hg.hqn(64196),
                (partner.Geschlecht == Gender.Male
                    ? resourceManager.GetLabel(dallaNorRessource.hg.hqn(64390))
                    : resourceManager.GetLabel(dallaNorRessource.hg.hqn(64396))), partner.Name, commonChildren));
        }
    }
}
