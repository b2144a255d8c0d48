using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person.addresses
{
    /// <summary>
    /// Image lookup for an address: the picture database keeps its pictures by person and event,
    /// not by address, so it is never offered and an address picture comes from the file system.
    /// </summary>
    internal class LookupAddressImages : ILookupImages
    {
        public LookupAddressImages(IImageProvider address, IMessageService messageService)
        {
        }

        public string SelectImage() => string.Empty;

        public bool Relevance() => false;

        public bool Any() => false;
    }
}
