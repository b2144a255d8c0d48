/*
 * Declares a technical service with a settable online flag and an event whose handlers receive
 * that flag.
 */
using com.mivenia.framework.common.web;

namespace com.mivenia.framework.common.services.interfaces
{
    public interface INetworkConnectionAvailability : ITechnicalService
    {
        bool IsOnline { get; set; }
        event OnlineStateChanged OnlineStateChangedEvent;
    }
}
