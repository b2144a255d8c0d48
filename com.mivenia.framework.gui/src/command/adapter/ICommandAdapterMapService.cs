/*
 * Maps invoker types to adapter types, so that an adapter can be created for an invoker type; a
 * mapping can be removed again.
 */
using com.mivenia.framework.common.services.interfaces;
using System;

namespace com.mivenia.framework.gui.command.adapter
{
    public interface ICommandAdapterMapService : ITechnicalService
    {
        void Register( Type invokerType, Type adapterType );
        CommandAdapter CreateAdapter( Type invokerType );

        void UnRegister( Type invokerType );
    }
}
