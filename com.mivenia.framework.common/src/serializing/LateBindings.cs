/*
 * Queues reference callbacks under Guids and runs them later against an object store. Resolve
 * calls each queued action, in registration order, with the object stored under its Guid.
 */
using System;
using System.Collections.Generic;

namespace com.mivenia.framework.common.serializing
{
    class LateBindings
    {
        readonly IList<LateBinding> _lateBindings = new List<LateBinding>();

        public void Resolve(IDictionary<Guid, ISerializable> objectStore)
        {
            foreach (var binding in _lateBindings)
            {
                ISerializable serializable;
                if (objectStore.TryGetValue(binding.Guid, out serializable))
                {
                    binding.Action(serializable);
                }
            }
        }

        public void Register(Guid guid, ISerializable serializable)
        {
            // Empty Guids and objects without a DeRefAction are never queued. In Resolve, Guids
            // missing from the store are skipped silently, and the list is not cleared, so a
            // second Resolve runs the actions again.
            if (!guid.Equals(Guid.Empty))
            {
                var action = serializable.DeRefAction;
                if (action != null)
                {
                    _lateBindings.Add(new LateBinding(guid, action));
                }
            }
        }
    }
}
