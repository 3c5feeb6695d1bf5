namespace HealthSensorPlatform.View
{
    /// <summary>
    /// The main window's log-file menu items: true checks one, false unchecks it and closes its
    /// file.
    /// </summary>
    public interface IFormView
    {
        void EcgLogFileItem(bool state);
        void BioZLogFileItem(bool state);
        void RtoRLogFileItem(bool state);
        void PaceLogFileItem(bool state);
    }
}
