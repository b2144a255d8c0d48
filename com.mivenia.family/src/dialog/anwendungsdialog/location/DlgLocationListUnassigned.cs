using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    /// <summary>
    /// The location list of the locations that no person uses (the location admin page's
    /// "Nicht zugeordnete Orte").
    /// </summary>
    public class DlgLocationListUnassigned : DlgLocationList
    {
        protected override IEnumerable<Location> ListedLocations
        {
            get
            {
                var personService = GetService<IPersonService>();
                return base.ListedLocations.Where(l => !personService.LocationInUse(l));
            }
        }
    }
}
