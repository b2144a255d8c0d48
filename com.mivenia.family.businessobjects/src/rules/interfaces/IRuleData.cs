/*
 * Rule metadata: a name, a settable Severity and Enabled flag, and description texts for
 * validation and violation.
 */
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.interfaces
{
    public interface IRuleData
    {
        string Name { get;}

        Severity Severity { get; set; }
        bool Enabled { get; set; }

        string ValidationDescr { get; }

        string ViolationDescr { get; }
    }
}
