/*
 * Root of the exception hierarchy: each instance wraps a Message, and the Message property,
 * ToString and CoreMessage all expose it. Every constructor, including those reached through
 * subclasses, calls the static ExceptionRaisedEvent with a stack trace of the constructing thread.
 * This happens before the exception can be thrown, so one subscriber sees every exception as it is
 * created.
 */
using System;
using com.mivenia.framework.common.message;

namespace com.mivenia.framework.common.exception
{
    public class MiveniaException : Exception
    {
        public delegate void ExceptionRaisedEventHandler(string stackTrace, Message errorMessage);
        /// <summary>
        /// Static, so a handler attached once hears about instances of every subclass, and it runs
        /// synchronously inside the constructor.
        /// </summary>
        public static event ExceptionRaisedEventHandler ExceptionRaisedEvent;

        private readonly Message _coreMessage;
        public bool WithOutStackTrace { get; set; }

        public override string Message
        {
            get
            {
                return _coreMessage.ToString();
            }
        }

        public Message CoreMessage
        {
            get { return _coreMessage; }
        }
        public MiveniaException(Message errorMessage)
        {
            _coreMessage = errorMessage;
            OnExceptionRaisedEvent(errorMessage);
            WithOutStackTrace = false;
        }

        /// <summary>
        /// innerException is passed to the base Exception and is exposed as InnerException.
        /// </summary>
        public MiveniaException(Message errorMessage, Exception innerException)
            : base(null, innerException)
        {
            _coreMessage = errorMessage;
            OnExceptionRaisedEvent(errorMessage);
            WithOutStackTrace = false;
        }

        private static void OnExceptionRaisedEvent(Message errorMessage)
        {
            // Captured here because the exception's own StackTrace is only filled in once it is
            // thrown; false skips file and line information.
            string stackTrace = new System.Diagnostics.StackTrace(System.Threading.Thread.CurrentThread, false).ToString();
            if (ExceptionRaisedEvent != null)
                ExceptionRaisedEvent(stackTrace, errorMessage);
        }

        public override string ToString()
        {
            return _coreMessage.ToString();
        }
    }
}
