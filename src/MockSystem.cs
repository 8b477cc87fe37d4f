/*
 * Simulates a whole hardware system over a fixed tree of mock nodes. The constructor builds the
 * tree: an admin node with two info children, two controllers each holding two sub-controllers of
 * four devices, and a state demo node. It then forwards every node's EventReceived and
 * StateChanged to the system's own events. Connect moves Status to Connecting and, after a delay,
 * to Connected, and starts a heartbeat timer when system events are enabled; Dispose stops that
 * timer. Commands for node id "0" drive the connection status, while other ids are looked up in
 * the tree and passed to that node.
 */
using Core.Interface.HardwarePack.Node;
using Core.Interface.HardwarePack.System;
using Core.Interface.HardwarePack.Event;
using HardwarePack.MockSystem.Helper;
using System.Threading;
using System;
using HardwarePack.MockSystem.Provider;
using Core.Interface.HardwarePack.Data;
using System.Linq;
using System.Collections.Generic;

namespace HardwarePack.MockSystem
{
    public class MockSystem : IHardwareSystem, IDisposable
    {
        /// <summary>
        /// Commands for this id never reach a node; SendCommand routes them to HandleAdminCommand.
        /// </summary>
        private const string AdminNodeId = "0";

        private HardwareSystemStatus _status;
        private readonly MockSystemConfig _config;
        private static readonly HardwareEventType HeartBeatEventType = new HardwareEventType("SH", "System Heartbeat");
        /// <summary>
        /// Heartbeat period in milliseconds: 30 * 1000 = 30000.
        /// </summary>
        private const int HeartbeatInterval = 30 * 1000;

        /// <summary>
        /// Holds only the top-level nodes; descendants are reached through Children, as GetAllNodes
        /// does.
        /// </summary>
        protected readonly IList<IHardwareNode> _nodes = new List<IHardwareNode>();
        /// <summary>
        /// Per-name counter used by CreateNode; it lives for the whole system, so numbering
        /// continues across parents rather than restarting under each one.
        /// </summary>
        private readonly IDictionary<string, int> _nodeNameCounts = new Dictionary<string, int>();
        private Timer _heartbeatTimer;

        #region Members of IHardwareSystem

        public HardwareSystemType Type => MockSystemType.Instance;

        public string Id { get; }

        public HardwareSystemStatus Status
        {
            get { return _status; }
            private set
            {
                // Only a real change raises StatusChanged, so repeated disconnect commands notify
                // once.
                if (value == _status) return;

                _status = value;

                HardwareStatusChangedHandler handler = StatusChanged;
                if (handler != null)
                {
                    var eventArgs = new HardwareStatusEventArgs(systemId: Id, eventTime: DateTime.UtcNow, statusCode: _status);
                    handler(eventArgs);
                }
            }
        }

        public IEnumerable<HardwareNode> Nodes => HardwareNode.ConvertToHardwareNodesList(null, _nodes);

        public MockSystem(string systemId, MockSystemConfig config)
        {
            Id = systemId;
            _config = config ?? throw new ArgumentNullException(nameof(config));

            // Hooking must come after creation, because HookNodeEvents walks the tree that
            // CreateNodeHierarchy fills.
            CreateNodeHierarchy();
            HookNodeEvents(_nodes);

            // The delay blocks the constructing thread after the tree is ready; a value of zero or
            // less skips it.
            if (_config.ArtificialCreateDelay > 0)
            {
                Thread.Sleep(_config.ArtificialCreateDelay);
            }
        }

        public void Connect()
        {
            if (_config.ArtificialConnectDelay > 0)
            {
                Thread.Sleep(_config.ArtificialConnectDelay);
            }

            // SimulateReconnection returns at once with Status set to Connecting; Connected
            // arrives later from a timer callback.
            SimulateReconnection();
            StartSimulatingHeartbeats();
        }

