/*
 * Stores dialog commands for each node of a hierarchy and finds them either on one node or by
 * walking from a node up through its parents. A node is identified by an Id and must be known to
 * the injected hierarchy provider before commands can be registered on it. The command node for an
 * id is created on the first registration. A listener added in the constructor drops a node's
 * commands when the hierarchy reports that node removed. The public interface methods forward to
 * virtual Generic methods that subclasses can override.
 */
using System;
using System.Collections.Generic;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.service
{
    public class DefaultCommandManager : IDialogCommandManager,
                                         IDialogCommandProvider
    {
        /// <summary>
        /// Static, so it is shared by all instances; it numbers commands that are registered
        /// without a number.
        /// </summary>
        private static int _lastCommandNumber;

        /// <summary>
        /// Command nodes keyed by hierarchy id; an id gets an entry only when a command is first
        /// registered for it.
        /// </summary>
        private readonly IDictionary<Id, CommandNode> _commandNodes;
        private readonly IHierarchyProvider _hierarchyProvider;
 
        #region Constructors

        protected internal DefaultCommandManager(IHierarchyProvider hierarchyProvider)
        {
            _hierarchyProvider = hierarchyProvider;
            _commandNodes      = new Dictionary<Id, CommandNode>();

            // The listener holds a reference back to this manager and keeps _commandNodes in step
            // with removals in the hierarchy.
            hierarchyProvider.AddHierarchyProviderListener(new AnonymousClassHierarchyProviderListener(this));
        }

        #endregion

        public virtual void Dispose()
        {
            _commandNodes.Clear();
        }
 
        #region Methods
        
        /// <summary>
        /// Throws ArgumentException for ids the hierarchy does not know. A command whose Number is
        /// -1 gets the next value of the static counter: the first such command gets 0 and the next
        /// gets 1.
        /// </summary>
        protected internal virtual void GenericRegisterCommand(Id providerId, Command cmd)
        {
            if (!GenericIsKnownId(providerId))
            {
                throw new System.ArgumentException("providerId must be known: " + providerId);
            }

            CommandNode commandNode;

            if (_commandNodes.ContainsKey(providerId))
            {
                commandNode = _commandNodes[providerId];
                
            }
            else
            {
                commandNode               = new CommandNode();
                _commandNodes[providerId] = commandNode;
            }
            if(cmd.Number == -1)
            {
                cmd.Number = _lastCommandNumber;
                _lastCommandNumber++;
            }
            
            commandNode.RegisterCommand(cmd.Name, cmd);
        }

        /// <summary>
        /// An unknown id throws; a known id with no command node is ignored.
        /// </summary>
        protected internal virtual void GenericUnregisterCommand(Id providerId, Command cmd)
        {
            if (!GenericIsKnownId(providerId))
            {
                throw new ArgumentException("providerId must be known: " + providerId);
            }

            if (_commandNodes.ContainsKey(providerId))
            {
                CommandNode commandNode = _commandNodes[providerId];

                commandNode.UnregisterCommand(cmd.Name);
            }

        }

        protected internal virtual bool GenericIsKnownId(Id providerId)
        {
            return _hierarchyProvider.IsKnownNode(providerId);
        }

        /// <summary>
        /// Checks the node itself, then recurses to its parent until a node has the command or a
        /// root with a null parent is reached. An unknown id, whether at the start or along the
        /// chain, gives false instead of throwing.
        /// </summary>
        protected internal virtual bool GenericHasCommandInHierarchy(Id providerId, String commandName)
        {
            if (GenericIsKnownId(providerId))
            {
                if (_commandNodes.ContainsKey(providerId) && _commandNodes[providerId].HasCommand(commandName))
                {
                    return true;
                }
                Id parent = _hierarchyProvider.GetParentForChild(providerId);
                if (parent == null)
                {
                    return false;
                }
                return GenericHasCommandInHierarchy(parent, commandName);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Walks up the hierarchy like GenericHasCommandInHierarchy but returns the nearest match,
        /// so a child's command hides one with the same name on an ancestor. It throws
        /// ArgumentException for an unknown id or when a root is reached without a match.
        /// </summary>
        protected internal virtual Command GenericFindCommandInHierarchy(Id providerId, String commandName)
        {
            if (GenericIsKnownId(providerId))
            {
                Id       parent;

                if (_commandNodes.ContainsKey(providerId))
                {
                    CommandNode      commandNode = _commandNodes[providerId];

                    if (commandNode.HasCommand(commandName))
                    {
                        return commandNode.GetCommand(commandName);
                    }
                }

                parent = _hierarchyProvider.GetParentForChild(providerId);
                if (parent == null)
                {
                    throw new System.ArgumentException("Command " + commandName + " not available in hierarchy");
                }
                return GenericFindCommandInHierarchy(parent, commandName);
            }
            else
            {
                throw new System.ArgumentException("id must be known: " + providerId);
            }
        }

        /// <summary>
        /// Looks only at the node itself and gives false for an unknown id instead of throwing.
        /// </summary>
        protected internal virtual bool GenericHasCommandDirect(Id providerId, string commandName)
        {
            return GenericIsKnownId(providerId) && 
                   _commandNodes.ContainsKey(providerId) &&
                   _commandNodes[providerId].HasCommand(commandName);
        }

        /// <summary>
        /// Throws ArgumentException for an unknown id, for an id with no command node, and for a
        /// node that lacks the command.
        /// </summary>
        protected internal virtual Command GenericGetCommandDirect(Id providerId, string commandName)
        {
            if (GenericIsKnownId(providerId))
            {
                CommandNode commandNode;

                if (_commandNodes.ContainsKey(providerId))
                {
                    commandNode = _commandNodes[providerId];
                }
                else
                {
                    throw new System.ArgumentException("Command " + commandName + " not available for id " + providerId);
                }

                if (commandNode.HasCommand(commandName))
                {
                    return commandNode.GetCommand(commandName);
                }
                else
                {
                    throw new System.ArgumentException("Command " + commandName + " not available for id " + providerId);
                }
            }
            else
            {
                throw new System.ArgumentException("id must be known: " + providerId);
            }
        }

        #endregion
 
        #region IDialogCommandManager Members

        public void RegisterCommand(Id providerId, Command cmd)
        {
            GenericRegisterCommand(providerId, cmd);
        }

        public void UnregisterCommand(Id providerId, Command cmd)
        {
            GenericUnregisterCommand(providerId, cmd);
        }

        #endregion
 
        #region IDialogCommandProvider Members

        public bool HasCommandInHierarchy(Id providerId, String commandName)
        {
            return GenericHasCommandInHierarchy(providerId, commandName);
        }

        public Command FindCommandInHierarchy(Id providerId, String commandName)
        {
            return GenericFindCommandInHierarchy(providerId, commandName);
        }

        public bool HasCommandDirect(Id providerId, String commandName)
        {
            return GenericHasCommandDirect(providerId, commandName);
        }

        public Command GetCommandDirect(Id providerId, String commandName)
        {
            return GenericGetCommandDirect(providerId, commandName);
        }

        public bool IsKnownId(Id providerId)
        {
            return GenericIsKnownId(providerId);
        }

        #endregion
 
        #region convenience methods 

        /// <summary>
        /// Finds the command for the dialog that DialogManagerBase reports as current, trying that
        /// dialog's own node before its ancestors; it throws if none of them has the command.
        /// </summary>
        public Command GetCommandOfCurrentDialog(string commandName)
        {
            Id providerId;

            providerId = DialogManagerBase.Instanz.CurrentDialog.Id;

            if(!HasCommandDirect(providerId, commandName))
            {
                return FindCommandInHierarchy(providerId, commandName);
            }
            else
            {
                return GetCommandDirect(providerId, commandName); 
            }
        }

        #endregion

        #region Nested type: AnonymousClassHierarchyProviderListener
        /// <summary>
        /// Additions need no action because command nodes are created on registration; when a root
        /// or child is removed, its entry is deleted so its commands can no longer be found.
        /// </summary>
        private sealed class AnonymousClassHierarchyProviderListener : IHierarchyProviderListener
        {
            private readonly DefaultCommandManager _enclosingInstance;

            public AnonymousClassHierarchyProviderListener(DefaultCommandManager enclosingInstance)
            {
                _enclosingInstance = enclosingInstance;
            }

            public void RootAdded(Id rootId)
            {
                // do nothing

            }

            public void ChildAdded(Id parentId, Id childId)
            {
                // do nothing

            }

            public void RootRemoved(Id rootId)
            {
                // Dictionary.Remove returns false for a missing key, so removing an id that never
                // had commands does nothing.
                _enclosingInstance._commandNodes.Remove(rootId);
            }

            public void ChildRemoved(Id parentId, Id childId)
            {
                _enclosingInstance._commandNodes.Remove(childId);
            }
        }

        #endregion
    }
}
