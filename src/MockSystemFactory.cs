/*
 * Builds a MockSystem from settings XML. Parsing errors surface as an ArgumentException from
 * MockSystemConfig before any system is created.
 */
using Core.Interface.HardwarePack.System;
using Core.Interface.HardwarePack.Data;

namespace HardwarePack.MockSystem
{
    public class MockSystemFactory : IHardwareSystemFactory
    {
        public HardwareSystemType Type => MockSystemType.Instance;

        public IHardwareSystem Create(string systemId, string settingsXml, IStatePersister statePersister)
        {
            MockSystemConfig config = new MockSystemConfig(settingsXml);
            return new MockSystem(systemId, config);
        }
    }
}
