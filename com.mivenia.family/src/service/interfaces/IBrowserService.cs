using com.mivenia.framework.common.navigation;

namespace com.mivenia.family.service.interfaces
{
  /// <summary>
  /// Contract of the browser service: the current address and the history of visited addresses.
  /// </summary>
  public interface IBrowserService
  {
    string Url { get; set; }

    bool HasPrevUrlInHistory { get; }

    bool HasNextUrlInHistory { get; }

    void NavigatedToUrl(string url);

    void NavigateBack(int nrOfSteps);

    void NavigateForward(int nrOfSteps);

    void GoHome();

    event ChangedEventHandler<string> BowserHistoryChanged;
  }
}
