/*
 * Lets a control report whether its input has a syntax error and what the message is, and reset
 * that error.
 */
namespace com.mivenia.framework.gui.databinding.interfaces
{
    public interface ISyntaxErrorProvider
    {
        bool HasSyntaxError
        {
            get;
        }
        
        string SyntaxErrorMessage
        {
            get;
        }

        void ResetSyntaxError();
    }
}
