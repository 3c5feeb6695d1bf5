/*
 * Pins down conversion and display rules in the health-sensor GUI code: a windowed filter, ECG and
 * BioZ word decoding, pace-edge decoding, temperature encoding, the pulse algorithm's run schedule
 * and the register views. Presenter tests drive a real StreamPresenter and EcgView by raising
 * report events directly on a Streaming subclass, with no pipeline. Private plot state is read by
 * reflection. The register view tests load the MAX30001 map into a controller that has no device,
 * so any attempt to write would throw.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using AlraVio;
using HealthSensorPlatform.Model;
using HealthSensorPlatform.Presenter;
using HealthSensorPlatform.View;
using MAX30205EVKit.Model;
using RPCSupport.DeviceSupport;
using Welrevex.Charting;
using Welrevex.CustomControls;
using Welrevex.MAX30101GUI;
using Xunit;

public class RulesTests
{
    [Fact]
    public void MedianFilterPassesValuesUntilItsWindowFillsThenGivesTheLargest()
    {
        // With a window of 3, the first two values pass unchanged. Once full, the window {5, 2, 1}
        // gives 5 and the next window {2, 1, 4} gives 4.
        var filter = new MedianFilter(3);
        Assert.Equal(5, filter.Filter(5));
        Assert.Equal(2, filter.Filter(2));
        Assert.Equal(5, filter.Filter(1));
        Assert.Equal(4, filter.Filter(4));
        // A window of 1 given -3 is expected to return 0.
        Assert.Equal(0, new MedianFilter(1).Filter(-3));
    }

    [Fact]
    public void EcgAndBioZWordsConvertWithSignAndTags()
    {
        var presenter = new StreamPresenter(new EcgView());
        // ECG: 18-bit datum in bits 23:6, ETag in 5:3, PTag in 2:0; gain 20.
        EcgFifo[] ecg = presenter.ConvertEcg(new[] { (131072 / 2 << 6) | (2 << 3) | 7, (0x3FFFF << 6) | 0 });
        Assert.Equal(25, ecg[0].Data, 6);
        Assert.Equal(2, ecg[0].ETag);
        Assert.Equal(7, ecg[0].PTag);
        Assert.Equal(-1000.0 / 131072 / 20, ecg[1].Data, 9);
        // BioZ: 20-bit datum in bits 23:4, BTag in 2:0; gain 10 at 32 uA.
        BioZFifo[] bioZ = presenter.ConvertBioZ(new[] { (524288 / 4 << 4) | 3, (0xFFFFF << 4) | 1 });
        Assert.Equal(1000000.0 / 4 / 320, bioZ[0].Data, 6);
        Assert.Equal(3, bioZ[0].BTag);
        Assert.True(bioZ[1].Data < 0);
    }

    /// <summary>
    /// These stub log-menu handlers let the three-argument presenter be built without a form.
    /// </summary>
    class NoLogs : IFormView
    {
        public void EcgLogFileItem(bool state) { }
        public void BioZLogFileItem(bool state) { }
        public void RtoRLogFileItem(bool state) { }
        public void PaceLogFileItem(bool state) { }
    }

    class Reports : RPCSupport.Streaming.Streaming
    {
        /// <summary>
        /// Raises the base class's report event directly, so the presenter receives reports as if
        /// they had been decoded.
        /// </summary>
        public void Send(int id, params int[] data)
        {
            OnPartialArrayIntAvailable(new RPCSupport.Streaming.PartialArrayIntAvailableEventArgs { reportID = id, array1 = data });
        }
    }

    [Fact]
    public void AnRToRReportMarksOnlyTheFirstSampleOfTheNextEcgBatch()
    {
        var client = new RPCSupport.RPCClient();
        var reports = new Reports();
        client.streaming = reports;
        var view = new EcgView { EnableRToR = true };
        new StreamPresenter(client, view, new NoLogs());
        view.Start();
        // ECG samples are numbered across batches: this batch is 0 and 1, the next is 2 to 4, and
        // the last is 5. The RtoR report between them should mark only sample 2.
        reports.Send(0x30, 0x1000, 0x2000);
        reports.Send(0x32, 102);
        reports.Send(0x30, 0x3000, 0x4000, 0x5000);
        reports.Send(0x30, 0x6000);
        // The private fields ecgPlot and marks are read by name, so renaming either one breaks
        // this test.
        object plot = typeof(EcgView).GetField("ecgPlot", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        var marks = (List<long>)plot.GetType().GetField("marks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plot);
        Assert.Equal(new long[] { 2 }, marks);
    }

    [Fact]
    public void PaceDataDecodesEdgesPolarityAndLast()
    {
        // Each 12-bit edge holds its value in bits 11:2, polarity in bit 1 and the last flag in
        // bit 0. The first edge sits in the upper 12 bits of the word, so (40 << 2) | 2 is a
        // rising edge at 40.
        int rising = (40 << 2) | 0x2, fallingLast = (80 << 2) | 0x1;
        // Group 1 is expected to read the word at index 3; every other word is 0.
        var pace = new PaceData(new[] { 0, 0, 0, (rising << 12) | fallingLast, 0, 0 });
        PaceData.PaceRegister group = pace.PaceGroup(1);
        Assert.Equal(40, group.Edge[0].Data);
        Assert.True(group.Edge[0].Polarity);
        Assert.False(group.Edge[0].Last);
        Assert.Equal(80, group.Edge[1].Data);
        Assert.False(group.Edge[1].Polarity);
        Assert.True(group.Edge[1].Last);
    }

    [Fact]
    public void TemperatureValuesBothWaysInBothFormats()
    {
        // The value is hundredths-free: it is divided by 256, so 0x1980 is 25 + 128/256 = 25.5 and
        // 0xFF80 is -128/256 = -0.5 as signed 16-bit.
        Assert.Equal("25.5", new TemperatureValue(0x1980, false).ToString());
        Assert.Equal("-0.5", new TemperatureValue(0xFF80, false).ToString());
        // The extended format adds 64: 0xFF80 gives -0.5 + 64 = 63.5, 89.5 encodes as 25.5, and
        // 32.0 encodes as -32 × 256 = 0xE000.
        Assert.Equal("63.5", new TemperatureValue(0xFF80, true).ToString());
        Assert.Equal(0xFF80, new TemperatureValue(-0.5, false).TemperatureHex);
        Assert.Equal(0x1980, new TemperatureValue(89.5, true).TemperatureHex);
        Assert.Equal(0xE000, new TemperatureValue(32.0, true).TemperatureHex);
    }

    [Fact]
    public void PulseAlgorithmRunsEvery100SamplesAndKeepsTheLastValidStamps()
    {
        var algorithm = new WelrevexSKAlgorithmClass();
        InterfaceRedIRGreenLEDdataConsumer consumer = algorithm;
        int runs = 0;
        algorithm.OnHeartRateSpO2dataAvailable += (hr, hrValid, hrStrength, spO2, spO2Valid, spO2Strength) => runs++;
        consumer.Clear();
        // The sine has a period of 100 samples. The first channel swings by 1% and the second by
        // 0.7%, and the test expects 60 bpm.
        for (int i = 0; i < 600; i++)
        {
            double pulse = Math.Sin(2 * Math.PI * i / 100.0);
            consumer.ConsumeRedIRGreenLEDdata(i, (int)(100000 * (1 + 0.01 * pulse)), (int)(80000 * (1 + 0.007 * pulse)), 0, true, true, false);
        }
        // 600 samples give 6 runs, one for every 100 samples. The expected SpO2 of 104 - 17 × 0.7
        // ≈ 92.1 uses the 0.7 ratio of the two swings.
        Assert.Equal(6, runs);
        Assert.Equal(60, algorithm._heartRateBPM);
        Assert.True(algorithm._heartRateBPMValid);
        Assert.True(algorithm._spO2PercentValid);
        Assert.Equal(104 - 17 * 0.7, algorithm._spO2Percent, 1);
        Assert.Equal(599, algorithm._sampleNumberLastValidSpO2);

        // With the second channel at 0, the seventh run must mark SpO2 invalid while keeping 599,
        // the last stamp that was valid.
        for (int i = 600; i < 700; i++)
        {
            consumer.ConsumeRedIRGreenLEDdata(i, 100000, 0, 0, true, false, false);
        }
        Assert.Equal(7, runs);
        Assert.False(algorithm._spO2PercentValid);
        Assert.Equal(599, algorithm._sampleNumberLastValidSpO2);
    }

    static RegisterView RegisterViewOverMap(out DataGridView grid)
    {
        var view = new RegisterView { DeviceName = "MAX30001" };
        // The controller has no device, so the view shows only the register map.
        view.SetController(new DeviceController(null, "MAX30001"));
        view.DisplayRegisters();
        // The search also looks inside child controls to find the grid.
        grid = (DataGridView)view.Controls.Find("dgv_Registers", true)[0];
        return view;
    }

    [Fact]
    public void RegisterViewRefusesBadValuesWithoutWriting()
    {
        DataGridView grid;
        RegisterView view = RegisterViewOverMap(out grid);
        // The width is 3 bytes, so up to 6 hex digits are allowed and "1234567" is one too many.
        Assert.Equal("Valid", view.ValidateHexValue("a1b", 3));
        Assert.Equal("Too many characters", view.ValidateHexValue("1234567", 3));
        Assert.Equal("Invalid Letter", view.ValidateHexValue("12G", 3));
        Assert.Equal("Invalid Character", view.ValidateHexValue("1-2", 3));
        Assert.Equal("Empty Value", view.ValidateHexValue(null, 3));

        // The controller has no device: a write would throw.
        var form = new Form();
        view.Dock = DockStyle.Fill;
        form.Controls.Add(view);
        // The view sits on a shown form so the grid can enter edit mode.
        form.Show();
        // The grid indexer takes column then row, so this is the value cell of the fourth row.
        grid.CurrentCell = grid[2, 3];
        grid.BeginEdit(false);
        grid.EditingControl.Text = "XYZ";
        grid.EndEdit();
        Assert.Equal("000000", grid[2, 3].Value);
        Assert.Equal("Invalid Letter", grid[2, 3].ErrorText);
        // A good value while not connected is shown and not written.
        grid.BeginEdit(false);
        grid.EditingControl.Text = "123";
        grid.EndEdit();
        // Accepted values are padded to 6 digits, so "123" shows as "000123".
        Assert.Equal("000123", grid[2, 3].Value);
        form.Close();
    }

    [Fact]
    public void RegistersToStringSplitsMultiBitFields()
    {
        DataGridView grid;
        RegisterView view = RegisterViewOverMap(out grid);
        RegisterInfo ecg = view.RegisterAddress(0x15);
        // For 0x835000, bits 23:22 hold 2 and bits 17:16 hold 3, which the dump must show as RATE
        // and GAIN.
        ecg.dataField = 0x835000;
        string dump = view.RegistersToString();
        Assert.Contains("MAX30001, 15h, ECG Configuration, 835000h", dump);
        Assert.Contains("RATE[1:0] = 2h", dump);
        Assert.Contains("GAIN[1:0] = 3h", dump);
        RegisterBitDescriptions.RegisterBitDescription gain = ecg.description.list.Find(d => d.name == "GAIN[1:0]");
        // The bit text "17:16" gives the lowest bit, 16, as Index and 2 as Width.
        Assert.Equal(16, gain.Index);
        Assert.Equal(2, gain.Width);

        // A register with as many fields as the dump has lines (STATUS's fields and the title)
        // still gets its last field.
        int lines = view.RegisterAddress(0x01).description.list.Count + 1;
        List<RegisterBitDescriptions.RegisterBitDescription> fields = view.RegisterAddress(0x02).description.list;
        // Register 0x02's field list is padded until its count equals the line count. The names
        // use the running count, so the last added field is "F" + (lines - 1).
        while (fields.Count < lines)
        {
            fields.Add(new RegisterBitDescriptions.RegisterBitDescription { bit = "0", name = "F" + fields.Count });
        }
        Assert.Contains("F" + (lines - 1) + " = ", view.RegistersToString());
    }

    [Fact]
    public void RegisterControlSplitsAndJoinsFieldsMostSignificantFirst()
    {
        // Fields are listed most significant first: 0xA5 = 1010 010 1 splits into 4, 3 and 1 bits.
        var register = new Register { BitLength = 8, Value = 0xA5, RegIndex = "0Ah" };
        register.BitInfo.Add(new BitInfo { Name = "HIGH", Span = 4 });
        register.BitInfo.Add(new BitInfo { Name = "MID", Span = 3 });
        register.BitInfo.Add(new BitInfo { Name = "LOW", Span = 1 });
        RegisterControl.ValueToBits(register);
        Assert.Equal(new uint[] { 0xA, 0x2, 0x1 }, register.BitInfo.ConvertAll(b => b.Value).ToArray());
        register.BitInfo[1].Value = 0x7;
        RegisterControl.BitsToValue(register);
        // Setting MID to 7 gives 1010 111 1, which is 0xAF.
        Assert.Equal(0xAFu, register.Value);
        // "0Ah" parses to 10, and null gives -1.
        Assert.Equal(10, ConvertRegIndex.Convert(register.RegIndex));
        Assert.Equal(-1, ConvertRegIndex.Convert(null));
    }
}
