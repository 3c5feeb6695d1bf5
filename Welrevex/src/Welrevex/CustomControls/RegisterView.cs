/*
 * Shows a device's registers in a grid and lets the user read, edit and write them through a
 * DeviceController. The register grid's rows are built from the controller's InfoArray in the same
 * order, so a row index is used directly as an InfoArray index throughout. Selecting a row fills
 * the bit-description table and the 24 bit labels from that register's hex cell and copies it into
 * RegisterValue, the working value that bit-label clicks change and the Write button sends.
 * Editing a Value cell checks the hex text, pads it, writes it when connected and raises
 * RegisterWriteComplete. SetController must be called before any method that reads the controller.
 */
using RPCSupport;
using RPCSupport.DeviceSupport;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using HealthSensorPlatform.CustomControls;
using System.Text.RegularExpressions;

namespace Welrevex.CustomControls
{
    public partial class RegisterView : UserControl, IDeviceView
    {
        /// <summary>
        /// Gates every device access here: when false, reads and writes are skipped and only the
        /// grid is refreshed from the controller's stored data.
        /// </summary>
        bool connected = false;
        public bool Connected
        {
            get { return connected; }
            set { connected = value; }
        }
        /// <summary>
        /// Written as the first column of each register line in RegistersToString.
        /// </summary>
        public string DeviceName;
        
        /**
         * This class represents the arguments of a register change event.
         */
        public class RegisterArgs : EventArgs
        {
            /// <summary>
            /// Carries the register address, taken from the edited row's RegisterInfo and cast to a
            /// byte.
            /// </summary>
            public int Register;
        }

        /**
         * This class represents a value change event.
         */
        public delegate void RegisterWriteCompleteHandler(Object sender, RegisterArgs e);

        /**
         * Occurs when a register value is modified.
         */
        public event RegisterWriteCompleteHandler RegisterWriteComplete;

        public DeviceController Controller
        {
            get{return controller;}
        }

        private DeviceController controller;
        private int RegisterValue;//Represent the Bits value for the currently displayed register. Stored as an Integer.
        /// <summary>
        /// Indexed by bit number, so bitLabels[9] is lblBit09; filled by name in the constructor.
        /// </summary>
        private Label[] bitLabels = new Label[24];

        /// <summary>
        /// Built from lblBit00's font, so every bit label shares one regular and one bold instance;
        /// bold marks a 1 bit, and lblBit_Click reads Font.Bold back as the bit value.
        /// </summary>
        System.Drawing.Font RegularFont;
        System.Drawing.Font BoldFont;

        /*
         * Event for table editing
         */
        public delegate void CellBeginEditHandler(Object sender, DataGridViewCellCancelEventArgs e);
        public event CellBeginEditHandler CellBeginEdit;

        #region Public Methods

        // default constructor
        public RegisterView()
        {
            this.InitializeComponent();

            RegularFont = new System.Drawing.Font(lblBit00.Font, FontStyle.Regular);
            BoldFont = new System.Drawing.Font(lblBit00.Font, FontStyle.Bold);

            //Update bitLabels (23:0)
            for (int i = 0; i < 24; i++)
            {
                // Zero-padded to two digits to match the designer names, e.g. i = 5 gives
                // "lblBit05".
                string bitLabelName = "lblBit" + i.ToString("D2");
                bitLabels[i] = (Label)panelRegisterBits.Controls[bitLabelName];                
            }

            //Add Event Handlers
            dgv_Registers.CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
            dgv_Registers.SelectionChanged += new EventHandler(dgv_Registers_SelectionChanged);
            dgv_Registers.CellEndEdit += new DataGridViewCellEventHandler(dgv_Registers_CellEndEdit);            
        }

        public void SetController(DeviceController controller)
        {
            // Clearing the rows first makes the next DisplayRegisters rebuild the grid from the
            // new controller's InfoArray instead of updating rows left from the previous one.
            Clear();
            this.controller = controller;
        }

        private string FormatData(RegisterInfo reg)
        {
            int data = reg.dataField;
            // Pads to two hex digits per byte, e.g. dataField 0x1A with numBytes 3 gives "00001A".
            return data.ToString("X" + (reg.numBytes * 2).ToString());
        }

