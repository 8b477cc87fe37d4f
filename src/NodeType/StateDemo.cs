/*
 * Demo node with one state for each HardwareStateType value, each also offered as a command; a
 * command whose id names a state switches to that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.HardwarePack.Data;

namespace HardwarePack.MockSystem.NodeType
{
    public class StateDemo:MockNodeType
    {
	    public StateDemo()
	    {
		    // Starts in the state built from the first value that Enum.GetValues returns.
		    _state = States.First();
	    }

		public override string Id => "State Demo";

		public override IEnumerable<HardwareState> GetAvailableStates() => States;

		public override IEnumerable<HardwareCommand> GetAvailableCommands() => Commands;

		public override void HandleCommand(string commandId)
		{
			// Command ids are the same as state ids, so this finds the target state; an unknown id
			// leaves the state unchanged.
			var state = States.FirstOrDefault(x => x.Id == commandId);
			if (state != null) State = state;
		}

		private static readonly IEnumerable<HardwareState> States = Enum.GetValues(typeof(HardwareStateType))
			.Cast<HardwareStateType>()
			.Select(type => new HardwareState(type.ToString(), type.ToString(), type))
			.ToList();

		private static readonly IEnumerable<HardwareCommand> Commands = States
			.Select(state => new HardwareCommand(state.Id, $"Change state to {state.Name}", States.Where(x => x != state)))
			.ToList();
	}
}
