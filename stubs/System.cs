// Stand-in for the host platform's interface assembly Core.Interface (namespace
// Core.Interface.HardwarePack.System): only the members that the pack calls.
using System.Collections.Generic;
using Core.Interface.HardwarePack.Data;
using Core.Interface.HardwarePack.Event;
using Core.Interface.HardwarePack.Node;

namespace Core.Interface.HardwarePack.System
{
    /// <summary>
    /// A system's connection status; a system not yet connected has the first value.
    /// </summary>
    public enum HardwareSystemStatus
    {
        NotConnected,
        Connecting,
        Connected,
        ConnectedFailure
    }

    /// <summary>
    /// A hardware system as the host drives it.
    /// </summary>
    public interface IHardwareSystem
    {
        HardwareSystemType Type { get; }
        string Id { get; }
        HardwareSystemStatus Status { get; }
        IEnumerable<HardwareNode> Nodes { get; }

        event HardwareEventReceivedHandler EventReceived;
        event HardwareStateChangedHandler StateChanged;
        event HardwareStatusChangedHandler StatusChanged;

        void Connect();
        HardwareState GetState(string nodeId);
        void SendCommand(string nodeId, string commandId);
    }

    /// <summary>
    /// The class the host loads from a hardware pack to create its systems.
    /// </summary>
    public interface IHardwareSystemFactory
    {
        HardwareSystemType Type { get; }

        IHardwareSystem Create(string systemId, string settingsXml, IStatePersister statePersister);
    }

    /// <summary>
    /// Describes a kind of hardware system to the host.
    /// </summary>
    public class HardwareSystemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsExperimental { get; set; }
        public bool IsTest { get; set; }
        public HardwareSystemConfiguration Configuration { get; set; }
    }

    /// <summary>
    /// The settings XML template of a system type and the fields of its settings form.
    /// </summary>
    public class HardwareSystemConfiguration
    {
        public string TemplateXml { get; set; }
        public IEnumerable<HardwareSystemConfigurationField> Fields { get; set; }
    }
}
