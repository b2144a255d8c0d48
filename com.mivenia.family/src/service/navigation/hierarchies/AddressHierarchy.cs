/*
 * Groups people under a location tree whose levels, such as country then postcode then street,
 * depend on a selectable option. Register keeps a list of people for each location and
 * PersonsAtAddress reads it. CanBeDisplayed decides whether a location fits the current option,
 * and GetNodeInfos gives the level labels of its path. HierarchyOptionItems offers every option to
 * a menu with SelectOption as the callback. Choosing a different option clears the navigation's
 * Locations section and hands every registered person-location pair back to the navigation. Each
 * address part is taken from the user-entered field first and from the geocoded value second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.service.navigation.hierarchies
{
    /// <summary>
    /// Menu entry for one hierarchy choice. It holds the label, whether that choice is active, the
    /// option value as object, and the callback to invoke with that value; the setters are private,
    /// so only the constructor fills them.
    /// </summary>
    public class HierarchyOptionItem
    {
        public HierarchyOptionItem(string display, bool isChecked, object hierarchyOption, Action<object> handler)
        {
            Display = display;
            Checked = isChecked;
            HierarchyOption = hierarchyOption;
            OnOptionChange = handler;
        }

        public string Display { get; private set; }
        public bool Checked { get; private set; }
        public object HierarchyOption { get; private set; }
        public Action<object> OnOptionChange { get; private set; }
    }

    internal class AddressHierarchy : IHierarchy
    {
        /// <summary>
        /// This field is static, so the resource manager is fetched once from the application's
        /// root services and shared by every instance; GetAllOptionEntry reads its labels from it.
        /// </summary>
        protected static IResourceManager resourceManager = Application.Instanz.GetRootService<IResourceManager>();
        private readonly PersonNavigation personNavigation;

        public AddressHierarchy(PersonNavigation personNavigation)
        {
            this.personNavigation = personNavigation;
        }

        /// <summary>
        /// Both dictionaries are keyed by location Id, and Register and Clear add and remove their
        /// entries together, so a key in one implies a key in the other.
        /// </summary>
        private readonly IDictionary<Guid, Location> addresses = new Dictionary<Guid, Location>();
        private readonly IDictionary<Guid, IList<IPerson>> addressPersonAssignment = new Dictionary<Guid, IList<IPerson>>();
        /// <summary>
        /// Current level layout; it starts as country, postcode, street and changes only through
        /// SelectOption.
        /// </summary>
        private HierarchyOption Option = HierarchyOption.CountryPostcodeAddress;

        public bool CanBeDisplayed(Location address)
        {
            // A location qualifies only when every part the current option turns into a level is
            // non-empty, so its path from GetNodeInfos has no blank level. For example, under
            // CountryPostcode a location with a country but neither a PostCode nor a geocoded
            // postal code returns false.
            switch (Option)
            {
                case HierarchyOption.Country:
                    return StringHelper.NotEmpty(GetCountry(address));
                case HierarchyOption.CountryRegion:
                    return StringHelper.NotEmpty(GetCountry(address)) && StringHelper.NotEmpty(GetRegion(address));
                case HierarchyOption.CountryLocality:
                    return StringHelper.NotEmpty(GetCountry(address)) && StringHelper.NotEmpty(GetLocality(address));
                case HierarchyOption.CountryLocalityAddress:
                    return StringHelper.NotEmpty(GetCountry(address)) && StringHelper.NotEmpty(GetLocality(address)) && StringHelper.NotEmpty(GetPlace(address));
                case HierarchyOption.CountryPostcode:
                    return StringHelper.NotEmpty(GetCountry(address)) && StringHelper.NotEmpty(GetPostalCode(address));
                case HierarchyOption.CountryPostcodeAddress:
                    return StringHelper.NotEmpty(GetCountry(address)) && StringHelper.NotEmpty(GetPostalCode(address)) && StringHelper.NotEmpty(GetPlace(address));
                case HierarchyOption.CountryLocalityPostcodeAddress:
                // Both four-level options need the same four parts; they differ only in the order
                // GetNodeInfos yields them.
                case HierarchyOption.CountryPostcodeLocalityAddress:
                    return StringHelper.NotEmpty(GetCountry(address)) && StringHelper.NotEmpty(GetLocality(address)) && StringHelper.NotEmpty(GetPostalCode(address)) && StringHelper.NotEmpty(GetPlace(address));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void Register(bool register, IPerson person, Location address)
        {
            if (register)
            {
                // The first person for a location creates both the lookup entry and an empty
                // person list.
                if (!addresses.ContainsKey(address.Id))
                {
                    addresses[address.Id] = address;
                    addressPersonAssignment[address.Id] = new List<IPerson>();
                }

                // A person who is already assigned is not added again, so a repeated registration
                // changes nothing.
                if (!addressPersonAssignment[address.Id].Contains(person))
                {
                    addressPersonAssignment[address.Id].Add(person);
                }
            }
            else
            {
                // Unregistering from a location that was never registered does nothing.
                if (addresses.ContainsKey(address.Id))
                {
                    addressPersonAssignment[address.Id].Remove(person);

                    // When the last person leaves, the location is dropped entirely, so
                    // SelectOption no longer replays it.
                    if (!addressPersonAssignment[address.Id].Any())
                    {
                        addresses.Remove(address.Id);
                        addressPersonAssignment.Remove(address.Id);
                    }
                }
            }
        }

        public IEnumerable<IPerson> PersonsAtAddress(Location address)
        {
            // A known location returns its stored list itself; an unknown one gets an empty array
            // rather than an exception.
            var result = addressPersonAssignment.TryGetValue(address.Id, out var correspondErgebnis)
                ? correspondErgebnis
                : new IPerson[0];
            return result;
        }

        public void Clear()
        {
            this.addresses.Clear();
            this.addressPersonAssignment.Clear();
        }

        public IEnumerable<INodeInfo> GetNodeInfos(Location address)
        {
            // This is an iterator, so the switch, the part lookups and the default exception run
            // only when the caller enumerates the result. Levels come from top to bottom; under
            // CountryPostcodeLocalityAddress a location yields country, postal code, locality and
            // street, in that order.
            switch (Option)
            {
                case HierarchyOption.Country:
                    yield return new DomicilesNodeInfo(GetCountry(address));
                    break;

                case HierarchyOption.CountryRegion:
                    yield return new DomicilesNodeInfo(GetCountry(address));
                    yield return new DomicilesNodeInfo(GetRegion(address));
                    break;

                case HierarchyOption.CountryLocality:
                    yield return new DomicilesNodeInfo(GetCountry(address));
                    yield return new DomicilesNodeInfo(GetLocality(address));
                    break;

                case HierarchyOption.CountryLocalityAddress:
                    yield return new DomicilesNodeInfo(GetCountry(address));
                    yield return new DomicilesNodeInfo(GetLocality(address));
                    yield return new DomicilesNodeInfo(GetPlace(address));
                    break;

                case HierarchyOption.CountryLocalityPostcodeAddress:
                    yield return new DomicilesNodeInfo(GetCountry(address));
                    yield return new DomicilesNodeInfo(GetLocality(address));
                    yield return new DomicilesNodeInfo(GetPostalCode(address));
                    yield return new DomicilesNodeInfo(GetPlace(address));
                    break;

                case HierarchyOption.CountryPostcode:
                    yield return new DomicilesNodeInfo(GetCountry(address));
                    yield return new DomicilesNodeInfo(GetPostalCode(address));
                    break;

                case HierarchyOption.CountryPostcodeAddress:
                    yield return new DomicilesNodeInfo(GetCountry(address));
                    yield return new DomicilesNodeInfo(GetPostalCode(address));
                    yield return new DomicilesNodeInfo(GetPlace(address));
                    break;

                case HierarchyOption.CountryPostcodeLocalityAddress:
                    yield return new DomicilesNodeInfo(GetCountry(address));
                    yield return new DomicilesNodeInfo(GetPostalCode(address));
                    yield return new DomicilesNodeInfo(GetLocality(address));
                    yield return new DomicilesNodeInfo(GetPlace(address));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public HierarchyOptionItem[] HierarchyOptionItems()
        {
            var options = new List<HierarchyOptionItem>();
            // Enum.GetValues returns the members in ascending value order, which here is
            // declaration order. Exactly one item is checked, the one equal to the current Option.
            foreach (HierarchyOption option in Enum.GetValues(typeof(HierarchyOption)))
            {
                // Every item gets SelectOption as its handler, so invoking OnOptionChange with the
                // item's HierarchyOption switches this hierarchy to that option.
                var optionItem = new HierarchyOptionItem(GetAllOptionEntry(option), option == Option, option, SelectOption);
                options.Add(optionItem);
            }

            return options.ToArray();
        }

        private static string GetAllOptionEntry(HierarchyOption option)
        {
            // Each option maps to a fixed resource key; a new enum member needs a case here, or
            // building the menu throws.
            switch (option)
            {
                case HierarchyOption.Country:
                    return resourceManager.GetLabel("country_");
                case HierarchyOption.CountryRegion:
                    return resourceManager.GetLabel("countryRegion");
                case HierarchyOption.CountryLocality:
                    return resourceManager.GetLabel("countryLocality");
                case HierarchyOption.CountryLocalityAddress:
                    return resourceManager.GetLabel("countryLocalityAddress");
                case HierarchyOption.CountryLocalityPostcodeAddress:
                    return resourceManager.GetLabel("countryLocalityPostcodeAddress");
                case HierarchyOption.CountryPostcode:
                    return resourceManager.GetLabel("countryPostcode");
                case HierarchyOption.CountryPostcodeAddress:
                    return resourceManager.GetLabel("countryPostcodeAddress");
                case HierarchyOption.CountryPostcodeLocalityAddress:
                    return resourceManager.GetLabel("countryPostcodeLocalityAddress");
                default:
                    throw new ArgumentOutOfRangeException(nameof(option));
            }
        }

        private void SelectOption(object option)
        {
            // Selection is kept and layout is suspended during the rebuild; both disposables end
            // with the block, including on the early return below.
            using (personNavigation.KeepSelection())
            using (personNavigation.SuspendLayout())
            {
                HierarchyOption newOption = (HierarchyOption)option;
                // Choosing the option that is already active returns without touching the tree.
                if (newOption == Option || personNavigation == null)
                {
                    return;
                }

                Option = newOption;
                // The Locations section is cleared first, and then each stored pair is handed
                // back, so the section is rebuilt under the Option set just above.
                personNavigation.RemoveSection(PersonTreeSection.Locations);
                foreach (var addId in addresses)
                {
                    foreach (var person in addressPersonAssignment[addId.Key])
                    {
                        personNavigation.AssignPersonToAddress(addId.Value, person);
                    }
                }
            }
        }

        private string GetCountry(Location address)
        {
            return GetAddressPart(address, a => a.Country, l => l.Country());
        }

        private string GetPostalCode(Location address)
        {
            return GetAddressPart(address, a => a.PostCode, l => l.PostalCode());
        }

        private string GetPlace(Location address)
        {
            return GetAddressPart(address, a => a.StreetHnr, l => l.Place());
        }

        private string GetLocality(Location address)
        {
            return GetAddressPart(address, a => a.City, l => l.Locality());
        }

        private string GetRegion(Location address)
        {
            return GetAddressPart(address, a => a.State, l => l.AdminZone1());
        }

        /// <summary>
        /// A non-empty user-entered value wins; otherwise the geocoded value is used, and a null
        /// from it becomes an empty string. For example, an empty City with a Locality() that
        /// returns a name gives that name; if both are missing, the result is empty and
        /// CanBeDisplayed rejects any option that needs that part.
        /// </summary>
        private string GetAddressPart(Location address, Func<Location, string> userInput, Func<Location, string> geoCoded)
        {
            var result = userInput.Invoke(address);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            result = geoCoded.Invoke(address);

            return result ?? string.Empty;
        }

        /// <summary>
        /// Each name lists its tree levels from top to bottom, and the member order sets the order
        /// of the menu.
        /// </summary>
        private enum HierarchyOption
        {
            Country,
            CountryRegion,
            CountryLocality,
            CountryLocalityAddress,
            CountryLocalityPostcodeAddress,
            CountryPostcode,
            CountryPostcodeAddress,
            CountryPostcodeLocalityAddress
        }
    }
}
