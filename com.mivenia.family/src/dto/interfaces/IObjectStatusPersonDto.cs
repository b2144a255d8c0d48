using System.Drawing;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.dto.interfaces
{
  /// <summary>
  /// A rule violation of a person as the validation results list binds it.
  /// </summary>
  public interface IObjectStatusPersonDto
  {
    IObjectStatus<IPerson> EncapsulatedStatus { get; }
    Image Icon { get; }
    IRule<IPerson> Rule { get; }
    Severity Severity { get; }
    string Rulename { get; }
    string Description { get; }
    IPerson Object { get; }
    string ObjectDescription { get; }
  }
}
