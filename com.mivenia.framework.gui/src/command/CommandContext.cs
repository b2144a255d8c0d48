/*
 * Disposable scope that sets a command's context object when it is constructed and resets the
 * context to null on Dispose, for use in using blocks.
 */
using System;

namespace com.mivenia.framework.gui.command
{
    internal class CommandContext: IDisposable
    {
        private readonly Command _command;

        public CommandContext(Command command, object context)
        {
            _command = command;
            _command.SetContext(context);
        }

        public void Dispose()
        {
            _command.ResetContext();
        }
    }
}
