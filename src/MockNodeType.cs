/*
 * Base class for the behaviour of one kind of mock node. Subclasses supply an Id and may override
 * the command, event type and state lists and HandleCommand. It keeps the node's current state and
 * raises StateChanged only when that state actually changes. Subclasses call NotifyEventReceived
 * to raise EventReceived. Both event payloads are built from Node and Node.System, so Node must be
 * set before a state change or event that has subscribers; MockNode.Create does this.
 */
using Core.Interface.HardwarePack.Data;
using Core.Interface.HardwarePack.Event;
using Core.Interface.HardwarePack.Node;
using HardwarePack.MockSystem.Provider;
using System;
using System.Collections.Generic;

namespace HardwarePack.MockSystem
{
    public abstract class MockNodeType : IHardwareNodeType
    {
        public abstract string Id { get; }
        public virtual string Name => Id;

        public virtual IHardwareNode Node { get; internal set; }

        protected HardwareState _state;
        public virtual HardwareState State
        {
            get { return _state; }
            set
            {
                // Assigning the current value again returns early, so no duplicate StateChanged is
                // raised.
                if (_state == value) { return; }
                _state = value;

                // Copying the delegate to a local keeps the null check and the call on the same
                // invocation list, even if a handler unsubscribes in between.
                HardwareStateChangedHandler handler = StateChanged;
                if (handler != null)
                {
                    var eventArgs = new HardwareStateEventArgs(
                        systemId: Node.System.Id,
                        nodeId: Node.Id,
                        nodeName: Node.Name,
                        eventTime: DateTime.UtcNow,
                        state: _state);
                    handler(eventArgs);
                }
            }
        }

        public event HardwareEventReceivedHandler EventReceived;
        public event HardwareStateChangedHandler StateChanged;

        #region Members of IHardwareNodeType

        /// <summary>
        /// The defaults return the repos' shared empty arrays, so a node kind that overrides
        /// nothing offers no commands, event types or states.
        /// </summary>
        public virtual IEnumerable<HardwareCommand> GetAvailableCommands() => CommandRepo.Instance.Empty;

        public virtual IEnumerable<HardwareEventType> GetAvailableEventTypes() => EventTypeRepo.Instance.Empty;

        public virtual IEnumerable<HardwareState> GetAvailableStates() => StateRepo.Instance.Empty;

        #endregion Members of IHardwareNodeType

        protected virtual void NotifyEventReceived(HardwareEventType eventType)
        {
            HardwareEventReceivedHandler handler = EventReceived;
            if (handler != null)
            {
                var eventArgs = new HardwareEventArgs(
                        systemId: Node.System.Id,
                        nodeId: Node.Id,
                        nodeName: Node.Name,
                        eventType: eventType,
                        eventTime: DateTime.UtcNow);
                handler(eventArgs);
            }
        }

        public virtual void HandleCommand(string commandId) { }
    }
}
