/*
 * Rebuilds length-prefixed packets from a receive buffer, possibly across several calls. A call
 * made while PacketReadComplete is true reads a header giving body length and a four-character
 * type, then copies whatever body bytes are at hand; later calls append the rest until the
 * declared length has arrived. Packet, PacketType and PacketReadComplete hold the result between
 * calls, so callers must check PacketReadComplete before using Packet. Malformed headers throw
 * ProtocolViolationException.
 */
using System;
using System.Net;
using System.Text;

namespace Torsano.Elan.CommandClient
{
    public class PacketExtractor
    {
        /// <summary>
        /// Body bytes still owed to the current packet; a continuation call treats this as the
        /// whole data length.
        /// </summary>
        private int _remainingBytesToRead;

        public string Packet { get; private set; }
        public CommandType PacketType { get; private set; }
        public bool PacketReadComplete { get; private set; }

        public PacketExtractor()
        {
            Packet = "";
            // Starting as complete makes the first call parse a header.
            PacketReadComplete = true;
            _remainingBytesToRead = 0;
            PacketType = CommandType.UNKNOWN;
        }

        private void SetPacketType(string sPacketType)
        {
            switch (sPacketType)
            {
                // Type codes are right-aligned in four characters with leading spaces; " DOK" maps
                // to DC.
                case " FWV":
                    PacketType = CommandType.FWV;
                    break;

                case "  CT":
                    PacketType = CommandType.CT;
                    break;

                case "  ST":
                    PacketType = CommandType.ST;
                    break;

                case " DOK":
                    PacketType = CommandType.DC;
                    break;

                case "  EW":
                    PacketType = CommandType.EW;
                    break;

                case "  EF":
                    PacketType = CommandType.EF;
                    break;

                case "  XV":
                    PacketType = CommandType.XV;
                    break;

                default:
                    PacketType = CommandType.UNKNOWN;
                    break;
            }
        }

        public void ExtractNextPacket(byte[] receiveBuffer, ref int bufferOffset, int availableDataLength)
        {
            if (PacketReadComplete)
            {
                // A header must lie wholly inside the buffer from the offset, or its length and
                // type fields cannot be read.
                if (bufferOffset < 0 || receiveBuffer.Length - bufferOffset < EthernetConstants.HeaderLength)
                {
                    throw new ProtocolViolationException("Incomplete packet header.");
                }

                // The length is a big-endian 32-bit count of body bytes, excluding the header.
                var dataLength = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(receiveBuffer, EthernetConstants.PacketRecordLengthOffset + bufferOffset));
                if (dataLength < 0)
                {
                    throw new ProtocolViolationException("Invalid packet data length.");
                }
                SetPacketType(Encoding.ASCII.GetString(receiveBuffer, EthernetConstants.PacketTypeOffset + bufferOffset, 4));
                Packet = ExtractPacketData(receiveBuffer, availableDataLength, ref bufferOffset, dataLength, EthernetConstants.HeaderLength);
            }
            else
            {
                // No header in a continuation, so the chunk is body only and is appended.
                Packet += ExtractPacketData(receiveBuffer, availableDataLength, ref bufferOffset, _remainingBytesToRead, 0);
            }
        }

        private string ExtractPacketData(byte[] receiveBuffer, int availableDataLength, ref int bufferOffset, int dataLength, int headerLength)
        {
            // availableDataLength includes the header on a header call. Example: body 100,
            // available header+40 gives 60 remaining; a next call with 60 available gives 0.
            _remainingBytesToRead = dataLength - availableDataLength + headerLength;
            if (IsHeaderPacket(availableDataLength, headerLength))
            {
                // Only a header arrived: the packet is done now only when its body is empty, and
                // otherwise remaining equals the full body length.
                PacketReadComplete = NoIncomingBody(dataLength);
                bufferOffset = bufferOffset + headerLength;
                return "";
            }

            // The body bytes at hand are what is available past the header.
            PacketReadComplete = IsPacketReadComplete(availableDataLength - headerLength, dataLength);
            // A complete read copies just the declared body, leaving any following packet's bytes
            // in place.
            var copyLength = PacketReadComplete ? dataLength : availableDataLength - headerLength;
            var bytesInBuffer = Math.Max(0, receiveBuffer.Length - (headerLength + bufferOffset));
            copyLength = Math.Max(0, Math.Min(copyLength, bytesInBuffer));
            string s = Encoding.ASCII.GetString(receiveBuffer, headerLength + bufferOffset, copyLength);
            // The offset advances past the whole declared body even when only part of it was
            // copied.
            bufferOffset = bufferOffset + (dataLength + headerLength);

            return s;
        }

        private static bool NoIncomingBody(int dataLength)
        {
            return dataLength == 0;
        }

        private static bool IsPacketReadComplete(int availableDataLength, int dataLength)
        {
            return availableDataLength >= dataLength;
        }

        private bool IsHeaderPacket(int availableDataLength, int headerLength)
        {
            return PacketReadComplete && (availableDataLength == headerLength);
        }
    }
}
