/*
 * The three states a command can take; the adapters enable an invoker only on Enabled and hide it
 * only on Unavailable.
 */
namespace com.mivenia.framework.gui.command
{
    public enum CommandStatus
    {
        Enabled,
        Disabled,
        Unavailable,
    }
}
