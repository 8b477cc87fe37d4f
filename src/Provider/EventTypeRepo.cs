/*
 * Shared catalog of the event types that mock nodes can report, filed under reader and door
 * groups.
 */
using Core.Interface.HardwarePack.Data;

namespace HardwarePack.MockSystem.Provider
{
    public class EventTypeRepo : GroupedDataRepo<HardwareEventType>
    {
        public static readonly EventTypeRepo Instance = new EventTypeRepo();

        public const string G_READER = "Reader";
        public const string G_READER_GRANTED = "Reader Access Granted";
        public const string G_READER_DENIED = "Reader Access Denied";
        public const string G_DOOR = "Door";

        public const string E_READER_MODE_PIN = "Reader Mode: PIN";
        public const string E_READER_MODE_CARD = "Reader Mode: Card";

        private EventTypeRepo()
        {
            PopulateReaderEventTypes();
            PopulateDoorEventTypes();
        }

        private void PopulateReaderEventTypes()
        {
            InsertEntries(new string[,]
            {
                { "Access Denied <<", "Denied to get in" },
                { "Access Denied >>", "Denied to get out" },
            }, 
            G_READER, G_READER_DENIED);

            // Access events sit in two groups: the general Reader group and a granted or denied
            // group. So GetDataOfGroup(G_READER) returns all six reader event types, while
            // G_READER_GRANTED returns only two.
            InsertEntries(new string[,]
            {
                { "Access Granted <<", "Granted to get in" },
                { "Access Granted >>", "Granted to get out" },
            },
            G_READER, G_READER_GRANTED);

            // Unlike the access events, these two ids have public constants.
            InsertEntries(new string[,]
            {
                { E_READER_MODE_PIN, "Reader mode changed to accept PIN only" },
                { E_READER_MODE_CARD, "Reader mode changed to accept Card only" },
            },
            G_READER);
        }

        private void PopulateDoorEventTypes()
        {
            InsertEntries(new string[,]
            {
                { "OTL", "Door opened for too long" },
                { "DFO", "Door forced open" },
            },
            G_DOOR);
        }
    }
}
