/*
 * Event data from NavigationHistory. It stores the back and forward sequences as given, without
 * copying, so enumerating them later reads the history's state at that time.
 */
using System.Collections.Generic;

namespace com.mivenia.framework.common.navigation
{
    public class HistoryChangedArgs<T>
    {
        public HistoryChangedArgs(IEnumerable<T> backItems, IEnumerable<T> forwardItems)
        {
            BackItems = backItems;
            ForwardItems = forwardItems;
        }

        public IEnumerable<T> BackItems { get; private set; }
        public IEnumerable<T> ForwardItems { get; private set; }
    }
}
