/*
 * Mock system admin node whose commands are read from the command repository group named after
 * this class.
 */
using System.Collections.Generic;
using Core.Interface.HardwarePack.Data;
using HardwarePack.MockSystem.Provider;

namespace HardwarePack.MockSystem.NodeType
{
    public class Admin:MockNodeType
    {
        public override string Id => "System Admin";
        public override IEnumerable<HardwareCommand> GetAvailableCommands() => CommandRepo.Instance.GetDataOfGroup(nameof(Admin));
    }
}
