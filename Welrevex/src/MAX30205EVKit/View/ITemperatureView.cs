/*
 * Defines what a temperature tab offers a controller: events for read and write requests, the
 * user's log, and Display methods for results. Threshold events carry degrees and the box they
 * came from, so errors can be shown beside that box through DisplayError.
 */
using System;
using System.Windows.Forms;
using MAX30205EVKit.Model;
using Welrevex.Utility;

namespace MAX30205EVKit.View
{
    public interface ITemperatureView
    {
        event EventHandler ReadAll;
        event EventHandler RequestReadTemperature;
        event EventHandler<TemperatureEventArgs> OverTemperatureChanged;
        event EventHandler<TemperatureEventArgs> HysteresisChanged;
        event EventHandler<WriteRegisterEventArgs> WriteRegister;
        event EventHandler<DataFormatEventArgs> DataFormatChanged;

        /// <summary>
        /// The temperature log the user started on the tab; null while none is.
        /// </summary>
        FileLog TemperatureLog { get; }

        void DisplayTemperature(int index, TemperatureValue temperature);
        void DisplayConfigurationRegister(int index, int value);
        void DisplayOverTemperature(int index, TemperatureValue temperature);
        void DisplayHysteresis(int index, TemperatureValue temperature);
        void DisplayError(Control control, string text);
    }

    /// <summary>
    /// Temperature is in degrees C; TemperatureView sends NaN when the text does not parse.
    /// </summary>
    public class TemperatureEventArgs : EventArgs
    {
        public int Index;
        public double Temperature;
        public Control Control;
    }

    /// <summary>
    /// TemperatureView sends Register 1, the configuration register, with Data at most 0xFF.
    /// </summary>
    public class WriteRegisterEventArgs : EventArgs
    {
        public int Index;
        public int Register;
        public int Data;
    }
}
