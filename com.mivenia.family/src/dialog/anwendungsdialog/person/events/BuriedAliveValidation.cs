/*
 * Handles the case where a burial event is entered for a person who is not marked as deceased.
 * Applies detects this case. Confirmed asks the user whether to record a death and, on Yes, adds a
 * Death event through the person service. Confirmed returns true whatever the answer, so the
 * burial itself is never blocked.
 */
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.validation.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person.events
{
  internal class BuriedAliveValidation : IValidationIssue
  {
    private readonly IResourceManager resourceManager;

    private readonly IPersonService personService;

    private readonly IEventTime eventTime;

    private readonly EventType eventType;

    private readonly IPerson person;

    public BuriedAliveValidation(IPersonService personService, IEventTime eventTime, EventType eventType, IPerson person)
    {
      this.personService = personService;
      this.eventTime = eventTime;
      this.eventType = eventType;
      this.person = person;
      resourceManager = personService.MessageService.ResourceManager;
    }

    public bool Applies()
    {
      return eventType == EventType.Burial && !((IPersonData)person).IstVerstorben;
    }

    public bool Confirmed()
    {
      string message = resourceManager.GetMessage(hg.hqn(95595), new object[] { ((IPersonData)person).Name });
      switch (personService.MessageService.ShowQuestionBox(message, hg.hqn(92839)))
      {
        case MessageResult.Yes:
          // The death reuses the burial's event time, and its three text fields are left empty.
          personService.AddPersonEvent(person, new Death(eventTime, string.Empty, string.Empty, string.Empty));
          break;
      }
      return true;
    }
  }
}
