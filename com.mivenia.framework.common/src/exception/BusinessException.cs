/*
 * Business-failure exception in the Legal branch; both constructors pass the message and optional
 * cause up through LegalException to MiveniaException, which raises its static event.
 */
using System;
using com.mivenia.framework.common.message;

namespace com.mivenia.framework.common.exception
{
    public class BusinessException : LegalException
    {
        public BusinessException(Message errorMessage)
            : base(errorMessage)
        {
        }

        public BusinessException(Message errorMessage, Exception innerException)
            : base(errorMessage, innerException)
        {
        }
    }
}
