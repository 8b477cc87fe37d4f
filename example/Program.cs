/*
 * Runs a mock hardware system from the console, with everything going through the system factory.
 * Events are subscribed before the tree is printed and before Connect is called, so the status
 * changes raised while connecting reach the handlers. The command loop then runs until standard
 * input ends, and the system is disposed after that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Interface.HardwarePack.Data;
using Core.Interface.HardwarePack.Node;
using Core.Interface.HardwarePack.System;

namespace HardwarePack.MockSystem.Example
{
    /// <summary>
    /// Does the host's part: prints the system type, creates a system from the settings file named
    /// by the first argument, prints its tree and its events, connects it, and then reads standard
    /// input a line at a time: "nodeId commandId" sends a command, "nodeId" alone prints the node's
    /// state.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var factory = new MockSystemFactory();
            HardwareSystemType type = factory.Type;
            Console.WriteLine($"System type {type.Id}: {type.Name} (experimental: {type.IsExperimental}, test: {type.IsTest})");
            foreach (HardwareSystemConfigurationField field in type.Configuration.Fields)
            {
                // A field that edits an element's text has a null AttributeName, so only its
                // selector is shown. An attribute field shows the selector followed by "@" and the
                // attribute, for example "... @C".
                string edits = field.AttributeName == null ? field.Selector : $"{field.Selector} @{field.AttributeName}";
                Console.WriteLine($"  field {field.Label}: {edits}, {field.Kind}, default '{field.DefaultValue}'");
            }

            IHardwareSystem system;
            try
            {
                // The state persister is passed as null. Only ArgumentException, which the factory
                // raises for bad settings XML, becomes exit code 1. A missing argument or an
                // unreadable file still ends the program with an exception.
                system = factory.Create("mock", File.ReadAllText(args[0]), null);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }

            // System-level events such as the heartbeat carry no node ID, so they are labelled
            // with the system ID instead.
            system.EventReceived += e => Print(e.NodeId == null ? $"system {e.SystemId}" : $"{e.NodeId} {e.NodeName}", $"event {e.EventType.Id}");
            system.StateChanged += e => Print($"{e.NodeId} {e.NodeName}", $"state {e.State.Id}");
            system.StatusChanged += e => Print($"system {e.SystemId}", $"status {e.StatusCode}");

            // The roots get no indent, and each level of recursion adds two spaces.
            PrintNodes(system, system.Nodes, "");
            system.Connect();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // The split is capped at two parts, so a command ID with spaces stays whole:
                // "1.1.4 Set State: Deactivated" gives "1.1.4" and "Set State: Deactivated". A
                // blank line gives one empty part and does nothing.
                string[] parts = line.Trim().Split(' ', 2);
                if (parts.Length == 2)
                {
                    system.SendCommand(parts[0], parts[1]);
                }
                else if (parts[0].Length > 0)
                {
                    // Null here means the node has no state, as for a sub-controller, or that the
                    // ID is unknown.
                    HardwareState state = system.GetState(parts[0]);
                    Console.WriteLine(state == null ? $"{parts[0]}: no state" : $"{parts[0]}: state {state.Id} ({state.Name})");
                }
            }

            (system as IDisposable)?.Dispose();
            return 0;
        }

        private static void Print(string source, string what)
        {
            // Local time with milliseconds, for example "12:00:00.250 system mock: status
            // Connecting".
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {source}: {what}");
        }

        private static void PrintNodes(IHardwareSystem system, IEnumerable<HardwareNode> nodes, string indent)
        {
            foreach (HardwareNode node in nodes)
            {
                IHardwareNodeType type = node.Type;
                // Nodes without a state show "none".
                Console.WriteLine($"{indent}{node.Id} {node.Name} [{type.Id}] state: {system.GetState(node.Id)?.Id ?? "none"}");
                PrintList(indent, "commands", type.GetAvailableCommands().Select(x => x.Id));
                PrintList(indent, "event types", type.GetAvailableEventTypes().Select(x => x.Id));
                PrintList(indent, "states", type.GetAvailableStates().Select(x => x.Id));
                // Only access node types also list their access-granted and access-denied event
                // types.
                if (type is IAccessNodeType access)
                {
                    PrintList(indent, "access granted", access.GetAccessGrantedEventTypes().Select(x => x.Id));
                    PrintList(indent, "access denied", access.GetAccessDeniedEventTypes().Select(x => x.Id));
                }

                PrintNodes(system, node.Children, indent + "  ");
            }
        }

        private static void PrintList(string indent, string title, IEnumerable<string> items)
        {
            // Empty lists are left out. The items are enumerated twice, once to check for any and
            // once to join them.
            if (items.Any())
            {
                Console.WriteLine($"{indent}    {title}: {string.Join(", ", items)}");
            }
        }
    }
}
