/*
 * Tracks undoable changes to which persons live at one address location, holding the relationship
 * as a single string of "personId,date" entries joined by ';'. SetRelationship captures the
 * location and builds that string from its persons. The overridden hooks keep an initial copy, a
 * current copy and a redo buffer. Undo and redo compute the difference between two of these
 * strings, write it back to the persons and the location service, then raise UndoOrRedo so
 * listeners can refresh.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.dto;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.states.custom;

namespace com.mivenia.family.dialog.anwendungsdialog.location;

public class PersonsOfAddressChangeState : CustomChangeState<string>
{
    #region Members

    private readonly IPersonService   _personService;
    private readonly ILocationService _locationService;

    /// <summary>
    /// Location whose residents are tracked, set by SetRelationship and used as the target of every
    /// add and remove in ChangeAddressRepresentation.
    /// </summary>
    private Location _locationBuffer;
    private string _initial;
    private string _current;
    /// <summary>
    /// Content that was undone last, restored by RedoContent.
    /// </summary>
    private string _buffer;
    private Action _undoOrRedo;

    #endregion

    public PersonsOfAddressChangeState(IPersonService personService, ILocationService locationService)
    {
        _personService   = personService;
        _locationService = locationService;
    }

    /// <summary>
    /// Subscribers are added and removed with a compare-and-swap retry loop, so concurrent
    /// subscriptions do not overwrite each other.
    /// </summary>
    public event Action UndoOrRedo
    {
        add
        {
            Action previous, current;
            do
            {
                previous = _undoOrRedo;
                current  = (Action)Delegate.Combine(previous, value);
            } while (previous != System.Threading.Interlocked.CompareExchange(ref _undoOrRedo, current, previous));
        }
        remove
        {
            Action previous, current;
            do
            {
                previous = _undoOrRedo;
                current  = (Action)Delegate.Remove(previous, value);
            } while (previous != System.Threading.Interlocked.CompareExchange(ref _undoOrRedo, current, previous));
        }
    }

    public void SetRelationship(bool initial, Location location)
    {
        if (location == null)
        {
            return;
        }
        
        // Only an initial call may switch to another location. Later calls for a different
        // location Id are ignored, so they cannot overwrite the state of another address.
        if (initial)
        {
            Name = "Relationship(Person, Address) [" + location.Id;
        }
        else if (_locationBuffer.Id != location.Id)
        {
            return;
        }

        _locationBuffer = location;

        SetContent(initial, ReifyPersons());
    }

    protected override void InitializeContent(string content)
    {
        _initial = content;
    }

    protected override bool CompareToInitial(string content)
    {
        return content == _initial;
    }

    protected override void SetCurrentContent(string content)
    {
        _current = content;
    }

    protected override void SaveContent()
    {
        _initial = _current;
    }

    protected override void UndoContent()
    {
        var current = _current;
        var target  = _initial;

        // Saved before it is overwritten, so a following redo can return to the undone content.
        _buffer  = _current;
        _current = _initial;

        // Uses the values captured before the fields changed, so the difference runs from the
        // shown state to the target state.
        ChangeAddressRepresentation(current, target);

        _undoOrRedo?.Invoke();
    }

    protected override void RedoContent()
    {
        var current = _current;
        var target  = _buffer;

        _current = _buffer;

        ChangeAddressRepresentation(current, target);

        _undoOrRedo?.Invoke();
    }

    public override Control WatchedControl => null;

    private void ChangeAddressRepresentation(string from, string to)
    {
        var olds = from.Split(';').Where(s => !string.IsNullOrEmpty(s)).ToArray();
        var news = to.Split(';').Where(s => !string.IsNullOrEmpty(s)).ToArray();

        // Only the difference is applied, e.g. from "A,d1;B,d2" to "B,d2;C,d3" removes A and adds C
        // with date d3; B is untouched. Removal uses only the person Id, so it runs first: a date
        // change alone removes and re-adds the same person.
        foreach (var strData in olds.Except(news))
        {
            var data = strData.Split(',');
            // new Guid throws FormatException if the text before the first comma is not a Guid.
            var person = data.Length > 0 ? _personService.GetPerson(new Guid(data[0])) : null;
            if (person != null)
            {
                person.RemoveAddressLocationId(_locationBuffer.Id);
                _locationService.RemoveAddressFromPerson(_locationBuffer, person);
            }
        }

        foreach (var strData in news.Except(olds))
        {
            var data = strData.Split(',');
            var person = data.Length > 0 ? _personService.GetPerson(new Guid(data[0])) : null;
            // An entry without a comma adds the person with an empty date.
            var date = data.Length > 1 ? data[1] : string.Empty;
            if (person != null)
            {
                person.AddAddressLocation(_locationBuffer.Id, date);
                _locationService.AddAddressToPerson(_locationBuffer, person);
            }
        }
    }

    private string ReifyPersons()
    {
        // Entries whose Person is null are dropped. For example, two residents give "g1,d1;g2,d2",
        // and no residents give an empty string.
        return string.Join(";", new LocationDto(_locationBuffer, _personService)
                               .PersonsAtAddress
                               .Where(pa => pa.Person != null)
                               .Select(pa => pa.Person.Id + "," + pa.TechnicalDate)
                               .ToArray());
    }
}
