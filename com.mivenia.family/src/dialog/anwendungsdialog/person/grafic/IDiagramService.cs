using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.person.grafic;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// The family-tree graphic as the other dialogs reach it: persons and their relatives are added, zoomed and laid out.
    /// </summary>
    public interface IDiagramService : IDialogService
    {
        int NumberShownPersons { get; }

        void Clear(bool init);

        void ShowPerson(IPerson person);

        void ShowParentsOfLastAddedPerson();

        void ShowAncestorsOfLastAddedPerson();

        void ShowParentsAndSiblingsOfLastAddedPerson();

        void ShowPartnerOfLastAddedPerson();

        void ShowChildrenOfLastAddedPerson();

        void ShowPartnerAndChildrenOfLastAddedPerson();

        void ShowFriendsOfLastAddedPerson();

        void ShowDescendantsOfLastAddedPerson();

        void ZoomAll();

        void SwitchToOrientation(DlgGrafik.Orientierung orientierung);
    }
}
