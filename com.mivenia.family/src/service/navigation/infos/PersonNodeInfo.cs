/*
 * Builds a node for one person. The key is the person's serialized id and the display text is the
 * person's name. The tooltip is the person service's tooltip text inserted into a caller-supplied
 * template, and the icon is chosen from the person's silhouette. Tag points back to this node
 * info, so code holding only the tag can reach Person and ToolTipTemplate.
 */
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.service.navigation.infos
{
  using dialog.anwendungsdialog.navigation;

  internal class PersonNodeInfo : INodeInfo
  {
    #region public constructors

    /// <summary>
    /// person must be a SerializableObject at run time, or the cast for the key throws
    /// InvalidCastException; toolTipTemplate is a format string whose {0} receives the service's
    /// tooltip text.
    /// </summary>
    public PersonNodeInfo(IPersonService personService, IPerson person, string toolTipTemplate)
    {
      this.Person = person;
      this.ToolTipTemplate = toolTipTemplate;
      // Keying by id keeps two persons of the same name apart while they still show the same text.
      this.Key = ((SerializableObject)person).Id.ToString();
      this.Display = person.Name;
      this.IsTranslatable = false;
      this.ToolTip = string.Format(toolTipTemplate, personService.TooltipForPerson(person));
      this.ImageIndex = PersonTreeIcons.SilhouetteIndex(person.Silhouette);
      // Tag is the info object itself rather than the person, which gives access to both the
      // person and the template.
      this.Tag = this;
      this.NodeComparer = new comparer.TextNodeComparer();
    }

    #endregion public constructors

    #region public properties

    public IPerson Person { get; private set; }

    public string ToolTipTemplate { get; private set; }

    #endregion public properties

    #region INodeInfo members

    public string Key { get; private set; }

    public string Display { get; private set; }

    public bool IsTranslatable { get; private set; }

    public string ToolTip { get; private set; }

    public int ImageIndex { get; private set; }

    public object Tag { get; private set; }

    public comparer.INodeComparer NodeComparer { get; private set; }

    #endregion INodeInfo members
  }
}
