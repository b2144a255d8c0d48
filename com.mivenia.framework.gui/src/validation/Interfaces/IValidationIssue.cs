/*
 * Defines an issue reporting whether it applies and was confirmed.
 */
namespace com.mivenia.framework.gui.validation.interfaces
{
    public interface IValidationIssue
    {
        bool Applies();
        bool Confirmed();
    }
}
