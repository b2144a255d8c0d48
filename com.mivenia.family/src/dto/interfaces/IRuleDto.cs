using System.Drawing;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.dto.interfaces
{
  /// <summary>
  /// A checking rule as the rules list binds it.
  /// </summary>
  public interface IRuleDto<T>
  {
    IRule<T> EncapsulatedRule { get; }
    Image Icon { get; }
    Severity Severity { get; set; }
    bool Enabled { get; set; }
    string Description { get; }
    string Name { get; }
    object Referenzvalue { get; set; }
  }
}