        /*
        * Create the DataGridView with register names, addresses, and values
        */
        public void DisplayRegisters()
        {
            String value;

            // An empty grid is filled from InfoArray; otherwise only the Value column is
            // refreshed, which relies on rows still matching InfoArray one to one.
            if (dgv_Registers.RowCount == 0)
            {
                foreach (RegisterInfo reg in controller.InfoArray)
                {
                    value = FormatData(reg);
                    dgv_Registers.Rows.Add(reg.address.ToString("X2") + "h", reg.detailedName, value);
                }

                    //Resize rows
                if(dgv_Registers.RowCount > 8)
                {
                    // Roughly 23 pixels per row plus header room, e.g. 12 rows gives 11 * 23 + 42
                    // = 295; the description grid is kept at the same height.
                    dgv_Registers.Height = ((dgv_Registers.RowCount - 1) * 23) + 42;
                    dgv_RegDes.Height = dgv_Registers.Height;
                }
                else
                {
                    dgv_Registers.Height = 203;
                    dgv_RegDes.Height = dgv_Registers.Height;
                }
            }
            else
            {
                //Update table values
                for (int i = 0; i < dgv_Registers.Rows.Count; i++)
                {
                    RegisterInfo reg = controller.InfoArray[i];
                    value = FormatData(reg);
                    dgv_Registers[col_Value.Index, i].Value = value;
                }
            }
        }

        public void Clear()
        {
            //Clear data grid rows
            dgv_Registers.Rows.Clear();
            dgv_Registers.Refresh();
        }
                               
        public string RegistersToString()
        {
            System.Text.StringBuilder output = new System.Text.StringBuilder();

            string data;
            // Only the first InfoArray.Length entries are filled; each holds one "name = valueh"
            // string per bit field of that register.
            string[][] registerBitDescriptions = new string[controller.InfoArray.Length + 4][];
            int longestRegisterInfo;
            
            // Must run first, because the shift and mask below use the Index and Width it derives
            // from each field's bit text.
            UpdateRegisterIndexWidth();
            //Update the bit descriptions for the single Registers in a string[][] format
            for (int i = 0; i < controller.InfoArray.Length; i++)
            {
                RegisterInfo reg = controller.InfoArray[i];
                registerBitDescriptions[i] = new string[reg.description.list.Count];

                for (int j = 0; j < reg.description.list.Count; j++)
                {
                    RegisterBitDescriptions.RegisterBitDescription bitDescription = reg.description.list[j];
                    // Extracts the field, e.g. dataField 0x1A5 with Index 4 and Width 4 gives
                    // (0x1A5 >> 4) & 0xF = 0xA, written as "Ah".
                    int value = (reg.dataField >> bitDescription.Index) & ((1 << bitDescription.Width) - 1);
                    registerBitDescriptions[i][j] = (bitDescription.name + " = " + value.ToString("X") + "h");
                }
            }

            //Save max length to prevent an exception from being thrown.
            //This is because arrays may have a different length, and the matrix cannot be printed by rows.
            longestRegisterInfo = controller.InfoArray.Length + 1 ;
            for (int i = 0; i < controller.InfoArray.Length; i++)
            {
                if (controller.InfoArray[i].description.list.Count >= longestRegisterInfo)
                    longestRegisterInfo = controller.InfoArray[i].description.list.Count + 1;
            }

            // Writes one line per register and one per bit-field row after the header line, so the
            // line count is the larger of the register count and the longest field list, plus one.
            for (int i = 0; i < longestRegisterInfo; i++)
            {
                //Displays registers and ", " placeholder for bit descriptions to be added afterwards.
                if (i < controller.InfoArray.Length)
                {
                    RegisterInfo reg = controller.InfoArray[i];
                    data = FormatData(reg);
                    output.Append(DeviceName);
                    output.Append(", ");
                    output.Append(reg.address.ToString("X2"));
                    output.Append("h, ");
                    output.Append(reg.detailedName);
                    output.Append(", ");
                    output.Append(data);
                    output.Append("h");
                    output.Append(", ");
                    // The second separator leaves an empty column between the register data and
                    // the per-register field columns.
                    output.Append(", ");
                }
                else
                {
                    //Fill the spot with ", " to have an aligned table.
                    output.Append(", ");
                    output.Append(", ");
                    output.Append(", ");
                    output.Append(", ");
                    output.Append(", ");
                }

                //Check whether to add the titles or the Bit descriptions to each column for a single values.
                if (i == 0)
                {
                    // The first line carries a heading per register column; registers of type
                    // Address get no column here or in the lines below.
                    for (int j = 0; j < controller.InfoArray.Length; j++)
                    {
                        if (controller.InfoArray[j].type != RegisterInfo.RegisterType.Address)
                        {
                            output.Append(controller.InfoArray[j].name);
                            output.Append(" = ");
                            output.Append(FormatData(controller.InfoArray[j]));
                            output.Append("h");
                            output.Append(", ");
                        }
                    }
                }
                else //Add a column per register and print the corresponding bit descriptions
                {
                    for (int j = 0; j < controller.InfoArray.Length; j++)
                    {
                        if (controller.InfoArray[j].type != RegisterInfo.RegisterType.Address)
                        {
                            // Registers with fewer fields than this line's row still get their
                            // comma, so later columns stay aligned.
                            if (i - 1 < registerBitDescriptions[j].Length)
                            {
                                output.Append(registerBitDescriptions[j][i - 1]);
                            }
                             output.Append(',');
                        }
                    }
                }
                output.Append(Environment.NewLine);
            }

            // Removes only the trailing newline characters so the text does not end with an empty
            // line.
            return output.ToString().TrimEnd(Environment.NewLine.ToCharArray());
        }

