using System;
using com.mivenia.family.service.navigation.hierarchies;

namespace com.mivenia.family.service.navigation
{
  /// <summary>
  /// Generic over the shown object and the section type. PersonTreeSection is one such section
  /// type.
  /// </summary>
  public interface ITreeNavigation<TObj, TSection>
  {
    /// <summary>
    /// The returned IDisposable marks a scope. Use it in a using block so the layout resumes when
    /// the scope ends.
    /// </summary>
    IDisposable SuspendLayout();

    /// <summary>
    /// Same scope pattern: the selection held at the start is kept while the returned object is not
    /// yet disposed.
    /// </summary>
    IDisposable KeepSelection();

    void ResourceLanguageChange();

    /// <summary>
    /// Wird aufgerufen, wenn ein repräsentierender Baum 
    /// und/oder eine Liste komplett gelöscht werden sollen
    /// </summary>
    void Clear();

    /// <summary>
    /// Extra menu entries for a single node. An empty array means no extra entries.
    /// </summary>
    HierarchyOptionItem[] AdditionalMenuItems(ITreeNode node);

    /// <summary>
    /// Zeigt das Objekt <paramref name="obj"/> im angegebenen Bereich an
    /// </summary>
    /// <param name="obj">Das Objekt, das angezeigt werden soll</param>
    /// <param name="section">Bereich, in dem das Objekt <paramref name="obj"/> anzuzeigen ist</param>
    /// <returns>true, wenn die Anzeige erfolgreich war, sonst false</returns>
    bool ShowObjectInSection(TObj obj, TSection section);

    /// <summary>
    /// Aktiviert das Objekt <paramref name="obj"/>
    /// </summary>
    /// <param name="obj">Objekt, das repräsentiert werden soll.</param>
    /// <returns>true, wenn das angegebene Objekt aktiviert werden konnte, sonst false</returns>
    bool ActivateObject(TObj obj);

    /// <summary>
    /// Liefert das aktuell im angegebenen Register gewählte Objekt zurück
    /// </summary>
    /// <param name="section">Bereich, von dem man das aktuell gewählte Objekt wissen möchte</param>
    /// <returns>Gewähltes Objekt oder null wenn kein Objekt selektiert wurde </returns>
    TObj ObjectSelectedInSection(TSection section);

    void RemoveObject(TObj obj);

    void RenameObject(TObj obj);

    void AddObject(TObj obj);

    /// <summary>
    /// Removes a whole section. RemoveObject removes a single object.
    /// </summary>
    void RemoveSection(TSection section);
  }
}
