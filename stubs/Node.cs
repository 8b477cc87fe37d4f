// Stand-in for the host platform's interface assembly Core.Interface (namespace
// Core.Interface.HardwarePack.Node): only the members that the pack calls.
using System.Collections.Generic;
using Core.Interface.HardwarePack.Data;
using Core.Interface.HardwarePack.System;

namespace Core.Interface.HardwarePack.Node
{
    /// <summary>
    /// What a kind of node offers: its commands, event types and states.
    /// </summary>
    public interface IHardwareNodeType
    {
        string Id { get; }

        IEnumerable<HardwareCommand> GetAvailableCommands();
        IEnumerable<HardwareEventType> GetAvailableEventTypes();
        IEnumerable<HardwareState> GetAvailableStates();
    }

    /// <summary>
    /// A node type that grants or denies access, such as a card reader.
    /// </summary>
    public interface IAccessNodeType : IHardwareNodeType
    {
        IEnumerable<HardwareEventType> GetAccessGrantedEventTypes();
        IEnumerable<HardwareEventType> GetAccessDeniedEventTypes();
    }

    /// <summary>
    /// A node of a hardware system's tree, as the pack builds it.
    /// </summary>
    public interface IHardwareNode
    {
        IHardwareSystem System { get; }
        IHardwareNodeType Type { get; }
        string Id { get; }
        string Name { get; }
        IEnumerable<IHardwareNode> Children { get; }
    }

    /// <summary>
    /// A node of a hardware system's tree, as the host reads it.
    /// </summary>
    public class HardwareNode
    {
        public string Id { get; private set; }
        public string Name { get; private set; }
        public IHardwareNodeType Type { get; private set; }
        public HardwareNode Parent { get; private set; }
        public IEnumerable<HardwareNode> Children { get; private set; }

        /// <summary>
        /// Converts the given nodes and all their descendants; parent is the converted parent of
        /// the given nodes, null for the roots.
        /// </summary>
        public static IEnumerable<HardwareNode> ConvertToHardwareNodesList(HardwareNode parent, IEnumerable<IHardwareNode> nodes)
        {
            var converted = new List<HardwareNode>();
            foreach (IHardwareNode node in nodes)
            {
                var hardwareNode = new HardwareNode { Id = node.Id, Name = node.Name, Type = node.Type, Parent = parent };
                hardwareNode.Children = ConvertToHardwareNodesList(hardwareNode, node.Children);
                converted.Add(hardwareNode);
            }

            return converted;
        }
    }
}
