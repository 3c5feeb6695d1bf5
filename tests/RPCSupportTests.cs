/*
 * Exercises the RPC support layer in three ways: against a connected board, through a
 * pseudo-terminal pair that feeds hand-built packet text into a real Pipeline and Streaming, and
 * through DeviceController over an in-memory register store. The board tests share one fixture's
 * port, and each test connects and disconnects its own client. The streaming tests build every
 * packet with a CRC chain the decoder accepts. They write the text to the board end of the pair,
 * then wait for the decoder's end-of-stream report before inspecting what it delivered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using MaximSupport;
using RPCSupport;
using RPCSupport.Devices;
using RPCSupport.DeviceSupport;
using RPCSupport.Pipelines;
using RPCSupport.Streaming;
using Xunit;

/// <summary>
/// xUnit runs test classes in the same named collection one after another, so tests that use the
/// board's port never overlap.
/// </summary>
[Collection("Board")]
public class RPCSupportBoardTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh client that the
    /// constructor connects and Dispose disconnects.
    /// </summary>
    RPCClient client = new RPCClient();

    public RPCSupportBoardTests(BoardFixture board)
    {
        client.Connect(board.Port);
    }

    public void Dispose()
    {
        client.Disconnect();
    }

    [Fact]
    public void RegistersRoundTripThroughTheBoard()
    {
        client.MAX30001.WriteReg(0x15, 0x815000);
        Assert.Equal(0x815000, client.MAX30001.ReadReg(0x15));
        client.MAX30001.WriteReg(0x08, 0);
        // The write of 0 to register 0x08 is expected to change 0x15 from 0x815000 to 0x805000, so
        // this checks that the board reacts and does not just echo stored values.
        Assert.Equal(0x805000, client.MAX30001.ReadReg(0x15));

        var max30205 = new MAX30205(client, 0x48);
        max30205.WriteReg(0x03, 0x55);
        Assert.Equal(0x55, max30205.ReadReg(0x03));
        max30205.StartConv();
        float temperature = max30205.ReadTemp();
        // The reading must fall between 31 and 35 inclusive, so this assertion depends on the
        // sensor's surroundings during the run.
        Assert.InRange(temperature, 31, 35);
        max30205.Shutdown(true);
        Assert.Equal(0x01, max30205.ReadReg(0x01));
        // Shutdown is turned off again so the sensor is left converting for later tests.
        max30205.Shutdown(false);
    }

    [Fact]
    public void StreamDeliversDecodedReportsAndACallMidStreamGetsItsReply()
    {
        var reports = new List<PartialArrayIntAvailableEventArgs>();
        // The handler locks the list because reports may be raised off the test thread; the checks
        // below take the same lock.
        client.streaming.PartialArrayIntAvailable += (s, e) => { lock (reports) reports.Add(e); };
        client.MAX30001.StartStreaming();
        Gui.Pump(0);
        client.streaming.Start();
        // Pumping for 1500 ms gives the stream time to deliver ECG, BioZ and RtoR reports before
        // the mid-stream call.
        Gui.Pump(1500);

        // The call stops the board's stream and still gets its own reply.
        Assert.Equal(0x0E1000, client.MAX30001.ReadReg(0x10));
        client.streaming.Stop();
        // Pumping for twice the pipeline timeout lets reports still in flight finish before the
        // counts are checked.
        Gui.Pump(Pipeline.TimeoutMs * 2);

        lock (reports)
        {
            Assert.Contains(reports, r => r.reportID == PartialArrayIntAvailableEventArgs.PACKET_MAX30001_ECG && r.array1.Length > 0);
            Assert.Contains(reports, r => r.reportID == PartialArrayIntAvailableEventArgs.PACKET_MAX30001_BIOZ);
            Assert.Contains(reports, r => r.reportID == PartialArrayIntAvailableEventArgs.PACKET_MAX30001_RTOR && r.array1[0] == 102);
        }
        Assert.Equal(0, client.streaming.NumberPacketCrcErrors);
        Assert.Equal(0, client.streaming.NumberPacketHeaderErrors);
    }
}

public class StreamingTests
{
    /// <summary>
    /// Builds one packet as space-separated hex text. The first word holds 0x55AA in the top half,
    /// a check byte (0x55 + 0xAA + id) &amp; 0xFF in bits 15:8 and the id in bits 7:0; for id 0x30
    /// that is 0x55AA2F30. The CRC chains over the raw id, the timestamp, the count and then each
    /// data word. The third field packs the CRC's low 16 bits above the 16-bit word count.
    /// </summary>
    static string Packet(int id, int timestamp, params int[] data)
    {
        uint rawId = (uint)(0x55AA0000 | (((0x55 + 0xAA + id) & 0xFF) << 8) | id);
        uint crc = Crc32.crc32Value(Crc32.crc32Value(Crc32.crc32Value(0, rawId), (uint)timestamp), (uint)data.Length);
        crc = Crc32.crc32(crc, data, (uint)data.Length);
        var text = new StringBuilder(rawId.ToString("X8") + " " + timestamp.ToString("X") + " " + (((crc & 0xFFFF) << 16) | (uint)data.Length).ToString("X") + " ");
        foreach (int d in data) text.Append(d.ToString("X") + " ");
        return text.ToString();
    }

    /// <summary>Feeds raw text through a real Pipeline and Streaming; gives back the reports.</summary>
    static List<PartialArrayIntAvailableEventArgs> Decode(string text, out Streaming streaming)
    {
        var reports = new List<PartialArrayIntAvailableEventArgs>();
        // The decoder reads the pair's Port like a serial port, while the test writes raw bytes to
        // BoardEnd as if it were the board.
        using (var pty = new PtyPair())
        {
            var pipeline = new Pipeline(pty.Port);
            streaming = new Streaming();
            streaming.Init(pipeline);
            var done = new ManualResetEvent(false);
            // Reaching the end-of-stream report is the only signal that decoding has finished.
            streaming.PartialArrayIntAvailable += (s, e) => { lock (reports) reports.Add(e); if (e.reportID == PartialArrayIntAvailableEventArgs.PACKET_END_OF_STREAM) done.Set(); };
            Gui.Pump(0);
            streaming.Start();
            using (var board = new FileStream(pty.BoardEnd, FileMode.Open, FileAccess.Write))
            {
                byte[] bytes = Encoding.ASCII.GetBytes(text);
                board.Write(bytes, 0, bytes.Length);
                board.Flush();
                // This waits up to 100 pumps of 50 ms, about 5 s; the assertion fails the test if
                // the end-of-stream report never came.
                for (int i = 0; i < 100 && !done.WaitOne(0); i++) Gui.Pump(50);
                Assert.True(done.WaitOne(0));
            }
            pipeline.Disconnect();
        }
        // The end-of-stream marker is dropped so callers see only data reports.
        reports.RemoveAll(r => r.reportID == PartialArrayIntAvailableEventArgs.PACKET_END_OF_STREAM);
        return reports;
    }

    [Fact]
    public void ResyncsAfterGarbageAndCountsCrcErrors()
    {
        // The data word is changed after the CRC was computed, so this packet fails its CRC check.
        string bad = Packet(0x30, 2, 0x100, 0x200).Replace(" 100 ", " 101 ");
        Streaming streaming;
        // Junk before the first packet and between packets must not stop decoding. The expected
        // ids show the CRC-failing packet is still reported and counted once, while the junk adds
        // two header errors in total.
        var reports = Decode("12 34 " + Packet(0x30, 1, 0x40) + bad + "ZZ " + Packet(0x33, 3, 0x50, 0x60), out streaming);
        Assert.Equal(new[] { 0x30, 0x30, 0x33 }, reports.ConvertAll(r => r.reportID));
        Assert.Equal(new[] { 0x50, 0x60 }, reports[2].array1);
        Assert.Equal(1, streaming.NumberPacketCrcErrors);
        Assert.Equal(2, streaming.NumberPacketHeaderErrors);
    }

    [Fact]
    public void SplitsEachPacketKind()
    {
        Streaming streaming;
        // The expected arrays show how data words are split per id. 0x11 keeps all words in
        // array1. 0x12 takes alternate words into array1 and array2 (1,3 and 2,4) and drops the
        // odd fifth word. 0x13 deals words in threes (array1 1,4 and array3 3,6) and drops the
        // seventh. 0x20 deals in fours, putting 7 in array1 and 9 in array3. The remaining kinds
        // carry a single value.
        var reports = Decode(Packet(0x11, 1, 1, 2, 3) + Packet(0x12, 2, 1, 2, 3, 4, 5) + Packet(0x13, 3, 1, 2, 3, 4, 5, 6, 7)
            + Packet(0x20, 4, 7, 8, 9, 10) + Packet(0x32, 5, 99) + Packet(0x40, 6, 3300) + Packet(0x60, 7, 1013), out streaming);
        Assert.Equal(7, reports.Count);
        Assert.Equal(new[] { 1, 2, 3 }, reports[0].array1);
        Assert.Equal(new[] { 1, 3 }, reports[1].array1);
        Assert.Equal(new[] { 2, 4 }, reports[1].array2);
        Assert.Equal(new[] { 1, 4 }, reports[2].array1);
        Assert.Equal(new[] { 3, 6 }, reports[2].array3);
        Assert.Equal(new[] { 7 }, reports[3].array1);
        Assert.Equal(new[] { 9 }, reports[3].array3);
        Assert.Equal(new[] { 99 }, reports[4].array1);
        Assert.Equal(5, reports[4].timestamp);
        Assert.Equal(new[] { 3300 }, reports[5].array1);
        Assert.Equal(new[] { 1013 }, reports[6].array1);
    }

    /// <summary>
    /// The word 0x34333231 holds the bytes 0x31 to 0x34 least significant first, so one call with a
    /// starting value of 0 covers all four bytes.
    /// </summary>
    [Fact]
    public void Crc32MatchesTheStandardCheckValue()
    {
        // "1234" as one little-endian word.
        Assert.Equal(0x9BE3E0A3u, Crc32.crc32Value(0, 0x34333231));
    }
}

public class DeviceControllerTests
{
    /// <summary>
    /// This in-memory register store returns 0 for any address never written, and each write
    /// overwrites the previous value.
    /// </summary>
    class Registers : IRegisterDevice
    {
        public Dictionary<byte, int> Values = new Dictionary<byte, int>();
        public int ReadReg(byte addr) { return Values.ContainsKey(addr) ? Values[addr] : 0; }
        public void WriteReg(byte addr, int data) { Values[addr] = data; }
    }

    [Fact]
    public void PacksBytesMostSignificantFirstAndLeavesCommandRegistersAlone()
    {
        var device = new Registers();
        var controller = new DeviceController(device, "MAX30001");
        RegisterInfo ecg = Array.Find(controller.InfoArray, r => r.name == "CNFG_ECG");
        Assert.Equal(0x15, ecg.address);
        Assert.Equal("17:16", ecg.description.list.Find(d => d.name == "GAIN[1:0]").bit);

        // Bytes are packed most significant first, so 0x81, 0x50, 0x00 becomes 0x815000.
        ecg.data = new[] { 0x81, 0x50, 0x00 };
        controller.WriteRegister(ecg);
        Assert.Equal(0x815000, device.Values[0x15]);

        device.Values[0x15] = 0x123456;
        device.Values[0x08] = 0x777777;
        // ReadAll updates the same RegisterInfo objects held in InfoArray, so ecg sees 0x123456
        // split into 0x12, 0x34, 0x56. SW_RST's field stays 0 because it is not read back.
        controller.ReadAll();
        Assert.Equal(new[] { 0x12, 0x34, 0x56 }, ecg.data);
        Assert.Equal(0, Array.Find(controller.InfoArray, r => r.name == "SW_RST").dataField);
        // WriteAll must skip register 0x08, so its stored 0x777777 survives.
        controller.WriteAll();
        Assert.Equal(0x777777, device.Values[0x08]);
    }
}
