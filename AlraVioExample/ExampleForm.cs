using System;
using System.Drawing;
using System.Windows.Forms;
using AlraVio;

namespace AlraVioExample
{
    /// <summary>
    /// Every public control of AlraVio in one window, set up the way a caller sets it up; the
    /// status line tells what each one last did.
    /// </summary>
    public class ExampleForm : Form
    {
        public Label Status = new Label { Location = new Point(10, 575), AutoSize = true, Text = "Use any control." };
        public WelrevexButton Button = new WelrevexButton { Text = "Button", Location = new Point(10, 10), Size = new Size(100, 26) };
        public MaximCheckBox CheckBox = new MaximCheckBox { Text = "Check box", Location = new Point(120, 12), Size = new Size(100, 22) };
        public MaximRadioButton RadioA = new MaximRadioButton { Text = "Radio A", Location = new Point(230, 12), Size = new Size(80, 22), Checked = true };
        public MaximRadioButton RadioB = new MaximRadioButton { Text = "Radio B", Location = new Point(315, 12), Size = new Size(80, 22) };
        public WelrevexToggleButton Toggle = new WelrevexToggleButton { Text = "Toggle", Location = new Point(400, 10), Size = new Size(90, 26) };
        /// <summary>
        /// The vertical track, circular bar and gauge all start at 40, and the horizontal pair at
        /// 60, so linked controls agree before the first ValueChanged.
        /// </summary>
        public MaximCProgressBar CProgress = new MaximCProgressBar { Minimum = 0, Maximum = 100, Value = 40, Location = new Point(10, 50), Size = new Size(120, 120) };
        public BelleRia Gauge = new BelleRia { Minimum = 0, Maximum = 100, Value = 40, UnitsText = "%", Location = new Point(140, 60), Size = new Size(200, 100) };
        public MaximVTrackBar VTrack = new MaximVTrackBar { Minimum = 0, Maximum = 100, Value = 40, Location = new Point(350, 50), Size = new Size(40, 130) };
        public MaximHProgressBar HProgress = new MaximHProgressBar { Minimum = 0, Maximum = 100, Value = 60, Location = new Point(10, 190), Size = new Size(380, 20) };
        public MaximHTrackBar HTrack = new MaximHTrackBar { Minimum = 0, Maximum = 100, Value = 60, Location = new Point(10, 215), Size = new Size(380, 40) };
        public MaximNumericUpDown Numeric = new MaximNumericUpDown { Minimum = 0, Maximum = 100, Value = 10, Location = new Point(10, 265), Size = new Size(100, 24) };
        public MaximComboBox Combo = new MaximComboBox { Location = new Point(120, 265), Size = new Size(150, 24) };
        public WelrevexLogoMedium Logo = new WelrevexLogoMedium { Location = new Point(290, 262), Size = new Size(96, 32) };
        public WelrevexListView List = new WelrevexListView { Location = new Point(10, 300), Size = new Size(380, 260) };
        public MaximRegisterView RegisterView = new MaximRegisterView { ToggleBitClick = true, Location = new Point(400, 50), Size = new Size(560, 510) };
        /// <summary>
        /// Backing store for the register view. It holds one value, so index 0 is the only index
        /// the callbacks below accept; any other index throws IndexOutOfRangeException.
        /// </summary>
        public uint[] Registers = { 0xA5 };
        public Register Register = new Register { RegIndex = "00h", Description = "Example register", BitLength = 8 };

        public ExampleForm()
        {
            Text = "AlraVio controls";
            ClientSize = new Size(970, 600);
            Button.Click += (s, e) => Status.Text = "Button clicked";
            CheckBox.CheckedChanged += (s, e) => Status.Text = "Check box " + CheckBox.Checked;
            RadioB.CheckedChanged += (s, e) => Status.Text = "Radio B " + RadioB.Checked;
            Toggle.Click += (s, e) => Status.Text = "Toggle clicked";
            // Both bars share the track's 0 to 100 range, so its value is passed on unchanged.
            VTrack.ValueChanged += (s, e) => { CProgress.Value = VTrack.Value; Gauge.Value = VTrack.Value; Status.Text = "Vertical " + VTrack.Value; };
            HTrack.ValueChanged += (s, e) => { HProgress.Value = HTrack.Value; Status.Text = "Horizontal " + HTrack.Value; };
            Numeric.ValueChanged += (s, e) => Status.Text = "Number " + Numeric.Value;
            Combo.Items.Add("Red");
            Combo.Items.Add("Infrared");
            Combo.Items.Add("Green");
            // The first item is selected before the handler is attached, so the initial selection
            // does not change the status line.
            Combo.SelectedIndex = 0;
            Combo.SelectedIndexChanged += (s, e) => Status.Text = "Picked " + Combo.SelectedItem;
            List.Items.Clear();
            List.Columns.Add(new ColumnHeader { Text = "Register", Width = 180 });
            List.Columns.Add(new ColumnHeader { Text = "Value", Width = 180 });
            foreach (string name in new[] { "STATUS", "EN_INT", "CNFG_GEN", "CNFG_ECG" })
            {
                var item = new MaximListViewItem(name) { Checked = true };
                // Sub-item 0 is the item itself, as in a framework ListView.
                item.SubItems.Add(new MaximListViewItem.MaximListViewSubItem(item, name));
                // The value column shows the name's length in two hex digits: "STATUS" gives "06h"
                // and "CNFG_GEN" gives "08h".
                item.SubItems.Add(new MaximListViewItem.MaximListViewSubItem(item, name.Length.ToString("X2") + "h"));
                List.Items.Add(item);
            }
            // Spans 4, 3 and 1 add up to the register's BitLength of 8. MODE's description names
            // bits 7:4, which matches its 4 bit span.
            Register.BitInfo.Add(new BitInfo { Name = "MODE", Span = 4 });
            Register.BitInfo.Add(new BitInfo { Name = "RATE", Span = 3 });
            Register.BitInfo.Add(new BitInfo { Name = "EN", Span = 1 });
            var description = new Register.BitDescription { Index = "7:4", Type = "R/W", Name = "MODE", ResetValue = "0" };
            description.Description.Add("Operating mode");
            Register.BitDescriptions.Add(description);
            RegisterView.RegisterControl.ReadRegisterCallback = index => Registers[index];
            RegisterView.RegisterControl.WriteRegisterCallback = (index, value) => { Registers[index] = value; Status.Text = "Register " + value.ToString("X2") + "h"; };
            Controls.AddRange(new Control[] { Status, Button, CheckBox, RadioA, RadioB, Toggle, CProgress, Gauge, VTrack, HProgress, HTrack, Numeric, Combo, Logo, List, RegisterView });
            RegisterView.RegisterControl.DisplayRegister(Register);
            Gauge.Initialize(this);
        }

        /// <summary>
        /// Windows Forms requires the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new ExampleForm());
        }
    }
}
