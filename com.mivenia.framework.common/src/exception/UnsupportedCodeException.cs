/*
 * Illegal-branch exception whose message always carries
 * MessageCodes.System.SYSTEM_UNSUPPORTED_CODE in the Error category. The caller's text is stored
 * as that message's only value, not as its formatted text, and an optional cause is passed through
 * unchanged.
 */
using System;
using com.mivenia.framework.common.message;
using com.mivenia.framework.common.messagecode;

namespace com.mivenia.framework.common.exception
{
    public class UnsupportedCodeException : IllegalException
    {
        public UnsupportedCodeException(string customMessage)
            : base(new ErrorMessage(MessageCodes.System.SYSTEM_UNSUPPORTED_CODE, customMessage))
        {
        }

        public UnsupportedCodeException(String customMessage, Exception innerException)
            : base(new ErrorMessage(MessageCodes.System.SYSTEM_UNSUPPORTED_CODE, customMessage), innerException)
        {
        }
    }
}
