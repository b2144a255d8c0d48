/*
 * Legal branch of the exception hierarchy and parent of BusinessException and TechnicalException;
 * its constructors add nothing and forward the message and optional cause unchanged.
 */
using System;
using com.mivenia.framework.common.message;

namespace com.mivenia.framework.common.exception
{
    public class LegalException : MiveniaException
    {
        public LegalException(Message errorMessage)
            : base(errorMessage)
        {
        }

        public LegalException(Message errorMessage, Exception innerException)
            : base(errorMessage, innerException)
        {
        }
    }
}