        #endregion

        #region Private Methods

        private void dgv_Registers_SelectionChanged(object sender, EventArgs e)
        {
            UpdateRegisters();
        }

        private void UpdateRegisters()
        {
            if (dgv_Registers.CurrentRow == null)
                return;

            // The row index doubles as the InfoArray index, because DisplayRegisters adds rows in
            // InfoArray order.
            int i = dgv_Registers.CurrentRow.Index;

            if(controller.InfoArray[i].description != null)
            {
                lbl_bitDes.Text = "Bit Description: " + controller.InfoArray[i].name + " Register";

                UpdateRegisterDesTable(controller.InfoArray[i].description);
                                
                // Reloads the working value from the grid cell, discarding any bit-label clicks
                // not yet written for the previously selected register.
                RegisterValue = int.Parse((string)dgv_Registers[col_Value.Index, i].Value, System.Globalization.NumberStyles.HexNumber);
                UpdateRegisterBits(controller.InfoArray[i].description, RegisterValue);
            }
        }

        /*
         * Fill the bit description table with the given register bit descriptions.
         */
        public void UpdateRegisterDesTable(RegisterBitDescriptions bitsDes)
        {
            dgv_RegDes.Rows.Clear();

            //Iterate through the register bit descriptions
            //Update the DataGridView dgv_RegDes
            foreach (RegisterBitDescriptions.RegisterBitDescription b in bitsDes.list)
            {
                dgv_RegDes.Rows.Add(b.bit, b.name, b.description);
            }
        }
        
        /*
         * Only updates bits when the datagridview is filled (ex. register selected / char. clicked by user)
         */
        public void UpdateRegisterBits()
        {
            if (dgv_Registers.CurrentRow != null)
            {
                int i = dgv_Registers.CurrentRow.Index;

                if (controller.InfoArray[i].description != null)
                {
                    // Unlike UpdateRegisters, keeps the description table and heading as they are
                    // and only redraws the bit labels from the current cell.
                    RegisterValue = int.Parse((string)dgv_Registers[col_Value.Index, i].Value, System.Globalization.NumberStyles.HexNumber);
                    UpdateRegisterBits(controller.InfoArray[i].description, RegisterValue);
                }
            }
        }

        public void UpdateRegisterIndexWidth()
        {
            RegisterInfo[] regInfos = controller.InfoArray;
            foreach (RegisterInfo regInfo in regInfos)
            {
                foreach (RegisterBitDescriptions.RegisterBitDescription des in regInfo.description.list)
                {
                    // Splitting on non-digit runs turns a bit text such as "7:4" into "7" and "4";
                    // empty pieces from a leading separator are skipped below.
                    string[] splits = Regex.Split(des.bit, @"\D+");

                    int high = -1;
                    int low = -1;
                    foreach (var split in splits)
                    {
                        if (split != String.Empty)
                        {
                            // The first number found is the high bit and any later one the low
                            // bit, so a single number means a one-bit field.
                            if (high == -1)
                                high = int.Parse(split);
                            else
                                low = int.Parse(split);
                        }
                    }

                    if (low == -1)
                    {
                        // For "7:4" the else branch gives Index 4 and Width 4; a single "3" gives
                        // Index 3 and Width 1.
                        des.Width = 1;
                        des.Index = high;
                    }
                    else
                    {
                        string excludeSquare = Regex.Replace(des.name, @"\[\d+:\d+\]", string.Empty);
                        for (int i = high; i >= low; i--)
                        {
                            // Besides setting Index and Width, this also relabels bit labels, so
                            // calling it from RegistersToString changes the bit panel text.
                            bitLabels[i].Text = excludeSquare + "[" + (i - low) + "]";
                        }

                        des.Index = low;
                        des.Width = (high - low + 1);
                    }
                }
                
            }
        }

