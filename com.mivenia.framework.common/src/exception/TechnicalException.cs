/*
 * Technical-failure exception in the Legal branch, beside BusinessException; both constructors
 * forward the message and optional cause unchanged toward MiveniaException.
 */
using System;
using com.mivenia.framework.common.message;

namespace com.mivenia.framework.common.exception
{
    public class TechnicalException : LegalException
    {
        public TechnicalException(Message errorMessage)
            : base(errorMessage)
        {
        }

        public TechnicalException(Message errorMessage, Exception innerException)
            : base(errorMessage, innerException)
        {
        }
    }
}
