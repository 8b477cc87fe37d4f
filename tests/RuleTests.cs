/*
 * Checks the settings error messages and the repository rules that the jobs rest on. Each bad
 * settings case must raise an ArgumentException whose message is a fixed prefix plus one specific
 * error. The commands must list the states in which they are offered, and a grouped repository
 * must reject an ID reused in another group.
 */
using System;
using System.Linq;
using Core.Interface.HardwarePack.Data;
using HardwarePack.MockSystem.Provider;
using Xunit;

namespace HardwarePack.MockSystem.Tests
{
    /// <summary>
    /// The settings' error paths and the repositories' rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        private const string Credentials = "<address>localhost</address><password>c2VjcmV0</password>";

        /// <summary>
        /// The messages name elements in Pascal case even when the XML uses lower case. A
        /// whitespace-only address counts as having no value, and "yes" is not accepted as a
        /// boolean.
        /// </summary>
        [Theory]
        [InlineData("<config>" + Credentials + "<enableSystemEvents>true</enableSystemEvents></config>", "Unable to detect root XML node <settings>.")]
        [InlineData("<settings><password>c2VjcmV0</password><enableSystemEvents>true</enableSystemEvents></settings>", "Missing XML node <Address>.")]
        [InlineData("<settings><address> </address><password>c2VjcmV0</password><enableSystemEvents>true</enableSystemEvents></settings>", "XML node <Address> is missing value.")]
        [InlineData("<settings>" + Credentials + "<enableSystemEvents>yes</enableSystemEvents></settings>", "XML node <EnableSystemEvents> must have value of boolean type.")]
        [InlineData("<settings>" + Credentials + "<enableSystemEvents>true</enableSystemEvents><artificialCreateDelay>1s</artificialCreateDelay></settings>",
            "XML node <ArtificialCreateDelay> must have value of integer type.")]
        public void BadSettingsSayWhatIsWrong(string settingsXml, string error)
        {
            var e = Assert.Throws<ArgumentException>(() => Host.Create(settingsXml));
            Assert.Equal("Invalid settings XML data. Error: " + error, e.Message);
        }

        [Fact]
        public void CommandsAreOfferedInTheStatesTheyLeave()
        {
            // Each set-state command lists the two states it leaves. The input group must hold the
            // same command instances as the first two of the output group, in the same order,
            // because the elements are compared by reference.
            Assert.Equal(new[] { "Deactivated", "Other" }, CommandRepo.Instance.GetData(CommandRepo.C_STATE_SET_ACTIVATED).States.Select(s => s.Id));
            Assert.Equal(new[] { "Activated", "Other" }, CommandRepo.Instance.GetData(CommandRepo.C_STATE_SET_DEACTIVATED).States.Select(s => s.Id));
            Assert.Equal(CommandRepo.Instance.GetDataOfGroup(CommandRepo.G_INPUT), CommandRepo.Instance.GetDataOfGroup(CommandRepo.G_OUTPUT).Take(2));

            // Like the set-state commands, the state demo's Alarm command is offered in every
            // state except Alarm itself.
            var alarm = new NodeType.StateDemo().GetAvailableCommands().Single(c => c.Id == nameof(HardwareStateType.Alarm));
            Assert.Equal(new[] { "Unknown", "Normal", "Warning" }, alarm.States.Select(s => s.Id));
        }

        [Fact]
        public void RepoRefusesIdUsedInAnotherGroup()
        {
            // Assert.Throws requires exactly Exception, not a subtype. The error comes from the
            // constructor's second insert.
            var e = Assert.Throws<Exception>(() => new DuplicatingRepo());
            Assert.Equal("Detected duplicated data with ID <OTL> is inserted to repo.", e.Message);
        }

        private class DuplicatingRepo : GroupedDataRepo<HardwareEventType>
        {
            public DuplicatingRepo()
            {
                // Each row of the two-dimensional array holds an ID and a name, and the last
                // argument names the group.
                InsertEntries(new string[,] { { "OTL", "Door opened for too long" } }, "Door");
                InsertEntries(new string[,] { { "OTL", "Door opened for too long" } }, "Reader");
            }
        }
    }
}