        public void UpdateRegisterBits( RegisterBitDescriptions bitDes, int regValue)
        {
            //Clear the bit labels to default
            for (int i = 0; i < 24; i++)
            {
                // Every label is reset to "-" first so bits not covered by any field do not keep
                // names from a previously shown register; the font shows the bit's value in
                // regValue.
                bitLabels[i].Text = "-";

                if (((regValue >> i) & 1) == 1)
                    bitLabels[i].Font = BoldFont;
                else
                    bitLabels[i].Font = RegularFont;
            }
            
            //Iterate through list and foreach index in range update bitLabel text
            foreach (RegisterBitDescriptions.RegisterBitDescription des in bitDes.list)
            {
                //Get start and end indexes from a bit
                string[] splits = Regex.Split(des.bit, @"\D+");

                int high = -1;
                int low = -1;
                foreach (var split in splits)
                {
                    if (split != String.Empty)
                    {
                        if (high == -1)
                            high = int.Parse(split);
                        else
                            low = int.Parse(split);
                    }
                }

                if (low == -1)
                {
                    bitLabels[high].Text = des.name;
                }
                else
                {
                    // Strips a range suffix from the name so each label gets its own offset, e.g.
                    // "GAIN[1:0]" on bits "9:8" labels lblBit09 "GAIN[1]" and lblBit08 "GAIN[0]".
                    string excludeSquare = Regex.Replace(des.name, @"\[\d+:\d+\]", string.Empty);
                    for(int i = high; i >= low; i--)
                    {
                        bitLabels[i].Text = excludeSquare + "[" + (i-low) + "]";                        
                    }
                }
            }
        }

        private void dgv_Registers_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int newValue;
            byte numBytes;
            byte register;
            RegisterInfo reg = controller.InfoArray[e.RowIndex];

            register = (byte)reg.address;
            numBytes = (byte)reg.numBytes;

            String value = (string)dgv_Registers[col_Value.Index, e.RowIndex].Value; 
            // Returns the literal "Valid" or an error message; the check below compares against
            // that exact string.
            String error = ValidateHexValue(value, numBytes);

            //The Value is Valid for the Address
            if (error == "Valid")
            {
                //Clear the error text if it was set.
                if (dgv_Registers[col_Value.Index, e.RowIndex].ErrorText != String.Empty)
                {
                    dgv_Registers[col_Value.Index, e.RowIndex].ErrorText = String.Empty;
                }

                newValue = int.Parse(value, System.Globalization.NumberStyles.HexNumber);

                // Re-pads the accepted text, e.g. "a" in a 2-byte register becomes "000A".
                dgv_Registers[col_Value.Index, e.RowIndex].Value = newValue.ToString("X" + (numBytes * 2).ToString());

                if (connected)
                {
                    WriteRegister(reg, newValue);
                }

                // Raised after a valid edit whether or not the device was connected.
                if (RegisterWriteComplete != null)
                {
                    RegisterArgs r = new RegisterArgs();
                    r.Register = register;
                    RegisterWriteComplete(this, r);
                }
            }
            else //The value is not Valid for the Address
            {
                // An invalid entry is replaced with all zeros and the message is shown as the
                // cell's error text.
                dgv_Registers[col_Value.Index, e.RowIndex].Value = 0.ToString("X" + (numBytes * 2).ToString());
                dgv_Registers[col_Value.Index, e.RowIndex].ErrorText = error;

            }
            // Redraws the bit panel from the cell as it now stands, valid or zeroed.
            UpdateRegisters();
        }
        
        /*
          * Helper function to prepare values for WriteRegister()
          */
        public void WriteRegister(RegisterInfo reg, int hex)
        {
            byte numBytes;
            int[] data;
            numBytes = (byte)reg.numBytes;
            // reg.data is the register's own array, so the bytes stored below are what
            // controller.WriteRegister receives.
            data = reg.data;

            switch (numBytes)
            {
                // Bytes go most significant first, e.g. numBytes 3 and 0x12ABCD give data 0x12,
                // 0xAB, 0xCD; any other numBytes leaves data as it was.
                case 4:
                    data[0] = (Byte)((hex & 0xFF000000) >> 24);
                    data[1] = (Byte)((hex & 0x00FF0000) >> 16);
                    data[2] = (Byte)((hex & 0x0000FF00) >> 8);
                    data[3] = (Byte)((hex & 0x000000FF));
                    break;

                case 3:
                    hex &= 0x00FFFFFF;
                    data[0] = (Byte)((hex & 0x00FF0000) >> 16);
                    data[1] = (Byte)((hex & 0x0000FF00) >> 8);
                    data[2] = (Byte)((hex & 0x000000FF));
                    break;

                case 2:
                    hex &= 0x0000FFFF;
                    data[0] = (Byte)((hex & 0x0000FF00) >> 8);
                    data[1] = (Byte)((hex & 0x000000FF));
                    break;

                case 1:
                    hex &= 0x000000FF;
                    data[0] = (Byte)((hex & 0x000000FF));
                    break;

                default:
                    break;
            }
            controller.WriteRegister(reg);
        }

