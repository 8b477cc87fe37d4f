using System.Collections.Generic;
using Core.Interface.HardwarePack.Data;
using HardwarePack.MockSystem.Provider;

namespace HardwarePack.MockSystem.NodeType
{
	/// <summary>
	/// Inherits the DIO states and the timed simulation from Input, and adds direct set commands.
	/// </summary>
	public class Output:Input
	{
		public override string Id => "Digital Output";

		public override IEnumerable<HardwareCommand> GetAvailableCommands() => CommandRepo.Instance.GetDataOfGroup(nameof(Output));

		public override void HandleCommand(string commandId)
		{
			switch (commandId)
			{
				case "Set State: Activated":
					State = StateRepo.Instance.GetData("Activated");
					break;
				case "Set State: Deactivated":
					State = StateRepo.Instance.GetData("Deactivated");
					break;
				default:
					// Any other command, such as enabling or disabling the simulation, falls
					// through to Input.
					base.HandleCommand(commandId);
					break;
			}
		}
	}
}
