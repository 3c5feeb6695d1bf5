namespace HealthSensorPlatform.Model
{
    /// <summary>
    /// One ECG FIFO sample: the voltage in mV, the pace tag (bits 2:0) and the ECG tag (bits 5:3).
    /// </summary>
    public struct EcgFifo
    {
        public double Data;
        public int PTag;
        public int ETag;
    }

    /// <summary>
    /// One BioZ FIFO sample: the impedance in ohms and the BioZ tag (bits 2:0).
    /// </summary>
    public struct BioZFifo
    {
        public double Data;
        public int BTag;
    }
}
