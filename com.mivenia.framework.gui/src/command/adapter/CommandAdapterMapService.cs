/*
 * Keeps one adapter type per invoker type. It creates a fresh adapter for an invoker by walking up
 * the invoker's base types until it finds a registered one.
 */
using System;
using System.Collections.Generic;

namespace com.mivenia.framework.gui.command.adapter
{
    /// <summary>
    /// Ordnet Invoker-Typen Adapter-Typen zu; ein Invoker bekommt den Adapter seines Typs oder des
    /// nächsten registrierten Basistyps.
    /// </summary>
    public class CommandAdapterMapService : ICommandAdapterMapService
    {
        private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>();

        public void Register(Type invokerType, Type adapterType)
        {
            // Registering the same invoker type again replaces its adapter type.
            _map[invokerType] = adapterType;
        }

        public CommandAdapter CreateAdapter(Type invokerType)
        {
            // The walk starts at the type itself, so an exact match wins. If only A is registered,
            // a type derived from A gets A's adapter.
            for (Type t = invokerType; t != null; t = t.BaseType)
            {
                Type adapterType;
                if (_map.TryGetValue(t, out adapterType))
                {
                    // The adapter type needs a public parameterless constructor, and the cast
                    // throws if the created object is not a CommandAdapter.
                    return (CommandAdapter)Activator.CreateInstance(adapterType);
                }
            }
            // Returns null when neither the type nor any of its base types is registered.
            // Interfaces are not searched.
            return null;
        }

        public void UnRegister(Type invokerType)
        {
            _map.Remove(invokerType);
        }
    }
}
