using System.Collections.Concurrent;
using Core.Interface.HardwarePack.System;
using Xunit;

namespace HardwarePack.MockSystem.Tests
{
    /// <summary>
    /// Drives a mock system as the host does, through MockSystemFactory, and waits for its events
    /// with a bounded wait.
    /// </summary>
    internal static class Host
    {
        /// <summary>
        /// Plain settings: the password is "secret" Base64-encoded, the connecting duration short.
        /// </summary>
        public const string Settings = "<settings><address>localhost</address><password>c2VjcmV0</password>"
            + "<enableSystemEvents>false</enableSystemEvents><connectingDuration>50</connectingDuration></settings>";

        public static IHardwareSystem Create(string settingsXml = Settings) => new MockSystemFactory().Create("test", settingsXml, null);

        /// <summary>
        /// Each node event as "nodeId eventTypeId".
        /// </summary>
        public static BlockingCollection<string> Events(IHardwareSystem system)
        {
            var events = new BlockingCollection<string>();
            system.EventReceived += e => events.Add($"{e.NodeId} {e.EventType.Id}");
            return events;
        }

        /// <summary>
        /// Each state change as "nodeId stateId".
        /// </summary>
        public static BlockingCollection<string> States(IHardwareSystem system)
        {
            var states = new BlockingCollection<string>();
            system.StateChanged += e => states.Add($"{e.NodeId} {e.State.Id}");
            return states;
        }

        public static BlockingCollection<HardwareSystemStatus> Statuses(IHardwareSystem system)
        {
            var statuses = new BlockingCollection<HardwareSystemStatus>();
            system.StatusChanged += e => statuses.Add(e.StatusCode);
            return statuses;
        }

        public static T Next<T>(this BlockingCollection<T> items, int timeoutMs = 5000)
        {
            Assert.True(items.TryTake(out T item, timeoutMs), "nothing arrived in time");
            return item;
        }

        public static void AssertNone<T>(this BlockingCollection<T> items, int waitMs)
        {
            Assert.False(items.TryTake(out T item, waitMs), $"unexpected {item}");
        }
    }
}
