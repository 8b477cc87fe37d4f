/*
 * Mock digital output that reuses the input node's states and simulation, and can also be set to
 * activated or deactivated directly.
 */
using System.Collections.Generic;
using Core.Interface.HardwarePack.Data;
using HardwarePack.MockSystem.Provider;

namespace HardwarePack.MockSystem.NodeType
{
	public class Output:Input
	{
		public override string Id => "Digital Output";

		public override IEnumerable<HardwareCommand> GetAvailableCommands() => CommandRepo.Instance.GetDataOfGroup(nameof(Output));

		public override void HandleCommand(string commandId)
		{
			switch (commandId)
			{
				case CommandRepo.C_STATE_SET_ACTIVATED:
					State = StateRepo.Instance.GetData(StateRepo.S_DIO_ACTIVATED);
					break;
				case CommandRepo.C_STATE_SET_DEACTIVATED:
					State = StateRepo.Instance.GetData(StateRepo.S_DIO_DEACTIVATED);
					break;
				// Other ids, including the simulation commands, go to the input handler, which
				// ignores any id it does not match.
				default:
					base.HandleCommand(commandId);
					break;
			}
		}
	}
}
