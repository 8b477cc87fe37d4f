// Stand-in for the host platform's interface assembly Core.Interface (namespace
// Core.Interface.HardwarePack.System): only the members that the pack calls. Settings store a
// password Base64-encoded (UTF-8).
using System;
using System.Text;

namespace Core.Interface.HardwarePack.System
{
    /// <summary>
    /// Kinds of value a settings field edits.
    /// </summary>
    public enum HardwareSystemConfigurationFieldKind
    {
        Text,
        Boolean,
        Password,
        Number
    }

    /// <summary>
    /// A field of a system type's settings form, built fluently; a host reads what it was told
    /// back from the properties.
    /// </summary>
    public class HardwareSystemConfigurationField
    {
        public string Id { get; private set; }

        /// <summary>
        /// Selects the settings XML element that the field edits, such as "settings:root > address".
        /// </summary>
        public string Selector { get; private set; }

        /// <summary>
        /// The attribute of that element that the field edits; null when it edits the element's text.
        /// </summary>
        public string AttributeName { get; private set; }

        public HardwareSystemConfigurationFieldKind Kind { get; private set; }
        public object DefaultValue { get; private set; }
        public int? MinValue { get; private set; }
        public int? MaxValue { get; private set; }
        public string Label { get; private set; }
        public int GroupIndex { get; private set; }
        public int IndexInGroup { get; private set; }
        public bool IsRequired { get; private set; }

        #region Builder

        public static HardwareSystemConfigurationField ForElement(string id, string selector) =>
            new HardwareSystemConfigurationField { Id = id, Selector = selector };

        public static HardwareSystemConfigurationField ForAttribute(string id, string selector, string attributeName) =>
            new HardwareSystemConfigurationField { Id = id, Selector = selector, AttributeName = attributeName };

        public HardwareSystemConfigurationField AsText() => As(HardwareSystemConfigurationFieldKind.Text, null);

        public HardwareSystemConfigurationField AsBoolean(bool defaultValue) => As(HardwareSystemConfigurationFieldKind.Boolean, defaultValue);

        public HardwareSystemConfigurationField AsPassword() => As(HardwareSystemConfigurationFieldKind.Password, null);

        public HardwareSystemConfigurationField AsNumber(int defaultValue) => As(HardwareSystemConfigurationFieldKind.Number, defaultValue);

        public HardwareSystemConfigurationField Minimum(int minimum)
        {
            MinValue = minimum;
            return this;
        }

        public HardwareSystemConfigurationField Range(int minimum, int maximum)
        {
            MinValue = minimum;
            MaxValue = maximum;
            return this;
        }

        public HardwareSystemConfigurationField Show(string label, int groupIndex, int indexInGroup)
        {
            Label = label;
            GroupIndex = groupIndex;
            IndexInGroup = indexInGroup;
            return this;
        }

        public HardwareSystemConfigurationField Required()
        {
            IsRequired = true;
            return this;
        }

        private HardwareSystemConfigurationField As(HardwareSystemConfigurationFieldKind kind, object defaultValue)
        {
            Kind = kind;
            DefaultValue = defaultValue;
            return this;
        }

        #endregion Builder

        /// <summary>
        /// Decodes a password as settings store it: Base64 of its UTF-8 bytes.
        /// </summary>
        public static string DecodePassword(string encodedPassword) =>
            Encoding.UTF8.GetString(Convert.FromBase64String(encodedPassword));
    }
}
