/*
 * Carries four message texts (error, info, warning and help), each paired with a boolean Provided
 * flag. All of them are independent auto-properties, so setting a text does not set its flag and
 * the two must be kept in step by whoever fills them.
 */
using System;

namespace com.mivenia.framework.gui.validation
{
    public class ValidateionMessageCreatedEventArgs
    {
        public String ErrorText
        {
            get;
            set;
        }

        public String InfoText
        {
            get;
            set;
        }

        public String WarningText
        {
            get;
            set;
        }

        public String HelpText
        {
            get;
            set;
        }

        public bool ErrorTextProvided
        {
            get;
            set;
        }

        public bool InfoTextProvided
        {
            get;
            set;
        }

        public bool WarningTextProvided
        {
            get;
            set;
        }

        public bool HelpTextProvided
        {
            get;
            set;
        }
    }
}
