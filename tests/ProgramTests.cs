/*
 * Runs the main window end to end against the board program kept up by BoardFixture. xUnit makes a
 * new instance per test, so each test gets its own MainForm, connected in the constructor to the
 * fixture's port and closed in Dispose. Tests drive the window through its controls and menu
 * items, and arm Gui.AnswerFileDialog before any action that asks for a file. They check both what
 * the window shows and what the board's registers hold, read back through form.rpcClient.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HealthSensorPlatform;
using RPCSupport;
using Xunit;

/// <summary>
/// The program as a user runs it: its main window on the board stand-in's port.
/// </summary>
[Collection("Board")]
public class ProgramTests : IDisposable
{
    MainForm form = new MainForm();
    RPCClient board = new RPCClient();

    public ProgramTests(BoardFixture fixture)
    {
        form.PortBox.Text = fixture.Port;
        form.Show();
        form.ConnectButton.PerformClick();
        Gui.Pump(200);
    }

    public void Dispose()
    {
        form.Close();
        Gui.Pump(200);
    }

    static void SelectTab(Control view)
    {
        // Each view sits directly on a TabPage inside a TabControl; selecting that page shows the
        // view before it is driven.
        var page = (TabPage)view.Parent;
        ((TabControl)page.Parent).SelectedTab = page;
        Gui.Pump(100);
    }

    static string TempCsv()
    {
        // A new file name per call keeps the log files of different tests apart.
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
    }

    [Fact]
    public void AWrongPortGivesAMessage()
    {
        var other = new MainForm();
        other.PortBox.Text = "/dev/no-such-port";
        other.Show();
        string message = null;
        // The connect click is expected to show a modal box and not return until it closes, so a
        // timer started first finds the box by type name, reads its private text and closes it.
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box != null)
            {
                timer.Stop();
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            }
        };
        timer.Start();
        other.ConnectButton.PerformClick();
        Assert.Contains("/dev/no-such-port", message);
        Assert.False(other.Connected);
        other.Close();
    }

    [Fact]
    public void EcgStreamsInMillivoltsLogsAndStopWritesTheRegisters()
    {
        form.rpcClient.MAX30001.WriteReg(0x02, 0x000100);
        SelectTab(form.EcgView);
        form.EcgView.Start();
        Gui.Pump(300);
        string ecgFile = TempCsv(), rToRFile = TempCsv();
        // Each log item asks for a file, so a dialog answer is armed just before each click.
        Gui.AnswerFileDialog(ecgFile);
        form.EcgLogItem.PerformClick();
        Gui.AnswerFileDialog(rToRFile);
        form.RtoRLogItem.PerformClick();
        Assert.True(form.EcgLogItem.Checked);
        // 2.5 seconds of streaming fills the logs; Stop is then expected to uncheck both log
        // items.
        Gui.Pump(2500);
        form.EcgView.Stop();
        Gui.Pump(200);

        Assert.False(form.EcgLogItem.Checked);
        Assert.False(form.RtoRLogItem.Checked);
        // Column 1 of each ECG line is parsed as a number; more than 200 lines and the ranges
        // below check that samples arrived converted to millivolts.
        double[] millivolts = File.ReadAllLines(ecgFile).Select(line => double.Parse(line.Split(',')[1])).ToArray();
        Assert.True(millivolts.Length > 200);
        Assert.InRange(millivolts.Max(), 0.8, 1.1);
        Assert.InRange(millivolts.Min(), -0.4, 0);
        // 75 bpm: 102 counts of the master clock over 256.
        Assert.StartsWith("102, 75.3", File.ReadAllLines(rToRFile)[0]);
        // After Stop both registers are expected to read 3, whatever was written before streaming.
        Assert.Equal(3, form.rpcClient.MAX30001.ReadReg(0x02));
        Assert.Equal(3, form.rpcClient.MAX30001.ReadReg(0x03));
    }

    [Fact]
    public void RegisterTabReadsWritesAndSaves()
    {
        form.rpcClient.MAX30001.WriteReg(0x15, 0x805000);
        SelectTab(form.RegisterView);
        var grid = (DataGridView)form.RegisterView.Controls.Find("dgv_Registers", true)[0];
        ((Button)form.RegisterView.Controls.Find("btn_ReadAll", true)[0]).PerformClick();
        // The row is found by register name in the controller's table, so the test does not depend
        // on row order; column 2 holds the value as six hex digits.
        int row = Array.FindIndex(form.RegisterView.Controller.InfoArray, r => r.name == "CNFG_ECG");
        Assert.Equal("805000", grid[2, row].Value);

        grid.CurrentCell = grid[2, row];
        grid.BeginEdit(false);
        // Ending the edit of column 2 is expected to write the new value to the board at once.
        grid.EditingControl.Text = "815000";
        grid.EndEdit();
        Assert.Equal(0x815000, form.rpcClient.MAX30001.ReadReg(0x15));

        // A bit click and Write: GAIN[0] (bit 16) back off.
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.RegisterView.Controls.Find("lblBit16", true)[0], new object[] { EventArgs.Empty });
        ((Button)form.RegisterView.Controls.Find("btnWrite", true)[0]).PerformClick();
        Assert.Equal(0x805000, form.rpcClient.MAX30001.ReadReg(0x15));
        Assert.Equal("805000", grid[2, row].Value);

        string file = TempCsv();
        // Armed before the menu click that asks for the save file.
        Gui.AnswerFileDialog(file);
        form.SaveRegistersItem.PerformClick();
        Assert.Contains("MAX30001, 15h, ECG Configuration, 805000h", File.ReadAllText(file));
    }

    [Fact]
    public void TemperatureTabReadsWritesRefusesAndLogs()
    {
        var view = form.TemperatureView;
        SelectTab(view);
        view.ReadAllButton.PerformClick();
        Assert.Matches(@"Temperature: 3\d\.0 C", view.TemperatureLabel.Text);

        // Each threshold box is committed by Enter; the configuration is written by its button,
        // and ReadAll then reads everything back.
        view.OverTemperatureBox.Text = "90";
        Gui.PressKey(view.OverTemperatureBox, Keys.Enter);
        view.HysteresisBox.Text = "200";
        Gui.PressKey(view.HysteresisBox, Keys.Enter);
        view.ConfigurationBox.Text = "20";
        view.WriteConfigurationButton.PerformClick();
        view.ReadAllButton.PerformClick();
        // With configuration 20 written, the 90 entered reads back as 154.0 and DataFormatBox
        // comes back checked.
        Assert.Equal("154.0", view.OverTemperatureBox.Text);
        Assert.Equal("139.0", view.HysteresisBox.Text);
        Assert.True(view.DataFormatBox.Checked);
        Assert.Matches(@"Temperature: 3\d\.0 C \([EF]", view.TemperatureLabel.Text);

        // 192 is refused with an error on the box; after configuration 00 is written, ReadAll
        // shows the earlier 90 as 90.0.
        view.OverTemperatureBox.Text = "192";
        Gui.PressKey(view.OverTemperatureBox, Keys.Enter);
        // The ErrorProvider is a private field of the view, read by reflection to see the message
        // set on the box.
        var errors = (ErrorProvider)typeof(MAX30205EVKit.View.TemperatureView).GetField("errors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        Assert.Equal("Temperature Out of Range", errors.GetError(view.OverTemperatureBox));
        view.ConfigurationBox.Text = "00";
        view.WriteConfigurationButton.PerformClick();
        view.ReadAllButton.PerformClick();
        Assert.Equal("90.0", view.OverTemperatureBox.Text);

        // The data-format switch redisplays the cached thresholds, 64 degrees up.
        view.DataFormatBox.Checked = true;
        Assert.Equal("154.0", view.OverTemperatureBox.Text);
        view.DataFormatBox.Checked = false;

        string file = TempCsv();
        Gui.AnswerFileDialog(file);
        // Checking LogBox asks for the log file, answered by the armed dialog; each temperature
        // read then adds one line, so two reads give two lines.
        view.LogBox.Checked = true;
        view.ReadTemperatureButton.PerformClick();
        view.ReadTemperatureButton.PerformClick();
        view.LogBox.Checked = false;
        Assert.Equal(2, File.ReadAllLines(file).Length);
        Assert.Matches(@", 3\d\.0$", File.ReadAllLines(file)[1]);
    }

    [Fact]
    public void OpticalTabShowsTheBoardsPulseAndSpO2()
    {
        SelectTab(form.OpticalView);
        form.OpticalView.Start();
        // Five seconds of streaming from the board program pass before the labels are read.
        Gui.Pump(5000);
        form.OpticalView.Stop();
        Assert.Equal("Heart rate: 75 bpm (valid)", form.OpticalView.HeartRateLabel.Text);
        Assert.Equal("SpO2: 95.5 % (valid)", form.OpticalView.SpO2Label.Text);
    }
}
