// Stand-in for the host platform's interface assembly Core.Interface (namespace
// Core.Interface.HardwarePack.Event): only the members that the pack calls.
using System;
using Core.Interface.HardwarePack.Data;
using Core.Interface.HardwarePack.System;

namespace Core.Interface.HardwarePack.Event
{
    public delegate void HardwareEventReceivedHandler(HardwareEventArgs eventArgs);
    public delegate void HardwareStateChangedHandler(HardwareStateEventArgs eventArgs);
    public delegate void HardwareStatusChangedHandler(HardwareStatusEventArgs eventArgs);

    /// <summary>
    /// An event raised by a node; a system-level event has no node ID or node name.
    /// </summary>
    public class HardwareEventArgs
    {
        public string SystemId { get; }
        public string NodeId { get; }
        public string NodeName { get; }
        public HardwareEventType EventType { get; }
        public DateTime EventTime { get; }

        public HardwareEventArgs(string systemId, string nodeId, string nodeName, HardwareEventType eventType, DateTime eventTime)
        {
            SystemId = systemId;
            NodeId = nodeId;
            NodeName = nodeName;
            EventType = eventType;
            EventTime = eventTime;
        }
    }

    /// <summary>
    /// A node's change to a new state.
    /// </summary>
    public class HardwareStateEventArgs
    {
        public string SystemId { get; }
        public string NodeId { get; }
        public string NodeName { get; }
        public DateTime EventTime { get; }
        public HardwareState State { get; }

        public HardwareStateEventArgs(string systemId, string nodeId, string nodeName, DateTime eventTime, HardwareState state)
        {
            SystemId = systemId;
            NodeId = nodeId;
            NodeName = nodeName;
            EventTime = eventTime;
            State = state;
        }
    }

    /// <summary>
    /// A system's change to a new connection status.
    /// </summary>
    public class HardwareStatusEventArgs
    {
        public string SystemId { get; }
        public DateTime EventTime { get; }
        public HardwareSystemStatus StatusCode { get; }

        public HardwareStatusEventArgs(string systemId, DateTime eventTime, HardwareSystemStatus statusCode)
        {
            SystemId = systemId;
            EventTime = eventTime;
            StatusCode = statusCode;
        }
    }
}
