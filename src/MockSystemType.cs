/*
 * Describes the mock system kind: id "MHS", flagged as experimental and test, with a settings
 * template and the editable fields mapped onto it. The template's element names are the ones
 * MockSystemConfig looks up case-insensitively. The fields fall into three display groups by
 * groupIndex, each ordered by indexInGroup.
 */
using Core.Interface.HardwarePack.System;

namespace HardwarePack.MockSystem
{
    public class MockSystemType
    {
        /// <summary>
        /// Every field selector points into the template. The first six map elements under the
        /// root, while attributeA, attributeB and attributeC are attributes A, B and C on the
        /// address element, which MockSystemConfig does not read. The numeric defaults 0, 0 and
        /// 2000 match what MockSystemConfig applies when the elements are absent, and attribute C
        /// is limited to -100 through 100.
        /// </summary>
        public static readonly HardwareSystemType Instance = new HardwareSystemType
        {
            Id = "MHS",
            Name = "Mock Hardware System",
            IsExperimental = true,
            IsTest = true,
            Configuration = new HardwareSystemConfiguration
            {
                TemplateXml =
@"<settings>
   <address/>
   <enableSystemEvents/>
   <password/>
   <artificialCreateDelay/>
   <artificialConnectDelay/>
   <connectingDuration/>
</settings>",
                Fields = new[]
                {
                        HardwareSystemConfigurationField.ForElement("address", "settings:root > address").AsText().Show("Address", groupIndex: 0, indexInGroup: 0).Required(),
                        HardwareSystemConfigurationField.ForElement("enableSystemEvents", "settings:root > enableSystemEvents").AsBoolean(false).Show("Enable System Events", groupIndex: 0, indexInGroup: 1),
                        HardwareSystemConfigurationField.ForElement("password", "settings:root > password").AsPassword().Show("Test Password", groupIndex: 0, indexInGroup: 2),

                        HardwareSystemConfigurationField.ForElement("createDelay", "settings:root > artificialCreateDelay").AsNumber(0).Minimum(0).Show("Create Delay", groupIndex: 1, indexInGroup: 0),
                        HardwareSystemConfigurationField.ForElement("connectDelay", "settings:root > artificialConnectDelay").AsNumber(0).Minimum(0).Show("Connect Delay", groupIndex: 1, indexInGroup: 1),
                        HardwareSystemConfigurationField.ForElement("connectingDuration", "settings:root > connectingDuration").AsNumber(2000).Minimum(0).Show("Connecting Duration", groupIndex: 1, indexInGroup: 2),

                        HardwareSystemConfigurationField.ForAttribute("attributeA", "settings:root > address", "A").AsText().Show("Test Attribute A (Text)", groupIndex: 2, indexInGroup: 0),
                        HardwareSystemConfigurationField.ForAttribute("attributeB", "settings:root > address", "B").AsBoolean(false).Show("Test Attribute B (Boolean)", groupIndex: 2, indexInGroup: 1),
                        HardwareSystemConfigurationField.ForAttribute("attributeC", "settings:root > address", "C").AsNumber(0).Range(-100, 100).Show("Test Attribute C (Number)", groupIndex: 2, indexInGroup: 2),
                }
            }
        };
    }
}
