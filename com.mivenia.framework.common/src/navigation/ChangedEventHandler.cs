/*
 * Declares a generic callback that receives history change arguments of type T.
 */
namespace com.mivenia.framework.common.navigation
{
    public delegate void ChangedEventHandler<T>(HistoryChangedArgs<T> args);
}
