using System;

namespace MAX30205EVKit.Model
{
    /// <summary>
    /// A MAX30205 temperature: the register holds two's complement counts of 1/256 degree C; in
    /// the extended data format the temperature is 64 degrees higher than that.
    /// </summary>
    public class TemperatureValue
    {
        double degrees;

        public int TemperatureHex { get; private set; }

        public TemperatureValue(int registerValue, bool dataFormat)
        {
            TemperatureHex = registerValue & 0xFFFF;
            degrees = (short)TemperatureHex / 256.0 + (dataFormat ? 64 : 0);
        }

        public TemperatureValue(double degrees, bool dataFormat)
        {
            this.degrees = degrees;
            TemperatureHex = (int)Math.Round((degrees - (dataFormat ? 64 : 0)) * 256) & 0xFFFF;
        }

        public override string ToString()
        {
            return degrees.ToString("0.0##");
        }
    }
}
