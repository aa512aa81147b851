/*
 * Builds the frame sent for each command: a 20-byte header followed by the command text as ASCII.
 * CreateEthernetPacket writes the header fields at fixed offsets, two of which are named in
 * EthernetConstants, and CMDClient writes exactly HeaderLength plus the text length from the
 * result.
 */
using System.Net;

namespace Torsano.Elan.CommandClient
{
    public class EthernetConstants
    {

        //ElanCommand
        public const int RecordLength = 2 * sizeof(int);

        public const int HeaderLength = 20;

        public const int PacketTypeOffset = 12;
        public const int PacketRecordLengthOffset = 16;
    }
    
    public class EthernetHelper
    {
        /// <summary>
        /// Static, so one sequence is shared by every client in the process. Only its low eight
        /// bits go into byte 2, so the value there repeats every 256 packets.
        /// </summary>
        public static int m_nCounter;

        /// <summary>
        /// Worked example for the text ABC: the array is 23 bytes, bytes 4 to 7 hold 11 with the
        /// most significant byte first, bytes 16 to 19 hold 3, and bytes 20 to 22 hold the ASCII
        /// text.
        /// </summary>
        public static byte[] CreateEthernetPacket(string sCommand)
        {
            //Length = const (20) Header + sCommand Length
            
            var ethernetPacket = new byte[EthernetConstants.HeaderLength + sCommand.Length];

            ethernetPacket[0] = (byte)(0x80);
            ethernetPacket[1] = (byte)0x00;
            ethernetPacket[2] = (byte)(m_nCounter++);
            ethernetPacket[3] = (byte)0x00;
            // HostToNetworkOrder followed by GetBytes yields big-endian byte order on any host.
            var nLen = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder(sCommand.Length+8));
            nLen.CopyTo(ethernetPacket, 4);

            ethernetPacket[8] = (byte)0x00;
            ethernetPacket[9] = (byte)0x00;
            ethernetPacket[10] = (byte)0x00;
            ethernetPacket[11] = (byte)0x00;

            ethernetPacket[12] = (byte)0x20;
            ethernetPacket[13] = (byte)0x53;
            ethernetPacket[14] = (byte)0x49;
            ethernetPacket[15] = (byte)0x43;


            var nLenOfInput = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder(sCommand.Length));
            nLenOfInput.CopyTo(ethernetPacket, EthernetConstants.PacketRecordLengthOffset);

            var bStr = System.Text.Encoding.ASCII.GetBytes(sCommand);
            bStr.CopyTo(ethernetPacket, EthernetConstants.HeaderLength);

            return ethernetPacket;
        }
    }
}