        public void Dispose()
        {
           StopSimulatingHeartbeats();
        }

        #endregion Members of IHardwareSystem

        #region Methods for finding nodes

        /// <summary>
        /// Depth-first pre-order walk: each top-level node is yielded before its descendants,
        /// giving "0", "a", "b", "1", "1.1", "1.1.1" … "1.1.4", "1.2", and so on. It is lazy, so
        /// each call walks the tree as it is at that moment.
        /// </summary>
        private IEnumerable<IHardwareNode> GetAllNodes()
        {
            if (_nodes == null) yield break;

            foreach (IHardwareNode node in _nodes)
            {
                yield return node;

                foreach (IHardwareNode child in GetAllDescendants(node))
                {
                    yield return child;
                }
            }
        }

        private IEnumerable<IHardwareNode> GetAllDescendants(IHardwareNode node)
        {
            if (node.Children == null) yield break;

            foreach (IHardwareNode child in node.Children)
            {
                yield return child;

                foreach (IHardwareNode descendant in GetAllDescendants(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// SingleOrDefault returns null when no node has the id and throws if two do, so ids must
        /// be unique across the whole tree, as the ids built below are.
        /// </summary>
        internal IHardwareNode FindNode(string nodeId)
        {
            return GetAllNodes().SingleOrDefault(node => node.Id == nodeId);
        }

        #endregion Methods for finding nodes

        #region Methods for hooking node events with system events

        public event HardwareEventReceivedHandler EventReceived;
        public event HardwareStateChangedHandler StateChanged;
        public event HardwareStatusChangedHandler StatusChanged;

        /// <summary>
        /// Recurses into Children so descendants at every depth are forwarded. Each lambda reads
        /// the system event when it fires, so handlers added to the system after construction still
        /// receive node events.
        /// </summary>
        private void HookNodeEvents(IEnumerable<IHardwareNode> nodes)
        {
            foreach (IHardwareNode node in nodes)
            {
                if (node is MockNode mn)
                {
                    mn.EventReceived += (eventArgs) => EventReceived?.Invoke(eventArgs);
                    mn.StateChanged += (eventArgs) => StateChanged?.Invoke(eventArgs);
                }

                HookNodeEvents(node.Children);
            }
        }

        #endregion Methods for hooking node events with system events

        #region Get

        /// <summary>
        /// Returns null for an unknown id or for a node that is not a MockNode.
        /// </summary>
        public HardwareState GetState(string nodeId)
        {
            var node = FindNode(nodeId) as MockNode;
            return node?.State;
        }

        #endregion Get

        #region Send Commands 

        public void SendCommand(string nodeId, string commandId)
        {
            // Example: SendCommand("0", "Disconnect system") sets Status to ConnectedFailure and
            // touches no node.
            if (nodeId == AdminNodeId)
            {
                HandleAdminCommand(commandId);
                return;
            }

            // Unknown ids and nodes that are not MockNode are ignored.
            IHardwareNode node = FindNode(nodeId);
            (node as MockNode)?.HandleCommand(commandId);
        }

        private void HandleAdminCommand(string commandId)
        {
            // Admin commands not matched here fall through and do nothing.
            switch (commandId)
            {
                case CommandRepo.C_ADMIN_CONNECT:
                    SimulateReconnection();
                    break;

                case CommandRepo.C_ADMIN_DISCONNECT:
                    Status = HardwareSystemStatus.ConnectedFailure;
                    break;
            }
        }

        #endregion Send Commands

        #region Simulations

        private void SimulateReconnection()
        {
            Status = HardwareSystemStatus.Connecting;

            TimerUtil.RunDelayed(_config.ConnectingDuration, () =>
            {
                // A disconnect while connecting wins: only a system still connecting gets connected.
                if (Status == HardwareSystemStatus.Connecting) Status = HardwareSystemStatus.Connected;
            });
        }

        #endregion Simulations

        #region Create Nodes

        private void CreateNodeHierarchy()
        {
            _nodes.Clear();

            // The admin node and its info children pass false, so their names get no number, but
            // they still go through the name counter.
            MockNode admin = CreateNode<NodeType.Admin>(AdminNodeId, "Admin", false);
            admin.AddChild(CreateNode<NodeType.AdminInfo>("a", $"Address: '{_config.Address}'", false));
            admin.AddChild(CreateNode<NodeType.AdminInfo>("b", $"Password: '{_config.Password}'", false));

            _nodes.Add(admin);

            for (int i = 1; i <= 2; i++)
            {
                // Ids "1" and "2"; the shared counter names them "Controller 1" and "Controller
                // 2".
                _nodes.Add(CreateController(i.ToString()));
            }

            _nodes.Add(CreateNode<NodeType.StateDemo>("3", "State Demo", false));
        }

        private IHardwareNode CreateController(string id)
        {
            MockNode controller = CreateNode<NodeType.Controller>(id, "Controller", true);

            for (int i = 1; i <= 2; i++)
            {
                // Sub-controller ids are "<controller>.1" and "<controller>.2". Their names use
                // one counter across both controllers, so controller 2 holds Sub-Controller 3 and
                // 4.
                controller.AddChild(CreateSubController($"{id}.{i}"));
            }

            return controller;
        }

        private MockNode CreateSubController(string id)
        {
            MockNode subController = CreateNode<NodeType.Controller>(id, "Sub-Controller", true);
            // Device ids extend the sub-controller id; for example, "2.1.4" is the Output under
            // sub-controller "2.1".
            subController.AddChild(CreateNode<NodeType.Reader>(id + ".1", "Reader", true));
            subController.AddChild(CreateNode<NodeType.Door>(id + ".2", "Door", true));
            subController.AddChild(CreateNode<NodeType.Input>(id + ".3", "Input", true));
            subController.AddChild(CreateNode<NodeType.Output>(id + ".4", "Output", true));
            return subController;
        }

        /// <summary>
        /// Numbering is per distinct name string. The counter starts at 1 and increases on every
        /// call, even when appendSuffix is false, so "Reader" becomes Reader 1 through Reader 4
        /// across the four sub-controllers.
        /// </summary>
        private MockNode CreateNode<T>(string id, string name, bool appendSuffix = true) where T : MockNodeType
        {
            if (!_nodeNameCounts.ContainsKey(name))
            {
                _nodeNameCounts[name] = 1;
            }

            int count = _nodeNameCounts[name]++;
            string fullName = appendSuffix ? $"{name} {count}" : name;

            return MockNode.Create<T>(this, id, fullName);
        }

        #endregion Create Nodes

        #region Generate self simulated events

        private void StartSimulatingHeartbeats()
        {
            if (_config.EnableSystemEvents)
            {
                // The first tick is delayed by ConnectingDuration plus one interval, so with the
                // 2000 ms default it comes after 32000 ms. A second connect replaces the earlier timer.
                StopSimulatingHeartbeats();
                _heartbeatTimer = TimerUtil.Start(HeartbeatInterval, _config.ConnectingDuration + HeartbeatInterval, OnHeartbeat);
            }
        }

        /// <summary>
        /// Does nothing when Connect never started a timer, so Dispose can run before Connect or
        /// with system events disabled.
        /// </summary>
        private void StopSimulatingHeartbeats()
        {
            var timer = _heartbeatTimer;
            if (timer == null) return;

            TimerUtil.Stop(timer);
        }

        private void OnHeartbeat()
        {
            // Heartbeats carry only the system id; node id and node name are null because the
            // event belongs to no node.
            var heartBeatEvent = new HardwareEventArgs(Id, null, null, HeartBeatEventType, DateTime.UtcNow);
            EventReceived?.Invoke(heartBeatEvent);
        }

        #endregion Generate self simulated events
    }
}
