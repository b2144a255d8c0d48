/*
 * Recent items list with a settable maximum, the most recent entry, menu items, promotion to most
 * recent, removal, index lookup, loading from the registry and a suitability check.
 */
namespace com.mivenia.framework.gui.dialog.interfaces
{
    public interface IRecentItems
    {
        int MaxEntries
        {
            get;
            set;
        }

        string MostRecent
        {
            get;
        }

        object[] GetMenuItems();

        void MakeMostRecent(string item);

        void Remove( string item);

        int IndexOfItem( string item );

        void LoadFromRegistry();

        bool ItemSuitable(string item);
    }
}
