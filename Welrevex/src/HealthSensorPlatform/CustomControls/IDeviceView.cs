namespace HealthSensorPlatform.CustomControls
{
    /// <summary>
    /// A view that talks to the board only while Connected.
    /// </summary>
    public interface IDeviceView
    {
        bool Connected { get; set; }
    }
}
