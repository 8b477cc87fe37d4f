/*
 * Tests the mock system through MockSystemFactory and the Host helpers, covering type metadata,
 * settings parsing, the node tree, status transitions, commands, and timed simulations. Events go
 * into blocking collections. Next(0) asserts that an event was already raised during the call,
 * while Next() waits up to five seconds for it. Comparing a collection directly checks everything
 * it holds at that moment.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Core.Interface.HardwarePack.Data;
using Core.Interface.HardwarePack.Node;
using Core.Interface.HardwarePack.System;
using Xunit;

namespace HardwarePack.MockSystem.Tests
{
    /// <summary>
    /// One test a job of ../shared/jobs.md, driven as the host drives the pack; the jobs that wait
    /// for the 3 s simulations and the 30 s heartbeat are in classes of their own, so that they
    /// run in parallel.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void TypeGivesSettingsFormWhoseFilledTemplateIsAccepted()
        {
            var factory = new MockSystemFactory();
            HardwareSystemType type = factory.Type;
            Assert.Equal(("MHS", "Mock Hardware System", true, true), (type.Id, type.Name, type.IsExperimental, type.IsTest));

            var fields = type.Configuration.Fields.ToList();
            Assert.Equal(new[] { "address", "enableSystemEvents", "password", "createDelay", "connectDelay", "connectingDuration", "attributeA", "attributeB", "attributeC" },
                fields.Select(f => f.Id));
            // Each field is rendered as attribute-or-selector, kind, default, label, group.index
            // and required. For example, fields[5] is the Number field defaulting to 2000 at group
            // 1, position 2, and fields[8] is attribute C with default 0 at position 2.2.
            Assert.Equal(new[] { "settings:root > address|Text||Address|0.0|True", "settings:root > connectingDuration|Number|2000|Connecting Duration|1.2|False", "C|Number|0|Test Attribute C (Number)|2.2|False" },
                new[] { fields[0], fields[5], fields[8] }.Select(f => $"{f.AttributeName ?? f.Selector}|{f.Kind}|{f.DefaultValue}|{f.Label}|{f.GroupIndex}.{f.IndexInGroup}|{f.IsRequired}"));
            // connectingDuration has only a minimum of 0, while attribute C is bounded on both
            // sides, from -100 to 100.
            Assert.Equal((0, null), (fields[5].MinValue, fields[5].MaxValue));
            Assert.Equal((-100, 100), (fields[8].MinValue, fields[8].MaxValue));
            Assert.Equal(HardwareSystemConfigurationFieldKind.Password, fields[2].Kind);

            // Only the required values are filled in, and the other fields keep the template's
            // defaults. The Admin root's last child shows the decoded password, which proves the
            // filled template was accepted.
            XElement settings = XElement.Parse(type.Configuration.TemplateXml);
            settings.Element("address").Value = "localhost";
            settings.Element("password").Value = "c2VjcmV0";
            settings.Element("enableSystemEvents").Value = "false";
            Assert.Equal("Password: 'secret'", factory.Create("test", settings.ToString(), null).Nodes.First().Children.Last().Name);
        }

        [Fact]
        public void CreateReadsSettingsWithDefaults()
        {
            IHardwareSystem system = Host.Create();
            Assert.Equal(("test", HardwareSystemStatus.NotConnected), (system.Id, system.Status));

            // The config is parsed directly. The test expects "Address" to match the lower-case
            // element, "TRUE" to count as true, a whitespace-only connectingDuration to fall back
            // to 2000, and the absent delays to be 0.
            var config = new MockSystemConfig("<settings><Address>host</Address><password>cMOkc3M=</password>"
                + "<enableSystemEvents>TRUE</enableSystemEvents><connectingDuration> </connectingDuration></settings>");
            Assert.Equal(("host", "päss", true, 0, 0, 2000),
                (config.Address, config.Password, config.EnableSystemEvents, config.ArtificialCreateDelay, config.ArtificialConnectDelay, config.ConnectingDuration));
        }

        [Fact]
        public void NodesGiveTheWholeTree()
        {
            var roots = Host.Create().Nodes.ToList();
            // The Admin root's children carry the settings in their names rather than being
            // devices.
            Assert.Equal(new[] { "0 Admin", "1 Controller 1", "2 Controller 2", "3 State Demo" }, roots.Select(n => $"{n.Id} {n.Name}"));
            Assert.Equal(new[] { "Address: 'localhost'", "Password: 'secret'" }, roots[0].Children.Select(n => n.Name));
            Assert.Equal(new[] { "Connect system", "Disconnect system" }, roots[0].Type.GetAvailableCommands().Select(c => c.Id));

            HardwareNode subController = roots[2].Children.Last();
            // HardwareNode does not override Equals, so this checks that Parent is the same root
            // object.
            Assert.Equal(("2.2", "Sub-Controller 4", roots[2]), (subController.Id, subController.Name, subController.Parent));
            Assert.Equal(new[] { "2.2.1 Reader 4", "2.2.2 Door 4", "2.2.3 Input 4", "2.2.4 Output 4" }, subController.Children.Select(n => $"{n.Id} {n.Name}"));

            HardwareNode door = roots[1].Children.Last().Children.ElementAt(1);
            Assert.Equal(("1.2.2", "Door Strike"), (door.Id, door.Type.Id));
            Assert.Equal(new[] { "OTL", "DFO" }, door.Type.GetAvailableEventTypes().Select(e => e.Id));
            Assert.Equal(new[] { "Activated", "Deactivated", "Other" }, subController.Children.ElementAt(2).Type.GetAvailableStates().Select(s => s.Id));

            // The reader's six event types include the four access types listed here; the other
            // two are not checked in this test.
            var reader = Assert.IsAssignableFrom<IAccessNodeType>(subController.Children.First().Type);
            Assert.Equal(new[] { "Access Granted <<", "Access Granted >>" }, reader.GetAccessGrantedEventTypes().Select(e => e.Id));
            Assert.Equal(new[] { "Access Denied <<", "Access Denied >>" }, reader.GetAccessDeniedEventTypes().Select(e => e.Id));
            Assert.Equal(6, reader.GetAvailableEventTypes().Count());
        }

        [Fact]
        public void ConnectWaitsThenGoesConnectingAndConnected()
        {
            // With a 300 ms connect delay, Connect blocks for at least that long. Connecting is
            // raised before Connect returns, and Connected follows after the 50 ms connecting
            // duration.
            IHardwareSystem system = Host.Create(Host.Settings.Replace("</settings>", "<artificialConnectDelay>300</artificialConnectDelay></settings>"));
            var statuses = Host.Statuses(system);

            var watch = Stopwatch.StartNew();
            system.Connect();
            Assert.InRange(watch.ElapsedMilliseconds, 300, 5000);
            Assert.Equal(HardwareSystemStatus.Connecting, statuses.Next(0));
            Assert.Equal(HardwareSystemStatus.Connected, statuses.Next());
        }

        [Fact]
        public void AdminCommandsDisconnectAndReconnect()
        {
            // The connecting duration is raised to 1000 ms so that Disconnect arrives while the
            // system is still connecting. No late Connected may follow within 1.5 s, and a new
            // Connect must still complete.
            IHardwareSystem system = Host.Create(Host.Settings.Replace(">50<", ">1000<"));
            var statuses = Host.Statuses(system);

            system.SendCommand("0", "Connect system");
            Assert.Equal(HardwareSystemStatus.Connecting, statuses.Next(0));
            system.SendCommand("0", "Disconnect system");
            Assert.Equal(HardwareSystemStatus.ConnectedFailure, statuses.Next(0));
            statuses.AssertNone(1500);
            system.SendCommand("0", "Connect system");
            Assert.Equal(HardwareSystemStatus.Connecting, statuses.Next(0));
            Assert.Equal(HardwareSystemStatus.Connected, statuses.Next());
            Assert.Equal(HardwareSystemStatus.Connected, system.Status);
        }

        [Fact]
        public void ReaderModeCommandsRaiseModeEvents()
        {
            IHardwareSystem system = Host.Create();
            var events = Host.Events(system);

            // Each mode command raises its mode event at once, with or without the simulation
            // running. Enabling the simulation adds no event right away, and the command's "CARD"
            // yields the event "Card".
            system.SendCommand("2.1.1", "Set Reader Mode: PIN");
            system.SendCommand("2.1.1", "Enable events simulation");
            system.SendCommand("2.1.1", "Set Reader Mode: CARD");
            Assert.Equal(new[] { "2.1.1 Reader Mode: PIN", "2.1.1 Reader Mode: Card" }, events);
        }

        [Fact]
        public void OutputSetStateCommandsSetItsState()
        {
            IHardwareSystem system = Host.Create();
            var states = Host.States(system);

            // A set-state command raises its change synchronously, and GetState reflects it
            // straight afterwards.
            system.SendCommand("1.1.4", "Set State: Deactivated");
            Assert.Equal("1.1.4 Deactivated", states.Next(0));
            Assert.Equal("Deactivated", system.GetState("1.1.4").Id);
            system.SendCommand("1.1.4", "Set State: Activated");
            Assert.Equal("1.1.4 Activated", states.Next(0));

            // The output starts from Activated, so the simulation's first change is to
            // Deactivated. Disabling it at the end stops further changes.
            system.SendCommand("1.1.4", "Enable state changing simulation");
            Assert.Equal("1.1.4 Deactivated", states.Next());
            system.SendCommand("1.1.4", "Disable state changing simulation");
        }

        [Fact]
        public void StateDemoCommandsSelectEachStateOnce()
        {
            IHardwareSystem system = Host.Create();
            var states = Host.States(system);

            // All four types are sent in order and then Alarm again, but only Normal, Warning and
            // Alarm are expected. A command for the state the node is already in, which is Unknown
            // at first and Alarm for the repeat, raises no change.
            foreach (HardwareStateType type in Enum.GetValues<HardwareStateType>())
            {
                system.SendCommand("3", type.ToString());
            }

            system.SendCommand("3", HardwareStateType.Alarm.ToString());
            Assert.Equal(Enum.GetNames<HardwareStateType>().Skip(1).Select(name => "3 " + name), states);
            Assert.Equal(HardwareStateType.Alarm, system.GetState("3").Type);
        }

        [Fact]
        public void GetStateGivesNodeStateOrNull()
        {
            IHardwareSystem system = Host.Create();
            // Input 2.2.3 starts as Activated with the name "ON". A sub-controller has no state,
            // and an unknown ID gives null rather than throwing.
            Assert.Equal(("Activated", "ON"), (system.GetState("2.2.3").Id, system.GetState("2.2.3").Name));
            Assert.Null(system.GetState("2.2"));
            Assert.Null(system.GetState("9.9"));
        }
    }

    public class DoorSimulationTests
    {
        [Fact]
        public void DoorSimulationRaisesDoorEventsEveryThreeSecondsUntilDisabled()
        {
            IHardwareSystem system = Host.Create();
            var events = Host.Events(system);

            // The door raises OTL and then DFO. The second event should come one three-second
            // period after enabling, so the elapsed time must fall between 2.5 and 5 s. The 3.5 s
            // of silence after disabling is longer than one period.
            var watch = Stopwatch.StartNew();
            system.SendCommand("1.2.2", "Enable events simulation");
            Assert.Equal("1.2.2 OTL", events.Next());
            Assert.Equal("1.2.2 DFO", events.Next());
            Assert.InRange(watch.ElapsedMilliseconds, 2500, 5000);

            system.SendCommand("1.2.2", "Disable events simulation");
            events.AssertNone(3500);
        }
    }

    public class InputSimulationTests
    {
        [Fact]
        public void InputSimulationCyclesDioStatesUntilDisabled()
        {
            IHardwareSystem system = Host.Create();
            var states = Host.States(system);

            // Starting from Activated, the input cycles through Deactivated, Other and back to
            // Activated. After disabling, it stays in the last state.
            system.SendCommand("1.1.3", "Enable state changing simulation");
            Assert.Equal(new[] { "1.1.3 Deactivated", "1.1.3 Other", "1.1.3 Activated" }, new[] { states.Next(), states.Next(), states.Next() });

            system.SendCommand("1.1.3", "Disable state changing simulation");
            states.AssertNone(3500);
            Assert.Equal("Activated", system.GetState("1.1.3").Id);
        }
    }

    public class HeartbeatTests
    {
        [Fact]
        public void HeartbeatComesWithSystemEventsUntilDisposed()
        {
            // These settings turn on system events and use a zero connecting duration. Connecting
            // twice must still give exactly one heartbeat. The event reads " SH" because a null
            // node ID renders empty. By the time AssertNone(0) runs, the other checks have already
            // waited two seconds.
            string settings = Host.Settings.Replace(">false<", ">true<").Replace(">50<", ">0<");
            IHardwareSystem beating = Host.Create(settings), disposed = Host.Create(settings), silent = Host.Create(Host.Settings.Replace(">50<", ">0<"));
            var heartbeats = Host.Events(beating);
            var afterDispose = Host.Events(disposed);
            var withoutSystemEvents = Host.Events(silent);
            beating.Connect();
            beating.Connect();
            disposed.Connect();
            silent.Connect();
            ((IDisposable)disposed).Dispose();

            Assert.Equal(" SH", heartbeats.Next(40000));
            heartbeats.AssertNone(1000);
            afterDispose.AssertNone(1000);
            withoutSystemEvents.AssertNone(0);
        }
    }
}
