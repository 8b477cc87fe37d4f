// Stand-in for the host platform's interface assembly Core.Interface (namespace
// Core.Interface.HardwarePack.Data): only the members that the pack calls.
using System.Collections.Generic;
using System.Linq;

namespace Core.Interface.HardwarePack.Data
{
    /// <summary>
    /// Kinds of state a node can be in.
    /// </summary>
    public enum HardwareStateType
    {
        Unknown,
        Normal,
        Warning,
        Alarm
    }

    /// <summary>
    /// A state a node can be in.
    /// </summary>
    public class HardwareState
    {
        public string Id { get; }
        public string Name { get; }
        public HardwareStateType Type { get; }

        public HardwareState(string id, string name) : this(id, name, HardwareStateType.Unknown) { }

        public HardwareState(string id, string name, HardwareStateType type)
        {
            Id = id;
            Name = name;
            Type = type;
        }
    }

    /// <summary>
    /// A command the operator can send to a node.
    /// </summary>
    public class HardwareCommand
    {
        public string Id { get; }
        public string Name { get; }

        /// <summary>
        /// The states of the node in which the command is offered; empty when it is offered in
        /// every state.
        /// </summary>
        public IEnumerable<HardwareState> States { get; }

        public HardwareCommand(string id, string name) : this(id, name, Enumerable.Empty<HardwareState>()) { }

        public HardwareCommand(string id, string name, IEnumerable<HardwareState> states)
        {
            Id = id;
            Name = name;
            States = states.ToList();
        }
    }

    /// <summary>
    /// A kind of event a node can raise.
    /// </summary>
    public class HardwareEventType
    {
        public string Id { get; }
        public string Name { get; }

        public HardwareEventType(string id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    /// <summary>
    /// Storage the host hands to a factory for a system's state.
    /// </summary>
    public interface IStatePersister
    {
    }
}
