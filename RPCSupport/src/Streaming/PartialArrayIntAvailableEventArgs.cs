/*
 * Holds one decoded stream report for event subscribers: a report ID, a timestamp and up to three
 * sample arrays. It also holds the packet-type codes that Streaming tests, and a check that a
 * 32-bit header word has the expected fixed bytes and checksum.
 */
using System;

namespace RPCSupport.Streaming
{
    public class PartialArrayIntAvailableEventArgs : EventArgs
    {
        /// <summary>
        /// Streaming compares only the high nibble of a packet id (id &amp; 0xF0) with these codes,
        /// so the low nibble can carry other data, such as the channel count for the 0x10 family.
        /// </summary>
        public const int PACKET_MAX30101 = 0x10;
        public const int PACKET_LIS2DH = 0x20;
        public const int PACKET_MAX30001_ECG = 0x30;
        public const int PACKET_MAX30001_PACE = 0x31;
        public const int PACKET_MAX30001_RTOR = 0x32;
        public const int PACKET_MAX30001_BIOZ = 0x33;
        public const int PACKET_MAX30001_LEADOFF_DC = 0x34;
        public const int PACKET_MAX30001_LEADOFF_AC = 0x35;
        public const int PACKET_MAX30001_BCGMON = 0x36;
        public const int PACKET_MAX31725_TEMP1 = 0x40;
        public const int PACKET_MAX31725_TEMP2 = 0x50;
        public const int PACKET_BMP280_PRESSURE = 0x60;
        public const int PACKET_LSM6DS3_ACCEL = 0x70;

        public const int PACKET_DATALOGGING_PARAMETERS = 0xF0;
        public const int PACKET_DATALOGGING_RESUME_TABLE = 0xF1;
        public const int PACKET_END_OF_STREAM = 0xF2;

        public int reportID { get; set; }
        public int sampleNumberOffset { get; set; }
        public int timestamp { get; set; }

        public int[] array1 { get; set; }
        public int[] array2 { get; set; }
        public int[] array3 { get; set; }

        /// <summary>
        /// Header layout, from the top byte down: 85, 170, a checksum, then the packet id. The
        /// checksum is (85 + 170 + id) &amp; 0xFF. For id 0x13 that is 274 &amp; 0xFF = 0x12, so
        /// the valid word is 0x55AA1213.
        /// </summary>
        public static bool ValidatePacketID(int id)
        {
            bool firstByteDirectMatch;
            uint packetPreamble;
            uint packetId;
            uint secondPreamble;
            uint checkSum;
            uint checkSumCalc;
            bool secondByteMatches;

            firstByteDirectMatch = false;

            packetId = (uint)(id & 0xFF);
            // Casting to uint before masking and shifting makes the shift logical, so a header
            // with its top bit set cannot sign-extend.
            packetPreamble = ((uint)id & 0xFF000000) >> 24;
            secondByteMatches = false;
            if(85 == packetPreamble)
            {
                firstByteDirectMatch = true;
            }
            else
            {
                secondByteMatches = false;
            }
            secondPreamble = ((uint)id & 0x00FF0000) >> 16;
            if (170 == secondPreamble)
            {
                secondByteMatches = true;
            }

            checkSum = ((uint)id & 0x0000FF00) >> 8;
            checkSumCalc = 85;
            checkSumCalc += 170;
            checkSumCalc += packetId;
            checkSumCalc = (checkSumCalc & 0xFF);

            // A checksum mismatch fails the word even when both fixed bytes match.
            if (checkSumCalc != checkSum)
            {
                firstByteDirectMatch = false;
                secondByteMatches = false;
            }

            return firstByteDirectMatch && secondByteMatches;
        }
    }
}
