/*
 * Shared catalog of three states, all filed under the DIO group; CommandRepo reads this group to
 * build its set-state commands.
 */
using Core.Interface.HardwarePack.Data;

namespace HardwarePack.MockSystem.Provider
{
    public class StateRepo : GroupedDataRepo<HardwareState>
    {
        public static readonly StateRepo Instance = new StateRepo();

        public const string G_DIO = "DIO";
        public const string S_DIO_ACTIVATED = "Activated";
        public const string S_DIO_DEACTIVATED = "Deactivated";

        private StateRepo()
        {
            PopulateDioStates();
        }

        private void PopulateDioStates()
        {
            InsertEntries(new string[,]
            {
                { S_DIO_ACTIVATED, "ON" },
                { S_DIO_DEACTIVATED, "OFF" },
                { "Other", "???" },
            },
            G_DIO);
        }
    }
}
