namespace MAX30205EVKit.Model
{
    /// <summary>
    /// One MAX30205's registers: 0 temperature, 1 configuration, 2 hysteresis, 3
    /// over-temperature. Registers caches what was last read or written.
    /// </summary>
    public interface ITemperatureModel
    {
        int RegRead(int reg);
        void RegWrite(int reg, int data);
        bool DataFormat { get; }
        int[] Registers { get; }
    }
}
