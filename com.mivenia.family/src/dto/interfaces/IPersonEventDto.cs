using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.gui.validation;

namespace com.mivenia.family.dto.interfaces
{
  /// <summary>
  /// One event of a person as the grids and detail fields bind it.
  /// </summary>
  public interface IPersonEventDto
  {
    IPersonEvent PersonEvent { get; }

    bool IsNotNull { get; }

    bool WithClassName { get; }

    bool WithLocation { get; }

    string TitleDisplay { get; }

    string TypeDisplay { get; }

    string EventTimeDisplay { get; }

    string LocationName { get; }

    string RemarkDisplay { get; }

    string ClassName { get; set; }

    string TechnicalDate { get; set; }

    string Remark { get; set; }

    ValidationMethodResult MustNotBeEarlierThanBirth();
  }
}
