using System;

namespace Welrevex.MAX30101GUI
{
    /// <summary>
    /// What takes the optical samples, one at a time, after Clear.
    /// </summary>
    public interface InterfaceRedIRGreenLEDdataConsumer
    {
        void Clear();
        void ConsumeRedIRGreenLEDdata(Int32 sampleNumber, Int32 rawIR, Int32 rawRed, Int32 rawGreen, bool rawIRvalid, bool rawRedvalid, bool rawGreenvalid);
        void SensorTemperatureDegreesC(double temperatureDegreesC);
    }
}
