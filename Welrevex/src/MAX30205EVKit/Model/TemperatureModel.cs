using RPCSupport.Devices;

namespace MAX30205EVKit.Model
{
    /// <summary>
    /// A MAX30205 reached through RPCSupport, which moves one byte a register: for the 16-bit
    /// registers that byte is the high one, whole degrees.
    /// </summary>
    public class TemperatureModel : ITemperatureModel
    {
        MAX30205 device;
        int[] registers = new int[4];

        public TemperatureModel(MAX30205 device)
        {
            this.device = device;
        }

        public int[] Registers
        {
            get { return registers; }
        }

        /// <summary>
        /// The configuration register's data-format bit: set, temperatures are 64 degrees higher.
        /// </summary>
        public bool DataFormat
        {
            get { return (registers[1] & 0x20) != 0; }
        }

        public int RegRead(int reg)
        {
            int value = device.ReadReg((byte)reg);
            registers[reg] = reg == 1 ? value : value << 8;
            return registers[reg];
        }

        public void RegWrite(int reg, int data)
        {
            device.WriteReg((byte)reg, (byte)(reg == 1 ? data : data >> 8));
            registers[reg] = data;
        }
    }
}
