/*
 * Builds the temperature tab's controls and turns user actions into events, leaving all device
 * access to whoever subscribes; the Display methods write results back into the same controls. The
 * read buttons raise read requests. Enter in a threshold box sends the parsed degrees, and Write
 * sends the configuration byte after a hex check. The log checkbox opens or closes a CSV FileLog.
 * Input errors are shown beside their control through one ErrorProvider.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MAX30205EVKit.Model;
using Welrevex.Utility;

namespace MAX30205EVKit.View
{
    /// <summary>
    /// The Temperature tab for one MAX30205 (index 0): read buttons, the temperature, the
    /// configuration register, the over-temperature and hysteresis thresholds (entered in degrees,
    /// sent on Enter), the data-format switch and the temperature log.
    /// </summary>
    public class TemperatureView : UserControl, ITemperatureView
    {
        public event EventHandler ReadAll;
        public event EventHandler RequestReadTemperature;
        public event EventHandler<TemperatureEventArgs> OverTemperatureChanged;
        public event EventHandler<TemperatureEventArgs> HysteresisChanged;
        public event EventHandler<WriteRegisterEventArgs> WriteRegister;
        public event EventHandler<DataFormatEventArgs> DataFormatChanged;

        /// <summary>
        /// Set only by OnLogChanged, and null while no log file is open.
        /// </summary>
        public FileLog TemperatureLog { get; private set; }

        public Button ReadAllButton = new Button { Text = "Read All", Location = new Point(10, 10), Width = 110 };
        public Button ReadTemperatureButton = new Button { Text = "Read Temperature", Location = new Point(130, 10), Width = 130 };
        public Label TemperatureLabel = new Label { Text = "Temperature: -", Location = new Point(10, 50), AutoSize = true };
        public TextBox ConfigurationBox = new TextBox { Location = new Point(160, 80), Width = 60 };
        public Button WriteConfigurationButton = new Button { Text = "Write", Location = new Point(230, 78) };
        public TextBox OverTemperatureBox = new TextBox { Location = new Point(160, 115), Width = 60 };
        public TextBox HysteresisBox = new TextBox { Location = new Point(160, 150), Width = 60 };
        public CheckBox DataFormatBox = new CheckBox { Text = "Extended data format (+64 C)", Location = new Point(10, 185), AutoSize = true };
        public CheckBox LogBox = new CheckBox { Text = "Log temperatures to a CSV file", Location = new Point(10, 215), AutoSize = true };
        ErrorProvider errors = new ErrorProvider();

        public TemperatureView()
        {
            Controls.AddRange(new Control[] { ReadAllButton, ReadTemperatureButton, TemperatureLabel, ConfigurationBox, WriteConfigurationButton,
                OverTemperatureBox, HysteresisBox, DataFormatBox, LogBox,
                new Label { Text = "Configuration (hex):", Location = new Point(10, 83), AutoSize = true },
                new Label { Text = "Over-temperature (C):", Location = new Point(10, 118), AutoSize = true },
                new Label { Text = "Hysteresis (C):", Location = new Point(10, 153), AutoSize = true } });
            ReadAllButton.Click += (s, e) => Raise(ReadAll);
            ReadTemperatureButton.Click += (s, e) => Raise(RequestReadTemperature);
            WriteConfigurationButton.Click += OnWriteConfiguration;
            OverTemperatureBox.KeyDown += (s, e) => OnThresholdKey(e, OverTemperatureBox, OverTemperatureChanged);
            HysteresisBox.KeyDown += (s, e) => OnThresholdKey(e, HysteresisBox, HysteresisChanged);
            // This also fires when DisplayConfigurationRegister changes Checked, so a read whose
            // bit 5 differs from the box raises DataFormatChanged.
            DataFormatBox.CheckedChanged += (s, e) =>
            {
                if (DataFormatChanged != null)
                {
                    DataFormatChanged(this, new DataFormatEventArgs { Index = 0, DataFormat = DataFormatBox.Checked });
                }
            };
            LogBox.CheckedChanged += OnLogChanged;
        }

        /// <summary>
        /// With no subscribers the event field is null, and nothing is raised.
        /// </summary>
        void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only Enter sends a threshold. Without a subscriber the key is ignored and an old error
        /// stays shown.
        /// </summary>
        void OnThresholdKey(KeyEventArgs key, TextBox box, EventHandler<TemperatureEventArgs> handler)
        {
            if (key.KeyCode != Keys.Enter || handler == null)
            {
                return;
            }
            // The old error is cleared first, so the handler can set a new one through the Control
            // it receives.
            errors.SetError(box, "");
            double degrees;
            // Text that fails to parse in the current culture is passed on as NaN, leaving the
            // check to the handler.
            if (!double.TryParse(box.Text, out degrees))
            {
                degrees = double.NaN;
            }
            handler(this, new TemperatureEventArgs { Index = 0, Temperature = degrees, Control = box });
        }

        void OnWriteConfiguration(object sender, EventArgs e)
        {
            int value;
            errors.SetError(ConfigurationBox, "");
            // HexNumber takes digits such as 1F without a 0x prefix; 100 parses to 256 and is
            // rejected as over a byte.
            if (!int.TryParse(ConfigurationBox.Text, NumberStyles.HexNumber, null, out value) || value > 0xFF)
            {
                DisplayError(ConfigurationBox, "Enter a hex byte");
            }
            else if (WriteRegister != null)
            {
                WriteRegister(this, new WriteRegisterEventArgs { Index = 0, Register = 1, Data = value });
            }
        }

        void OnLogChanged(object sender, EventArgs e)
        {
            if (LogBox.Checked && TemperatureLog == null)
            {
                // When no file is chosen, the box is unchecked again. That re-enters this method
                // with Checked false and TemperatureLog null, so nothing else happens.
                FileLog log = new FileLog();
                if (log.SelectCSVFile("temperature"))
                {
                    TemperatureLog = log;
                }
                else
                {
                    LogBox.Checked = false;
                }
            }
            else if (!LogBox.Checked && TemperatureLog != null)
            {
                // The log is closed and dropped before unchecking can start a new one.
                TemperatureLog.Close();
                TemperatureLog = null;
            }
        }

        public void DisplayTemperature(int index, TemperatureValue temperature)
        {
            // Example: register 0x2180 in the normal format shows as 33.5 C (2180h).
            TemperatureLabel.Text = "Temperature: " + temperature + " C (" + temperature.TemperatureHex.ToString("X4") + "h)";
        }

        /// <summary>
        /// index is not used; the tab shows one device. Bit 5 is the data-format bit, the same one
        /// TemperatureModel.DataFormat tests.
        /// </summary>
        public void DisplayConfigurationRegister(int index, int value)
        {
            ConfigurationBox.Text = value.ToString("X2");
            DataFormatBox.Checked = (value & 0x20) != 0;
        }

        public void DisplayOverTemperature(int index, TemperatureValue temperature)
        {
            OverTemperatureBox.Text = temperature.ToString();
        }

        public void DisplayHysteresis(int index, TemperatureValue temperature)
        {
            HysteresisBox.Text = temperature.ToString();
        }

        public void DisplayError(Control control, string text)
        {
            // An empty text clears the error shown beside the control.
            errors.SetError(control, text);
        }
    }
}
