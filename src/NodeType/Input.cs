/*
 * Mock digital input that starts in the first digital I/O state; enabling simulation cycles
 * through those states every three seconds until simulation is disabled.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Interface.HardwarePack.Data;
using HardwarePack.MockSystem.Helper;
using HardwarePack.MockSystem.Provider;

namespace HardwarePack.MockSystem.NodeType
{
	public class Input:MockNodeType
	{
		public Input()
		{
			// First() throws if the digital I/O group has no states.
			_state = GetAvailableStates().First();
		}

		public override string Id => "Digital Input";

		public override IEnumerable<HardwareState> GetAvailableStates() => StateRepo.Instance.GetDataOfGroup(StateRepo.G_DIO);

		public override IEnumerable<HardwareCommand> GetAvailableCommands() => CommandRepo.Instance.GetDataOfGroup(nameof(Input));

		public override void HandleCommand(string commandId)
		{
			switch (commandId)
			{
				case CommandRepo.C_STATE_ENABLE_SIMULATION:
					_timer?.Stop();
					var states = GetAvailableStates().ToList();
					// Starting at index 1 makes the first tick move away from the initial state at
					// index 0; with two states this gives 1, 0, 1, and so on.
					var action = states.IterateItem(1, state => State = state);
					_timer = TimerUtil.Start(3000, 0, action);
					break;
				case CommandRepo.C_STATE_DISABLE_SIMULATION:
					_timer?.Stop();
					break;
			}
		}

		private System.Threading.Timer _timer;
	}
}
