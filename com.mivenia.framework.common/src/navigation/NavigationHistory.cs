/*
 * Browser-style back and forward history kept in two stacks. The top of the back stack is the
 * current item and the rest are older entries; the forward stack holds the items stepped back
 * over, nearest first. Every public change ends in OnChanged, which recomputes CurrentItem,
 * BackItem and ForwardItem and then raises Changed, so those properties are stale between a stack
 * edit and that call. MaxCount caps each stack separately and drops the oldest entries from the
 * bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.framework.common.navigation
{
    public class NavigationHistory<T>
    {
        readonly Stack<T> _backItems = new Stack<T>();
        readonly Stack<T> _forwardItems = new Stack<T>();
        /// <summary>
        /// -1 means no limit; otherwise it holds the value given to MaxCount plus one.
        /// </summary>
        int _maxCount = -1;

        public event ChangedEventHandler<T> Changed;

        void OnChanged()
        {
            RefreshItems();
            if (Changed != null)
                Changed(new HistoryChangedArgs<T>(BackItems, ForwardItems));
        }

        public int Count
        {
            get
            {
                // BackItems leaves out the current item, so after adding A, B and C with nothing
                // forward this is max(2, 0) = 2.
                int backCount = BackItems.Count();
                int forwardCount = ForwardItems.Count();
                return Math.Max(backCount, forwardCount);
            }
        }

        /// <summary>
        /// Yields the back stack newest first but skips its top, the current item: after adding A,
        /// B and C it yields B, then A.
        /// </summary>
        public IEnumerable<T> BackItems
        {
            get
            {
                var first = true;
                foreach (var item in _backItems)
                {
                    if (first == false)
                        yield return item;

                    first = false;
                }
            }
        }

        public IEnumerable<T> ForwardItems
        {
            get
            {
                foreach (var item in _forwardItems)
                    yield return item;
            }
        }

        public T CurrentItem { get; private set; }

        public T BackItem { get; private set; }

        public T ForwardItem { get; private set; }

        /// <summary>
        /// Unlike BackItems this includes the current item: the back stack top first, then the
        /// forward stack top first; after A, B, C and one GoBack it is B, A, C.
        /// </summary>
        public IEnumerable<T> AllItems
        {
            get
            {
                var result = new List<T>();
                foreach (var item in _backItems)
                {
                    result.Add(item);
                }

                foreach (var item in _forwardItems)
                {
                    result.Add(item);
                }

                return result;
            }
        }

        public int MaxCount
        {
            get
            {
                return _maxCount;
            }
            set
            {
                if (value != -1 && value < 3)
                    throw new ArgumentOutOfRangeException("value", "minimal value is 3");

                // The stored limit is one more than the value given, which leaves room for the
                // current item on the back stack. For example, 5 stores 6; -1 stays -1.
                int realValue = value == -1 ? -1 : value + 1;

                // Only a tighter limit, or a first limit after none, trims the stacks; raising the
                // limit or returning to -1 keeps what is there.
                if (_maxCount == -1 || realValue < _maxCount)
                {
                    ReduceTo(_backItems, realValue);
                    ReduceTo(_forwardItems, realValue);
                }

                _maxCount = realValue;

                OnChanged();
            }
        }

        /// <summary>
        /// A new item always discards the forward stack, and it may push the oldest back entry out
        /// once the limit is reached.
        /// </summary>
        public void Add(T item)
        {
            _backItems.Push(item);
            CutLastIfNeeded(_backItems);

            if (_forwardItems.Count > 0)
                _forwardItems.Clear();

            OnChanged();
        }

        /// <summary>
        /// The current item moves to the forward stack so the entry beneath becomes current; with a
        /// single item the back stack empties and CurrentItem falls back to the forward top.
        /// </summary>
        public void GoBack()
        {
            if (_backItems.Count <= 0)
                return;

            _forwardItems.Push(_backItems.Pop());
            CutLastIfNeeded(_forwardItems);

            OnChanged();
        }

        public T GoBackwardSteps(int steps)
        {
            // Needs steps + 1 entries so one is left as current: with three, steps 2 works, while
            // steps 3 returns default and changes nothing.
            if (_backItems.Count < steps + 1)
                return default(T);

            for (int index = 0; index < steps; index++)
            {
                _forwardItems.Push(_backItems.Pop());
            }

            // Trims both stacks once after all the moves, then returns the refreshed current item.
            ReduceTo(_backItems, _maxCount);
            ReduceTo(_forwardItems, _maxCount);

            OnChanged();

            return CurrentItem;
        }

        public void GoBackwardToItem(T item)
        {
            // Ignores default and anything not in BackItems, which leaves out the current item, so
            // asking for the current item does nothing.
            if (EqualityComparer<T>.Default.Equals(item, default(T)))
                return;

            if (BackItems.Contains(item) == false)
                return;

            bool found = false;

            // Moves one entry per pass and raises Changed each time, so handlers see every
            // intermediate step; it stops at the item or when CurrentItem becomes default.
            while (found == false)
            {
                _forwardItems.Push(_backItems.Pop());
                CutLastIfNeeded(_forwardItems);

                OnChanged();

                if (EqualityComparer<T>.Default.Equals(item, CurrentItem) || EqualityComparer<T>.Default.Equals(CurrentItem, default(T)))
                {
                    found = true;
                }
            }
        }

        public void GoForward()
        {
            if (_forwardItems.Count <= 0)
                return;

            _backItems.Push(_forwardItems.Pop());
            CutLastIfNeeded(_backItems);

            OnChanged();
        }

        public T GoForwardSteps(int steps)
        {
            // Unlike GoBackwardSteps no entry has to remain, so with two forward items steps 2 is
            // allowed.
            if (_forwardItems.Count < steps)
                return default(T);

            for (int index = 0; index < steps; index++)
            {
                _backItems.Push(_forwardItems.Pop());
            }

            ReduceTo(_forwardItems, _maxCount);
            ReduceTo(_backItems, _maxCount);

            OnChanged();

            return CurrentItem;
        }

        public void GoForwardToItem(T item)
        {
            if (EqualityComparer<T>.Default.Equals(item, default(T)))
                return;

            // Searches the whole forward stack; each pass trims the back stack to the limit before
            // raising Changed.
            if (_forwardItems.Contains(item) == false)
                return;

            bool found = false;

            while (found == false)
            {
                _backItems.Push(_forwardItems.Pop());
                ReduceTo(_backItems, _maxCount);

                OnChanged();

                if (EqualityComparer<T>.Default.Equals(item, CurrentItem) || EqualityComparer<T>.Default.Equals(CurrentItem, default(T)))
                {
                    found = true;
                }
            }

        }

        /// <summary>
        /// Removes every equal entry from both stacks and keeps the order of the rest; the current
        /// item itself can be removed.
        /// </summary>
        public void Remove(T item)
        {
            RemoveFromStack(item, _backItems);
            RemoveFromStack(item, _forwardItems);
            OnChanged();
        }

        public void Clear()
        {
            _forwardItems.Clear();
            _backItems.Clear();

            OnChanged();
        }

        public void ClearForwardItems()
        {
            _forwardItems.Clear();

            OnChanged();
        }

        /// <summary>
        /// Keeps the current item: the CurrentItem property still holds the value from the last
        /// refresh while the stack is emptied, and that value is pushed back.
        /// </summary>
        public void ClearBackwardItems()
        {
            while (_backItems.Count > 0)
            {
                _backItems.Pop();
            }

            _backItems.Push(CurrentItem);

            CutLastIfNeeded(_backItems);

            OnChanged();
        }

        /// <summary>
        /// ToList reads top first, so reversing before pushing rebuilds the stack in its former
        /// order minus the matches; nothing is rebuilt when nothing matched.
        /// </summary>
        static void RemoveFromStack(T item, Stack<T> stack)
        {
            List<T> stackList = stack.ToList();
            int removedCount = stackList.RemoveAll(element => EqualityComparer<T>.Default.Equals(element, item));

            if (removedCount > 0)
            {
                stack.Clear();

                stackList.Reverse();
                foreach (var backItem in stackList)
                {
                    stack.Push(backItem);
                }
            }
        }

        /// <summary>
        /// Removes the bottom, oldest entry: after reversing, index 0 is the bottom, and pushing
        /// the rest in that order restores the stack.
        /// </summary>
        static void RemoveLast(Stack<T> stack)
        {
            if (stack.Count > 0)
            {
                var stackList = stack.ToList();

                stackList.Reverse();
                stackList.RemoveAt(0);

                stack.Clear();
                foreach (T i in stackList)
                {
                    stack.Push(i);
                }
            }
        }

        /// <summary>
        /// Drops the oldest entries until maxCount remain: a stored limit of 6 on 8 entries removes
        /// the 2 oldest, and -1 never trims.
        /// </summary>
        static void ReduceTo(Stack<T> stack, int maxCount)
        {
            if (stack.Count > maxCount && maxCount > -1)
            {
                int removeCount = stack.Count - maxCount;
                var stackList = stack.ToList();

                stackList.Reverse();
                for (int index = 0; index < removeCount; index++)
                {
                    stackList.RemoveAt(0);
                }

                stack.Clear();
                foreach (T i in stackList)
                {
                    stack.Push(i);
                }
            }
        }

        void CutLastIfNeeded(Stack<T> stack)
        {
            if (stack.Count > _maxCount && _maxCount > -1)
            {
                RemoveLast(stack);
            }
        }

        /// <summary>
        /// CurrentItem prefers the back stack top and uses the forward top only when the back stack
        /// is empty; BackItem is the second back entry.
        /// </summary>
        void RefreshItems()
        {
            BackItem = default(T);
            ForwardItem = default(T);
            CurrentItem = default(T);

            if (_backItems.Count > 0)
            {
                CurrentItem = _backItems.Peek();
            }
            else if (_forwardItems.Count > 0)
            {
                CurrentItem = _forwardItems.Peek();
            }

            if (_forwardItems.Count > 0)
            {
                ForwardItem = _forwardItems.Peek();
            }

            if (_backItems.Count > 1)
            {
                BackItem = Peek(_backItems, 1);
            }
        }

        /// <summary>
        /// The offset counts down from the top, since ToArray returns a stack top first; an offset
        /// past the end gives default.
        /// </summary>
        static T Peek(Stack<T> stack, int peekOffset)
        {
            if (peekOffset == 0)
            {
                return stack.Peek();
            }
            else if (stack.Count <= peekOffset)
            {
                return default(T);
            }

            return stack.ToArray()[peekOffset];
        }
    }
}
