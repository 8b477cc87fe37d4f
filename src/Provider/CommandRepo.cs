/*
 * A catalog of the commands that mock nodes can offer, held in one shared instance and filed under
 * groups named after node kinds. The constructor fills it in four steps. Each command id is its
 * user-facing text, and the admin ids are the ones MockSystem matches in its switch. The state
 * commands read StateRepo.Instance, so that repo is initialised during this constructor.
 */
using Core.Interface.HardwarePack.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HardwarePack.MockSystem.Provider
{
    public class CommandRepo : GroupedDataRepo<HardwareCommand>
    {
        /// <summary>
        /// Built once, on first use of the class; every node type reads this same instance.
        /// </summary>
        public static readonly CommandRepo Instance = new CommandRepo();

        #region Command IDs

        public const string G_READER = "Reader";
        public const string G_DOOR = "Door";
        public const string G_INPUT = "Input";
        public const string G_OUTPUT = "Output";
        public const string G_ADMIN = "Admin";

        public const string C_READER_MODE_PIN = "Set Reader Mode: PIN";
        public const string C_READER_MODE_CARD = "Set Reader Mode: CARD";

        public const string C_DOOR_ENABLE_SIMULATION = "Enable events simulation";
        public const string C_DOOR_DISABLE_SIMULATION = "Disable events simulation";

        public const string C_STATE_ENABLE_SIMULATION = "Enable state changing simulation";
        public const string C_STATE_DISABLE_SIMULATION = "Disable state changing simulation";
        public const string C_STATE_SET_ACTIVATED = "Set State: Activated";
        public const string C_STATE_SET_DEACTIVATED = "Set State: Deactivated";

        public const string C_ADMIN_CONNECT = "Connect system";
        public const string C_ADMIN_DISCONNECT = "Disconnect system";

        #endregion Command IDs

        private CommandRepo()
        {
            PopulateReaderCommands();
            PopulateDoorCommands();
            PopulateStateCommands();
            PopulateAdminCommands();
        }

        private void PopulateReaderCommands()
        {
            // Each row is an id and then a name; InsertEntries builds each HardwareCommand through
            // its (id, name) constructor.
            InsertEntries(new string[,]
            {
                { C_READER_MODE_PIN, "Set reader mode to accept PIN only." },
                { C_READER_MODE_CARD, "Set reader mode to accept Card only." },
            },
            G_READER);
        }

        private void PopulateDoorCommands()
        {
            InsertEntries(new string[,]
            {
                { C_DOOR_ENABLE_SIMULATION, "Periodically firing door events." },
                { C_DOOR_DISABLE_SIMULATION, "Stop the simulation." },
            },
            G_DOOR);
        }

        private void PopulateStateCommands()
        {
            // Both simulation commands are filed under Input and Output at once, because one entry
            // can carry several groups.
            InsertEntries(new string[,]
            {
                { C_STATE_ENABLE_SIMULATION, "Periodically changing input state." },
                { C_STATE_DISABLE_SIMULATION, "Stop the simulation." },
            },
            G_INPUT, G_OUTPUT);

            var dioStates = StateRepo.Instance.GetDataOfGroup(StateRepo.G_DIO);
            var commands = new[]
            {
                CreateStateCommandData(C_STATE_SET_ACTIVATED, "Change state to activated", dioStates, StateRepo.S_DIO_ACTIVATED),
                CreateStateCommandData(C_STATE_SET_DEACTIVATED, "Change state to deactivated", dioStates, StateRepo.S_DIO_DEACTIVATED),
            };

            // The two set-state commands are filed under Output only, not Input.
            InsertEntries(commands, G_OUTPUT);
        }

        private void PopulateAdminCommands()
        {
            InsertEntries(new string[,]
            {
                { C_ADMIN_CONNECT, "Simulate system reconnecting (connecting then connected)." },
                { C_ADMIN_DISCONNECT, "Simulate system connection failure (error)." },
            },
            G_ADMIN);
        }

        /// <summary>
        /// Passes the DIO states other than the one named by relatedStateId; for "Set State:
        /// Activated" that leaves Deactivated and Other. Ids inserted here must not repeat an
        /// earlier id, or InsertEntries throws.
        /// </summary>
        private static Tuple<string, HardwareCommand> CreateStateCommandData(string commandId, string commandName,
            IEnumerable<HardwareState> states, string relatedStateId)
        {
            var availableStates = states.Where(x => x.Id != relatedStateId);
            var commandData = new HardwareCommand(commandId, commandName, availableStates);
            return Tuple.Create(commandId, commandData);
        }
    }
}
