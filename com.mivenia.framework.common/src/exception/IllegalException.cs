using System;
using com.mivenia.framework.common.message;

namespace com.mivenia.framework.common.exception
{
    /// <summary>
    /// The Illegal branch of the hierarchy. It sits beside LegalException under MiveniaException.
    /// </summary>
    public class IllegalException : MiveniaException
    {
        public IllegalException(Message errorMessage)
            : base(errorMessage)
        {
        }

        public IllegalException(Message errorMessage, Exception innerException)
            : base(errorMessage, innerException)
        {
        }
    }
}
