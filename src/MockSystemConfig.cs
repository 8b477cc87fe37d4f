/*
 * Parses the settings XML into the values MockSystem reads. The constructor reads the children of
 * the root <settings> element. It requires Address, Password and a boolean EnableSystemEvents, and
 * takes three optional integer delays with defaults 0, 0 and 2000. Element names match
 * case-insensitively, so the lower-camel names in the template XML match these PascalCase lookups.
 * Any failure, including malformed XML, is rethrown as an ArgumentException that carries the inner
 * message.
 */
using Core.Interface.HardwarePack.System;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace HardwarePack.MockSystem
{
    public class MockSystemConfig
    {
        public string Address { get; private set; }
        public string Password { get; private set; }

        public bool EnableSystemEvents { get; private set; }
        public int ArtificialCreateDelay { get; private set; }
        public int ArtificialConnectDelay { get; private set; }
        public int ConnectingDuration { get; private set; }

        public MockSystemConfig(string settingsXml)
        {
            try
            {
                var settingsDoc = new XmlDocument();
                settingsDoc.LoadXml(settingsXml);

                var mockSettingsNode = settingsDoc.SelectSingleNode("/settings");
                if (mockSettingsNode == null)
                {
                    throw new Exception("Unable to detect root XML node <settings>.");
                }

                var mockSettings = mockSettingsNode.ChildNodes.OfType<XmlNode>().ToList();

                Address = GetXmlNodeValue(mockSettings, "Address");
                Password = GetXmlNodeValue(mockSettings, "Password");
                // The raw text must first be non-blank, then it is decoded, so an empty password
                // element fails before decoding is attempted.
                Password = HardwareSystemConfigurationField.DecodePassword(Password);

                // bool.TryParse accepts "true" or "false" in any letter case and rejects values
                // such as "1" or "yes".
                if (!bool.TryParse(GetXmlNodeValue(mockSettings, "EnableSystemEvents"), out bool enableSystemEvents))
                {
                    throw new Exception("XML node <EnableSystemEvents> must have value of boolean type.");
                }

                EnableSystemEvents = enableSystemEvents;
                
                ArtificialCreateDelay = GetXmlNodeValueInt(mockSettings, "ArtificialCreateDelay", true, 0);
                ArtificialConnectDelay = GetXmlNodeValueInt(mockSettings, "ArtificialConnectDelay", true, 0);
                ConnectingDuration = GetXmlNodeValueInt(mockSettings, "ConnectingDuration", true, 2000);
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid settings XML data. Error: {e.Message}", e);
            }
        }

        #region Helper Methods

        private static string GetXmlNodeValue(IEnumerable<XmlNode> nodes, string nodeName)
        {
            // If an element appears twice, the first match wins; only direct children of
            // <settings> are searched.
            var node = nodes.FirstOrDefault(x => x.Name.Equals(nodeName, StringComparison.InvariantCultureIgnoreCase));
            if (node == null)
            {
                throw new Exception($"Missing XML node <{nodeName}>.");
            }

            string value = node.InnerText;
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new Exception($"XML node <{nodeName}> is missing value.");
            }

            return value;
        }

        /// <summary>
        /// A missing or blank element returns defaultValue when nodeOptional is true. A value that
        /// is present but not an integer still throws, for example
        /// &lt;connectingDuration&gt;abc&lt;/connectingDuration&gt;. Negative numbers are accepted
        /// here.
        /// </summary>
        private static int GetXmlNodeValueInt(IEnumerable<XmlNode> nodes, string nodeName, bool nodeOptional, int defaultValue)
        {
            string value = null;


            try
            {
                value = GetXmlNodeValue(nodes, nodeName);
            }
            catch (Exception)
            {
                if (nodeOptional)
                {
                    return defaultValue;
                }

                throw;
            }

            if (!int.TryParse(value, out int result))
            {
                throw new Exception($"XML node <{nodeName}> must have value of integer type.");
            }

            return result;
        }

        #endregion Helper Methods
    }
}
