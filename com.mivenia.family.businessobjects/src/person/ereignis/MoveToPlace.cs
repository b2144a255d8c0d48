/*
 * An event for moving to a place, with a fixed event type and no data beyond what PersonEvent
 * holds.
 */
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  public class MoveToPlace : PersonEvent
  {
    public MoveToPlace(IEventTime eventTime, string location, string remark)
      : base(eventTime, location, remark)
    {
    }

    public MoveToPlace()
    {
    }

    public override EventType EventType
    {
      get
      {
        return EventType.MoveToPlace;
      }
    }

    /// <summary>
    /// One static logger shared by all instances.
    /// </summary>
    public static ILogAdapter MoveToPlaceLogger = new LogAdapter(LogManager.GetLogger(typeof(MoveToPlace)));
  }
}
