/*
 * Represents one node in the mock hardware tree. It holds the node's identity, a parent link and a
 * list of children, and hands behaviour, state and events to a MockNodeType instance. The
 * constructor is private, so Create is the only way to get a node. Create builds the node and a
 * new T and links each to the other. AddChild is how the tree is built, and it also sets the
 * child's Parent so the tree can be walked upward.
 */
using System.Collections.Generic;
using Core.Interface.HardwarePack.Node;
using Core.Interface.HardwarePack.System;
using System;
using Core.Interface.HardwarePack.Data;
using Core.Interface.HardwarePack.Event;

namespace HardwarePack.MockSystem
{
    public class MockNode : IHardwareNode
    {
        /// <summary>
        /// Assigned once in Create, after the type instance is linked back to this node. State, the
        /// events and HandleCommand all read it.
        /// </summary>
        private MockNodeType _type;
        private readonly ICollection<IHardwareNode> _children = new List<IHardwareNode>();

        private MockNode() { }

        #region Properties

        public IHardwareSystem System { get; private set; }

        public IHardwareNodeType Type => _type;

        public string Id { get; private set; }

        public string Name { get; private set; }

        public HardwareState State => _type.State;

        public IHardwareNode Parent { get; private set; }

        public IEnumerable<IHardwareNode> Children => _children;

        #endregion Properties

        #region Events

        /// <summary>
        /// Subscribing here subscribes on the type object itself, so handlers receive what the type
        /// raises, with arguments naming this node.
        /// </summary>
        public event HardwareEventReceivedHandler EventReceived
        {
            add { _type.EventReceived += value; }
            remove { _type.EventReceived -= value; }
        }

        public event HardwareStateChangedHandler StateChanged
        {
            add { _type.StateChanged += value; }
            remove { _type.StateChanged -= value; }
        }

        #endregion Events

        #region Methods

        public void AddChild(MockNode child)
        {
            _children.Add(child);
            child.Parent = this;
        }

        public void HandleCommand(string commandId)
        {
            _type.HandleCommand(commandId);
        }

        #endregion Methods

        #region Factory

        public static MockNode Create<T>(IHardwareSystem system, string id, string name) where T : MockNodeType
        {
            MockNode node = new MockNode
            {
                System = system,
                Id = id,
                Name = name,
            };

            T nodeType = Activator.CreateInstance<T>();
            nodeType.Node = node;
            node._type = nodeType;

            return node;
        }

        #endregion Factory
    }
}
