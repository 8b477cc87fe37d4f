/*
 * Mock door node that, once simulation is enabled, raises its group's event types in turn every
 * three seconds until simulation is disabled.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Interface.HardwarePack.Data;
using HardwarePack.MockSystem.Helper;
using HardwarePack.MockSystem.Provider;

namespace HardwarePack.MockSystem.NodeType
{
	public class Door:MockNodeType
	{
		public override string Id => "Door Strike";

		public override IEnumerable<HardwareEventType> GetAvailableEventTypes() => EventTypeRepo.Instance.GetDataOfGroup(nameof(Door));

		public override IEnumerable<HardwareCommand> GetAvailableCommands() => CommandRepo.Instance.GetDataOfGroup(nameof(Door));

		public override void HandleCommand(string commandId)
		{
			switch (commandId)
			{
				case CommandRepo.C_DOOR_ENABLE_SIMULATION:
					// Stopping any running timer first keeps repeated enables from leaving two
					// timers firing.
					_timer?.Stop();
					var ids = GetAvailableEventTypes().ToList();
					// No delay, so the first event type fires at once; after that the timer moves
					// one item on every 3000 ms.
					_timer = TimerUtil.Start(3000, 0, ids.IterateItem(0, NotifyEventReceived));
					break;
				case CommandRepo.C_DOOR_DISABLE_SIMULATION:
					// Disposes the timer; a later enable starts a new one.
					_timer?.Stop();
					break;
			}
		}

		private System.Threading.Timer _timer;
	}
}
