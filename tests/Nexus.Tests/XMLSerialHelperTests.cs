/*
 * Checks XMLSerialHelper's command building and XML round trip without any network. Created
 * headers carry a type number, a version and a description, and serialized commands read back with
 * their payloads. An unknown type number survives with an empty description. Text that is not a
 * readable command throws InvalidOperationException.
 */
using System;
using Torsano.Elan.MNexusLayer;
using Xunit;

namespace Nexus.Tests
{
    public class XMLSerialHelperTests
    {
        [Theory]
        [InlineData(EnumCommandType.cmdStartAcquisition, 1, "Start Acquisition")]
        [InlineData(EnumCommandType.cmdStopPump, 4, "Stop Pump")]
        [InlineData(EnumCommandType.cmdRemoteClientGone, 10, "Remote Client is Gone")]
        [InlineData(EnumCommandType.cmdTSTSendAcqData, 100, "Send Acquisition Data")]
        public void CreateStampsNumberVersionAndDescription(EnumCommandType type, int number, string description)
        {
            NexusCommandType command = XMLSerialHelper.CreateCommand(type);
            Assert.Equal(number, command.CommandHeader.Type);
            Assert.Equal("1.0", command.CommandHeader.Version);
            Assert.Equal(description, command.CommandHeader.Description);
        }

        [Fact]
        public void SerializedCommandsReadBackWithTheirPayload()
        {
            NexusCommandType pump = XMLSerialHelper.DeserializeNexusCommand(
                XMLSerialHelper.SerializeNexusCommand(XMLSerialHelper.CreateCommandStartPump(12.5)));
            // Only the pump speed was set, and only the pump payload comes back; the test payload
            // stays null.
            Assert.Equal((int)EnumCommandType.cmdStartPump, pump.CommandHeader.Type);
            Assert.Equal(12.5, pump.StartPeristalticPumpData.PumpSpeedRPM);
            Assert.Null(pump.CmdTestData);

            NexusCommandType test = XMLSerialHelper.DeserializeNexusCommand(XMLSerialHelper.SerializeNexusCommand(
                XMLSerialHelper.CreateTestCommand(EnumCommandType.cmdTSTGetPlasmaState, "torch", true, 7)));
            Assert.Equal("Get Plasma State", test.CommandHeader.Description);
            Assert.Equal("torch", test.CmdTestData.TestString);
            Assert.True(test.CmdTestData.TestBool);
            Assert.Equal(7, test.CmdTestData.TestInteger);
            // TestDouble was never given, so it reads back as 0.
            Assert.Equal(0, test.CmdTestData.TestDouble);
        }

        [Fact]
        public void UnknownCommandKeepsItsNumberWithEmptyDescription()
        {
            // 99 is not a named command type, yet the cast and the round trip keep the number;
            // only the description is empty.
            NexusCommandType command = XMLSerialHelper.DeserializeNexusCommand(
                XMLSerialHelper.SerializeNexusCommand(XMLSerialHelper.CreateCommand((EnumCommandType)99)));
            Assert.Equal(99, command.CommandHeader.Type);
            Assert.Equal("", command.CommandHeader.Description);
        }

        /// <summary>
        /// Empty text, a response document instead of a command, and a command whose Type is not a
        /// number all fail the same way.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("<NexusResponse xmlns=\"http://www.talneno.com/NexusResponsesSchema.xsd\" />")]
        [InlineData("<NexusCommand xmlns=\"http://www.talneno.com/NexusCommandsSchema.xsd\"><CommandHeader><Type>abc</Type></CommandHeader></NexusCommand>")]
        public void UnreadableTextThrows(string xml)
        {
            Assert.Throws<InvalidOperationException>(() => XMLSerialHelper.DeserializeNexusCommand(xml));
        }
    }
}
