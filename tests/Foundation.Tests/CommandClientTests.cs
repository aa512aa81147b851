/*
 * Builds byte streams framed like instrument replies and feeds them to PacketExtractor in chunks
 * of chosen sizes. The tests check how reply types are mapped, that back-to-back replies come out
 * in order, and that a reply split over two reads comes out whole. EthernetHelper's outgoing
 * command packets are checked against the same header layout. Lengths are big-endian on the wire,
 * so IPAddress host/network order conversions wrap every BitConverter use.
 */
using System;
using System.Net;
using System.Text;
using Torsano.Elan.CommandClient;
using Xunit;

namespace Foundation.Tests
{
    /// <summary>016's packet framing: the packets it sends and the instrument replies it takes apart.</summary>
    public class CommandClientTests
    {
        /// <summary>An instrument reply: 20-byte header, type at 12, big-endian body length at 16, ASCII body.</summary>
        private static byte[] Reply(string type, string body)
        {
            // Header bytes other than the type and the length stay zero; for "abc" the packet is
            // 20 + 3 = 23 bytes.
            var packet = new byte[20 + body.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(packet, 12);
            // HostToNetworkOrder swaps the value on a little-endian host before BitConverter
            // writes it in native order, so bytes 16–19 end up big-endian.
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length)).CopyTo(packet, 16);
            // Using body.Length as a byte count holds only because ASCII writes one byte per
            // character.
            Encoding.ASCII.GetBytes(body).CopyTo(packet, 20);
            return packet;
        }

        /// <summary>Feeds the bytes to the extractor in reads of the given sizes, as CMDClient does, collecting the packets.</summary>
        private static string Extract(byte[] stream, params int[] reads)
        {
            var extractor = new PacketExtractor();
            var packets = new StringBuilder();
            var start = 0;
            foreach (var read in reads)
            {
                // Each read lands at offset 0 of a fresh buffer, so only the extractor can carry a
                // part-read reply from one read to the next.
                var buffer = new byte[32000];
                Array.Copy(stream, start, buffer, 0, read);
                start += read;
                var index = 0;
                while (index < read)
                {
                    // The call advances index past the bytes it used. PacketReadComplete is
                    // checked after each call, so a packet that ends mid-buffer is collected
                    // before the next one starts.
                    extractor.ExtractNextPacket(buffer, ref index, read - index);
                    if (extractor.PacketReadComplete)
                        packets.Append(extractor.PacketType).Append(':').Append(extractor.Packet).Append('|');
                }
            }
            return packets.ToString();
        }

        [Fact]
        public void ACommandPacketCarriesItsLengthsAndText()
        {
            var packet = EthernetHelper.CreateEthernetPacket("rFWV ");

            // 20 header bytes + 5 text bytes = 25.
            Assert.Equal(25, packet.Length);
            Assert.Equal(0x80, packet[0]);
            Assert.Equal(13, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(packet, 4)));
            // The header uses the same offsets as Reply: type at 12, big-endian body length 5 at
            // 16, text from 20.
            Assert.Equal(" SIC", Encoding.ASCII.GetString(packet, 12, 4));
            Assert.Equal(5, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(packet, 16)));
            Assert.Equal("rFWV ", Encoding.ASCII.GetString(packet, 20, 5));
        }

        [Theory]
        [InlineData(" FWV", "FWV")]
        [InlineData("  CT", "CT")]
        [InlineData("  ST", "ST")]
        [InlineData(" DOK", "DC")]
        [InlineData("  XV", "XV")]
        [InlineData("  EF", "EF")]
        [InlineData(" ???", "UNKNOWN")]
        public void TheReplyTypeIsReadFromTheHeader(string type, string expected)
        {
            // Types are four bytes padded with leading spaces. Most map to their trimmed name, "
            // DOK" maps to "DC", and any other type gives "UNKNOWN" with the body still delivered.
            // The single read of 23 bytes is 20 + 3.
            Assert.Equal(expected + ":abc|", Extract(Reply(type, "abc"), 23));
        }

        [Fact]
        public void SeveralRepliesInOneReadComeOutInOrder()
        {
            // First reply 20 + 7 = 27 bytes, second 20 + 2 = 22 bytes starting at 27, for 49 in
            // total.
            var stream = new byte[2 * 20 + 9];
            Reply(" FWV", "a b c d").CopyTo(stream, 0);
            Reply("  ST", "in").CopyTo(stream, 27);

            Assert.Equal("FWV:a b c d|ST:in|", Extract(stream, stream.Length));
        }

        [Theory]
        [InlineData(20)]
        [InlineData(26)]
        [InlineData(33)]
        public void AReplySplitOverTwoReadsComesOutWhole(int firstRead)
        {
            var stream = Reply("  CT", "; Config ICPMS 087 V2.33 281112\n");

            // The body is 32 bytes, so the stream is 52. A first read of 20 ends right after the
            // header, while 26 and 33 cut the body 6 and 13 bytes in.
            Assert.Equal("CT:; Config ICPMS 087 V2.33 281112\n|", Extract(stream, firstRead, stream.Length - firstRead));
        }

        [Fact]
        public void AShortHeaderIsRefused()
        {
            var index = 31990;
            // Only 10 bytes remain from index 31990, fewer than the 20-byte header, and the
            // extractor throws instead of waiting for more. Reads in the other tests therefore
            // never cut a header.
            Assert.Throws<ProtocolViolationException>(() => new PacketExtractor().ExtractNextPacket(new byte[32000], ref index, 10));
        }
    }
}
