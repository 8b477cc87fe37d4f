/*
 * Mock card reader whose event types come from the reader group, with separate groups for access
 * denied and access granted events; its PIN-mode and card-mode commands each raise the matching
 * event.
 */
using System.Collections.Generic;
using Core.Interface.HardwarePack.Data;
using Core.Interface.HardwarePack.Node;
using HardwarePack.MockSystem.Provider;

namespace HardwarePack.MockSystem.NodeType
{
	public class Reader:MockNodeType, IAccessNodeType, IHardwareNodeType
	{
		public override string Id => "Card Reader";
		
		public override IEnumerable<HardwareEventType> GetAvailableEventTypes() => EventTypeRepo.Instance.GetDataOfGroup(nameof(Reader));
		public IEnumerable<HardwareEventType> GetAccessDeniedEventTypes() => EventTypeRepo.Instance.GetDataOfGroup(EventTypeRepo.G_READER_DENIED);
		public IEnumerable<HardwareEventType> GetAccessGrantedEventTypes() => EventTypeRepo.Instance.GetDataOfGroup(EventTypeRepo.G_READER_GRANTED);

		public override IEnumerable<HardwareCommand> GetAvailableCommands() => CommandRepo.Instance.GetDataOfGroup(nameof(Reader));

		public override void HandleCommand(string commandId)
		{
			string evtType;
			switch (commandId)
			{
				case CommandRepo.C_READER_MODE_PIN:
					evtType = EventTypeRepo.E_READER_MODE_PIN;
					break;
				case CommandRepo.C_READER_MODE_CARD:
					evtType = EventTypeRepo.E_READER_MODE_CARD;
					break;
				// Any other command id returns without raising an event.
				default:
					return;
			}

			// Only reached after a mode command has chosen an event id, which is looked up and
			// raised.
			NotifyEventReceived(EventTypeRepo.Instance.GetData(evtType));
		}
	}
}
