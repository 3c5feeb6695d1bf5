/*
 * Connects a temperature view to an array of device models; an index into the array is the same
 * index the view displays and reports. The handlers use registers 0 for temperature, 1 for
 * configuration, 2 for hysteresis and 3 for over-temperature. Readings are converted with the
 * selected data format and shown per index. RegRead and RegWrite are called only while the device
 * view reports a connection, but threshold edits are still displayed when disconnected. The three
 * TemperatureValue fields hold the most recently built values, so after a loop they reflect the
 * last device.
 */
using System;
using System.Threading;
using MAX30205EVKit.Model;
using MAX30205EVKit.View;
using HealthSensorPlatform;
using HealthSensorPlatform.CustomControls;

namespace MAX30205EVKit.Presenter
{
    class TemperaturePresenter
    {
        ITemperatureModel[] model;
        ITemperatureView view;
       
        IDeviceView connected;

        TemperatureValue temperature;
        TemperatureValue overTemperature;
        TemperatureValue hysteresis;

        public TemperaturePresenter(ITemperatureModel[] model, IDeviceView connected, ITemperatureView view)
        {
            this.model = model;
            this.view = view;            
            this.connected = connected;
            
            view.ReadAll += OnReadAll;
            view.RequestReadTemperature += OnReadTemperature;
            view.OverTemperatureChanged += OnOverTemperatureChanged;
            view.HysteresisChanged += OnHysteresisChanged;
            view.WriteRegister += OnWriteRegister;
            view.DataFormatChanged += OnDataFormatChanged;
        }

        public void OnReadAll(object sender, EventArgs e)
        {
            // Reads all four registers of every device in order and displays them; nothing happens
            // when disconnected.
            if (connected.Connected)
            {                
                int tempHex;
                int configRegHex;
                int hysteresisHex;
                int overTemperatureHex;
                for (int i = 0; i < model.Length; i++)
                {
                    tempHex = model[i].RegRead(0);
                    configRegHex = model[i].RegRead(1);
                    hysteresisHex = model[i].RegRead(2);
                    overTemperatureHex = model[i].RegRead(3);
                    
                    temperature = new TemperatureValue(tempHex, model[i].DataFormat);
                    overTemperature = new TemperatureValue(overTemperatureHex, model[i].DataFormat);
                    hysteresis = new TemperatureValue(hysteresisHex, model[i].DataFormat);

                    view.DisplayTemperature(i, temperature);
                    view.DisplayConfigurationRegister(i, configRegHex);
                    view.DisplayOverTemperature(i, overTemperature);
                    view.DisplayHysteresis(i, hysteresis);
                }
            }
        }

        public void OnDataFormatChanged(object sender, DataFormatEventArgs e)
        {
            // Uses the model's stored register values rather than reading the device, and
            // reformats over-temperature and hysteresis with the newly chosen format. The current
            // temperature is not redisplayed.
            int hysteresisHex = model[e.Index].Registers[2];
            int overTemperatureHex = model[e.Index].Registers[3];
            if (connected.Connected)
            {
                overTemperature = new TemperatureValue(overTemperatureHex, e.DataFormat);
                hysteresis = new TemperatureValue(hysteresisHex, e.DataFormat);

                view.DisplayOverTemperature(e.Index, overTemperature);
                view.DisplayHysteresis(e.Index, hysteresis);
            }
        }

        private void OnReadTemperature(object sender, EventArgs e)
        {
            if (connected.Connected)
            {
                for (int i = 0; i < model.Length; i++)
                {
                    int one_shot = model[i].RegRead(1);
                    // Sets bit 0x80 of register 1 while keeping its other bits, then waits 50 ms
                    // before reading register 0. The wait blocks the calling thread once per
                    // device.
                    model[i].RegWrite(1, one_shot | 0x80);
                    Thread.Sleep(50);
                    int tempHex = model[i].RegRead(0);

                    TemperatureValue tempValue = new TemperatureValue(tempHex, model[i].DataFormat);

                    view.DisplayTemperature(i, tempValue);

                    WriteTempToFileLog(tempValue);
                }
            }
        }

        private void OnOverTemperatureChanged(object sender, TemperatureEventArgs e)
        {
            // The value is range-checked against the device's current format. An invalid value
            // shows an error on the source control and changes nothing.
            if (!IsWithinRange(e.Temperature.ToString(), model[e.Index].DataFormat))
            {
                view.DisplayError(e.Control, "Temperature Out of Range");
                return;
            }
            overTemperature = new TemperatureValue(e.Temperature, model[e.Index].DataFormat);

            // The display updates even when disconnected, but register 3 is written only while
            // connected.
            view.DisplayOverTemperature(e.Index, overTemperature);

            if (connected.Connected)
            {
                model[e.Index].RegWrite(3, overTemperature.TemperatureHex);
            }
        }

        private void OnHysteresisChanged(object sender, TemperatureEventArgs e)
        {
            if (!IsWithinRange(e.Temperature.ToString(), model[e.Index].DataFormat))
            {
                view.DisplayError(e.Control, "Temperature Out of Range");
                return;
            }
            hysteresis = new TemperatureValue(e.Temperature, model[e.Index].DataFormat);

            // As with over-temperature, the display always updates and register 2 is written only
            // when connected.
            view.DisplayHysteresis(e.Index, hysteresis);

            if (connected.Connected)
            {
                model[e.Index].RegWrite(2, hysteresis.TemperatureHex);
            }
        }

        private void OnWriteRegister(object sender, WriteRegisterEventArgs e)
        {
            if (connected.Connected)
            {
                // Register and data are forwarded as given; when disconnected the request is
                // dropped.
                model[e.Index].RegWrite(e.Register, e.Data);
            }
        }

        private void WriteTempToFileLog(TemperatureValue tempValue)
        {
            // Logging happens only when the view supplies a writer. Each line holds a timestamp to
            // the second, a comma and the value's text.
            if (view.TemperatureLog != null)
            {
                view.TemperatureLog.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ", " + tempValue);
            }
        }

        private bool IsWithinRange(string str, bool dataFormat)
        {
            double value;
            if (double.TryParse(str, out value))
            {
                // With dataFormat false the accepted range is -128 up to below 127.997; with true
                // it is -64 up to below 191.997, the same span moved up by 64. Unparsable text
                // returns false.
                if (!dataFormat) { return (value >= -128.0 && value < 127.997); }
                else return (value >= -64.0 && value < 191.997);
            }
            return false;
        }
    }
}
