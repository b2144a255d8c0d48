/*
 * Pairs the Guid of a referenced object with the callback that receives that object once it is
 * found.
 */
using System;

namespace com.mivenia.framework.common.serializing
{
    class LateBinding
    {
        public LateBinding(Guid guid, Action<ISerializable> action)
        {
            Guid = guid;
            Action = action;
        }

        public Guid Guid { get; private set; }

        public Action<ISerializable> Action { get; private set; }
    }
}