        public string ValidateHexValue(string value, byte numBytes)
        {
            char[] chars = new char[numBytes * 2];
            string error = "Valid";

            if (value == null)
            {
                error = "Empty Value";
                return error;
            }

            // Two hex digits are allowed per byte, so a 3-byte register accepts at most six
            // characters.
            if (value.Length > numBytes * 2)
            {
                error = "Too many characters";
            }
            else
            {
                //Convert the value to uppercase and ensure it contains only hex characters
                chars = value.ToCharArray();
                for (int i = 0; i < value.Length; i++)
                {
                    if (char.IsLetterOrDigit(chars[i]))
                    {
                        if (char.IsLower(chars[i]))
                        {
                            chars[i] = char.ToUpper(chars[i]);
                        }
                        // After upper-casing, letters above 'F' and any non-alphanumeric character
                        // are rejected; a later bad character overwrites the message of an earlier
                        // one.
                        if (chars[i] > 'F')
                        {
                            error = "Invalid Letter";
                        }
                    }
                    else
                    {
                        error = "Invalid Character";
                    }
                }
            }
            return error;
        }
        #endregion

        #region Button Event Handlers

        public void WriteAll()
        {
            if (Connected)
            {
                controller.WriteAll();
            }
            // The grid is refreshed from the controller's stored values even when nothing was sent
            // to the device.
            DisplayRegisters();
        }

        private void btn_ReadAll_Click(object sender, EventArgs e)
        {
            ReadAll();
        }

        public void ReadAll()
        {
            if (Connected)
            {
                controller.ReadAll();
            }
            DisplayRegisters();
            // Also redraws the bit panel, since DisplayRegisters only refreshes the grid cells.
            UpdateRegisterBits();
        }

        public RegisterInfo RegisterAddress(int address)
        {
            for (int i = 0; i < controller.InfoArray.Length; i++)
            {
                // Linear search returning the first register with this address, or null when none
                // matches.
                if (controller.InfoArray[i].address == address)
                {
                    return controller.InfoArray[i];
                }
            }
            return null;
        }

        #endregion

        private void btnRead_Click(object sender, EventArgs e)
        {
            if(connected)
            {
                // SelectedRows[0] is the single selected row, since the grid allows one full-row
                // selection.
                controller.ReadRegister(controller.InfoArray[dgv_Registers.SelectedRows[0].Index]);
                DisplayRegisters();
                UpdateRegisterBits();
            }
        }//end btnRead

        private void lblBit_Click(object sender, EventArgs e)
        {
            Label l = (Label)sender;

            // The label name carries the bit number, e.g. "lblBit09" yields "09", parsed as 9.
            string[] splits = Regex.Split(l.Name, @"\D+");

            if (l.Font.Bold)
                l.Font = RegularFont;
            else
                l.Font = BoldFont;

            foreach (string idx in splits)
            {
                if (idx != String.Empty)
                {
                    int index = int.Parse(idx);
                    // Clears then sets the bit from the new font, e.g. RegisterValue 0x05 with
                    // lblBit01 turning bold becomes 0x07; nothing reaches the device until Write.
                    RegisterValue &= ~(1 << index);
                    RegisterValue |= (((l.Font.Bold) ? 1 : 0) << index);
                }
            }
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (connected)
            {
                WriteRegister(controller.InfoArray[dgv_Registers.SelectedRows[0].Index], RegisterValue);
                // Reads the register back after writing so the grid shows what the device now
                // holds.
                controller.ReadRegister(controller.InfoArray[dgv_Registers.SelectedRows[0].Index]);
                DisplayRegisters();
            }
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (CellBeginEdit != null)
            {
                // Forwards the grid's own sender and arguments, so a subscriber can cancel the
                // edit through e.Cancel.
                CellBeginEdit(sender, e);
            }
        }
    }
}
