/*
 * Drives the address part of a person dialog. It keeps the person passed to ShowAddress and hands
 * that person's address locations to the sub-dialog navigation one index at a time. The address at
 * the current index is bound to the shared binding source as a DTO. Commands for saving, deleting,
 * selecting and mapping addresses act on that person and on the bound DTO. Storage goes to the
 * person and location services, and map drawing goes to the map service. ShowAddress must run
 * first, because several members dereference the selected person without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person.addresses {
    /// <summary>
    /// A views class for person addresses.
    /// 
    /// The class 
    ///  - contains all entities representing data of a person for the entity person
    ///    in a dialog.
    /// 
    ///  - offers methods for managing these views and the according business object
    ///    data.
    /// </summary>
    internal class AddressViews : ISubDialog {
        /// <summary>
        /// This field is static, so all instances share it, and each constructor assigns it when
        /// not running in the designer. In the designer it stays null, so the label lookups in
        /// ShowAllInMap and Abort need a running application.
        /// </summary>
        protected static IResourceManager rm;

        protected static bool IsRunningInDesigner {
            get { return DesignerEnvironment.IsRunningInDesigner; }
        }

        private readonly IMessageService messageService;
        private readonly IPersonService service;
        private readonly ILocationService locationService;
        private readonly IMapService mapService;
        private readonly CheckDirtyDialog dialog;
        private readonly CheckDirtyDetails views;
        private readonly System.Windows.Forms.TabPage detailView;
        private readonly System.Windows.Forms.DataGridView gridView;
        private readonly PictureChangeState pictureChangeState;
        private readonly MiveniaBindingSource bindingSource;
        private static readonly ILog log = LogManager.GetLogger(typeof (AddressViews));

        public event Action AfterAddressDisplayed;

        /// <summary>
        /// Position of the bound address in the person's address list. The value -1 means none, and
        /// GetAddress turns it into an empty DTO. BindToSubEntity reads it, and CurrentIndex
        /// exposes it for reading and writing.
        /// </summary>
        private int Index = -1;

        /// <summary>
        /// Constructs a new addresses view class.
        /// </summary>
        public AddressViews(IMessageService messageService, IPersonService personService, ILocationService locationService, IMapService mapService, CheckDirtyDialog dialog, CheckDirtyDetails views, System.Windows.Forms.TabPage detailView, System.Windows.Forms.DataGridView gridView, PictureChangeState pictureChangeState, MiveniaBindingSource bindingSource) {
            { // initialise fields
                this.messageService = messageService;
                this.service = personService;
                this.locationService = locationService;
                this.mapService = mapService;
                this.dialog = dialog;
                this.views = views;
                this.detailView = detailView;
                this.gridView = gridView;
                this.pictureChangeState = pictureChangeState;
                this.bindingSource = bindingSource;
            }

            views.DetailView = detailView; // link the displayed detail view with the detail view in CheckDirtyDetails
            views.BindingSource = bindingSource;
            views.MessageService = messageService;
            views.SaveToFile = Save;

            if(!IsRunningInDesigner) rm = Application.Instanz.GetRootService<IResourceManager>();
        }

        /// <summary>
        /// Set only by ShowAddress. The other members work on this person's AddressLocations.
        /// </summary>
        private IPerson PersonSelected { get; set; }

        private void Save() {
            service.SaveToFile();
        }

        /// <summary>
        /// Gets the address view data transfer object of the detailed view.
        /// </summary>
        public IPersonAddressDto DetailsAddress {
            // Null when the bound data source is not an IPersonAddressDto.
            get { return bindingSource.DataSource as IPersonAddressDto; }
        }

        /// <summary>
        /// Gets the *index* of the displayed address (if any).
        /// </summary>
        public int AddressIndex {
            get { return Index; }
        }

        /// <summary>
        /// Shows the first address of a given person.
        /// </summary>
        /// <param name="person">Must not be null</param>
        internal void ShowAddress(IPerson person) {
            PersonSelected = person;
            // Navigates to index 0 when the person has any address locations, and to -1 otherwise,
            // which GetAddress answers with an EmptyPersonAddressDto.
            new SubDialog(this).Navigate(person.AddressLocations.Any() ? 0 : -1);
        }

        /// <summary>
        /// Saves the changes of the displayed address locaiton.
        /// </summary>
        /// <returns>``true```, if the changes should be saved;
        ///          ``false``, otherwise</returns>
        internal bool SaveAddress() {
            // Returns true without any action when no PersonAddressDto or no Location is bound, or
            // when the location service reports no change. For a changed location, the original is
            // fetched, Abort may ask about other persons sharing it, and the changes are committed
            // unless Abort returns true. Only a Cancel answer there makes this method return
            // false.
            using(log.GetTracer()) {
                var dto          = bindingSource.DataSource as PersonAddressDto;
                if (dto == null) return true;
                var newAddress = dto.Address as Location;
                if (newAddress == null) return true;
                
                if (locationService.HasChanged(newAddress)) {
                    var restored = locationService.GetOriginal(newAddress);
                    if (Abort(newAddress, restored)) return false;
                    locationService.CommitChanges(newAddress, restored);
                }
                return true;
            }
        }

        internal void ShowInMap() {
            using(log.GetTracer()) {
                // The whole map update runs inside the scope that Suspender.Suspend opens for the
                // dialog, and that scope ends when the using block disposes it.
                using(Suspender.Suspend(dialog)) {
                    var location = bindingSource.DataSource as PersonAddressDto;
                    // Only a Location behind a bound PersonAddressDto is shown. Otherwise the
                    // method does nothing, and the view is not switched.
                    if (location?.Address is Location adr) {
                        dialog.Dialogwechsel("Browser", DlgLocation.BrowserControl);
                        // The map is cleared first, so only this one address is on it when it is
                        // generated.
                        mapService.ClearCoordinates();
                        mapService.AddAdressToMap(adr, PersonSelected);
                        mapService.GenerateGoogleMap();
                        // The selection is reported inside a named SimpleContext, which is
                        // disposed as soon as the call returns.
                        using(SimpleContext.Define("person¦addresses")) {
                            locationService.OnLocationSelected(adr);
                        }
                    }
                }
            }
        }

        public bool AddressesWithGeoDataAvailable {
            get {
                // True when at least one of the person's location ids resolves to a Location
                // through the location service. Ids that resolve to nothing, or to another type,
                // are dropped.
                var addresses = PersonSelected.AddressLocations.Select(pa => locationService.GetLocation(pa.LocationId) as Location).Where(adr => adr != null).ToList();
                return addresses.Any();
            }
        }
        internal void ShowAllInMap() {
            using(log.GetTracer()) {
                using(Suspender.Suspend(dialog)) {
                    var addresses = PersonSelected.AddressLocations.Select(pa => locationService.GetLocation(pa.LocationId) as Location).Where(adr => adr != null).ToList();
                    // When no address resolves, an info box is shown and the view is not switched
                    // to the browser.
                    if (!addresses.Any()) {
                        messageService.ShowInfoBoxPlain(rm.GetLabel("information"), rm.GetLabel("noCoordinatesForAModel"));
                        return;
                    }
                    dialog.Dialogwechsel("Browser", DlgLocation.BrowserControl);    
                    mapService.ClearCoordinates();
                        
                    // Every resolved address goes onto the same cleared map, which is then
                    // generated once.
                    foreach (var adr in addresses)
                        mapService.AddAdressToMap(adr, PersonSelected);
                    
                    mapService.GenerateGoogleMap();
                }
            }
        }


        /// <summary>
        /// Selects one or more addresses.
        /// </summary>
        internal void SelectAddress() {
            using(log.GetTracer()) {
                var dlg = DlgSelectLocations.ForAdresses(locationService, PersonSelected);
                if (dlg.ShowModal()) {
                    // Ids picked in the dialog but not yet on the person are added, and ids on the
                    // person but no longer picked are removed. For example, current {A, B} and
                    // picked {B, C} adds C and removes A. ToArray fixes each difference before its
                    // loop, because SelectedLocationIds reads the person's list lazily and the
                    // loop body changes that list.
                    foreach (var id in dlg.LocationIds.Except(SelectedLocationIds).ToArray()) {
                        if (locationService.GetLocation(id) is Location adr) AddAddress(adr);
                    }
                    foreach (var id in SelectedLocationIds.Except(dlg.LocationIds).ToArray()) {
                        if(locationService.GetLocation(id) is Location adr) RemoveAddress(adr);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected address.
        /// </summary>
        internal bool DeletAddress() {
            using(log.GetTracer()) {
                var dto = bindingSource.DataSource as PersonAddressDto;
                // Deletion happens only on a Yes answer; without a bound PersonAddressDto nothing
                // is asked and false is returned.
                if (dto != null && views.MessageService.ShowQuestionBox("Confirm", "deleteAddress") == MessageResult.Yes) {
                    RemoveAddress(dto.Address as Location);
                    return true;
                }
                return false;
            }
        }

        internal bool IsInUse(Location location) {
            return location != null && PersonSelected != null && PersonSelected.AddressLocations.All(al => al.LocationId != location.Id);
        }

        /// <summary>
        /// Adds an address to a person.
        /// </summary>
        /// <param name="location"></param>
        internal void AddAddress(Location location) {
            // The person's own list is updated first, then the location service is told about the
            // link. The second argument is passed as an empty string.
            PersonSelected.AddAddressLocation(location.Id,string.Empty);
            locationService.AddAddressToPerson(location, PersonSelected);
        }

        /// <summary>
        /// Removes an address from a person.
        /// </summary>
        /// <param name="location"></param>
        internal void RemoveAddress(Location location) {
            // Mirrors AddAddress: the id leaves the person's list first, then the location service
            // drops the link.
            PersonSelected.RemoveAddressLocationId(location.Id);
            locationService.RemoveAddressFromPerson(location, PersonSelected);
        }

        public int CurrentIndex {
            get { return Index; }
            set { Index = value; }
        }

        public CheckDirtyDetails Views {
            get { return views; }
        }

        public System.Windows.Forms.TabPage Details {
            get { return detailView; }
        }

        public System.Windows.Forms.DataGridView GridView {
            get { return gridView; }
        }

        public CheckDirtyDialog Dialog {
            get { return dialog; }
        }

        public int ItemCount {
            get { return PersonSelected.AddressLocations.Count; }
        }

        public string MainTypeName {
            get { return "addresses"; }
        }

        public string SubTypeName {
            get { return "address"; }
        }

        public void BindToSubEntity() {
            // Binds the address at Index, or an empty DTO when Index is out of range. It then
            // points the picture state at that DTO's Address and raises AfterAddressDisplayed when
            // there are subscribers.
            var dto = GetAddress(Index);
            bindingSource.DataSource = dto;
            pictureChangeState.SetProvider(dto.Address);
            if (AfterAddressDisplayed != null) AfterAddressDisplayed();
        }

        public void Validate(DateControl dtMovedIn) {
            // Runs the MustNotBeEarlierThanBirth check for the selected person against the given
            // date control and reports the result through the binding source's ErrorProvider.
            new com.mivenia.family.businessobjects.person.ereignis.validation.MustNotBeEarlierThanBirth(PersonSelected).Validate(bindingSource.ErrorProvider, dtMovedIn);
        }

        private IEnumerable<Guid> SelectedLocationIds {
            // Lazy: each enumeration reads the person's current address list.
            get { return PersonSelected.AddressLocations.Select(al => al.LocationId); }
        }

        private IPersonAddressDto GetAddress(int index) {
            var adresses = PersonSelected == null
                               ? new PersonAddress[] {}
                               : PersonSelected.AddressLocations.ToArray();
            // Any index outside the list, including -1, yields an EmptyPersonAddressDto, and so
            // does a null person. For example, with 2 addresses, index 1 gives the second address
            // and index 2 gives the empty DTO.
            var address = (index >= 0 && index < adresses.Length)
                              ? adresses[index]
                              : null;
            if (address == null) return new EmptyPersonAddressDto();
            return new PersonAddressDto(locationService, address);
        }

        private bool Abort(Location address, Location restored) {
            // The other persons are those the person service reports at this address, minus the
            // selected one. With none, nothing is asked and the save goes ahead.
            IPerson[] persons = service.PersonsAtAddress(address).Where(p => p != PersonSelected).ToArray();
            if (!persons.Any()) return false;
            // Cancel stops the save. Yes registers the original location and moves each listed
            // person from the edited address id to the registered location's id. Any other answer
            // lets the save go ahead without moving anyone.
            switch (messageService.ShowCancelQuestionBoxPlain(rm.GetLabel("addressInUse"), rm.GetMessage("claimAddressFromPersons", string.Join(", ", persons.Select(p => p.Name).ToArray())))) {
                case MessageResult.Cancel:
                    return true;
                case MessageResult.Yes:
                    restored = locationService.Register(restored);
                    foreach (var o in persons) {
                        service.ExchangeAddressForPerson(o, address.Id, restored.Id);
                    }
                    break;
            }
            return false;
        }

    }
}
