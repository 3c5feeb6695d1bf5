/*
 * Base class for the LED-sample consumers. Derived algorithms override ConsumeRedIRGreenLEDdata
 * and call the base version so _sampleNumber follows the latest sample, then publish their outputs
 * through ReportResultsHeartRateSpO2dataAvailable. That method copies the results into the public
 * fields and stamps the current sample number when a reading is valid. It then forwards everything
 * to any subscribers of OnHeartRateSpO2dataAvailable. Temperature is stored separately and is not
 * part of the event.
 */
using System;
using System.Windows.Forms;


namespace Welrevex.MAX30101GUI
{
    public class WelrevexAlgorithmClass : InterfaceRedIRGreenLEDdataConsumer
    {

        #region global variables and methods
     

        public String Name;

        /// <summary>
        /// Set only by the base ConsumeRedIRGreenLEDdata, so an override that skips the base call
        /// leaves it stale, and the last-valid stamps would then record the wrong sample.
        /// </summary>
        public Int32 _sampleNumber;
        /// <summary>
        /// Sample number at the latest report with a valid heart rate; subtracting it from
        /// _sampleNumber gives how many samples have passed since. Stays 0 until the first valid
        /// report.
        /// </summary>
        public Int32 _sampleNumberLastValidHR;
        public Int32 _sampleNumberLastValidSpO2;
        public Double _heartRateBPM;
        public bool _heartRateBPMValid;
        public Double _heartRateBPMSignalStrength;
        public Double _spO2Percent;
        public bool _spO2PercentValid;
        public Double _spO2PercentSignalStrength;
        public Double _temperatureDegreesC;

        public WelrevexAlgorithmClass()
        {
            Name = "Welrevex Generic Algorithm Base Class";
        }

        /// <summary>
        /// Empty here; the SK algorithm overrides it to rebuild its buffers.
        /// </summary>
        public virtual void Clear()
        {

        }

        public virtual void ConsumeRedIRGreenLEDdata(Int32 sampleNumber, Int32 rawIR, Int32 rawRed, Int32 rawGreen,bool rawIRvalid, bool rawRedvalid, bool rawGreenvalid)
        {
            _sampleNumber = sampleNumber;
        }

        public void SensorTemperatureDegreesC(double temperatureDegreesC)
        {
            _temperatureDegreesC = temperatureDegreesC;
        }
        #endregion

        #region ReportResultsHeartRateSpO2dataAvailable
        public delegate void OnHeartRateSpO2dataAvailableHandler(Double heartRateBPM, bool heartRateBPMValid, Double heartRateBPMSignalStrength, Double spO2Percent, bool spO2PercentValid, Double spO2PercentSignalStrength);

        public event OnHeartRateSpO2dataAvailableHandler OnHeartRateSpO2dataAvailable;

        public void ReportResultsHeartRateSpO2dataAvailable(Double heartRateBPM, bool heartRateBPMValid, Double heartRateBPMSignalStrength, Double spO2Percent, bool spO2PercentValid, Double spO2PercentSignalStrength)
        {
            _heartRateBPM = heartRateBPM;
            _heartRateBPMValid = heartRateBPMValid;
            _heartRateBPMSignalStrength = heartRateBPMSignalStrength;
            _spO2Percent = spO2Percent;
            _spO2PercentValid = spO2PercentValid;
            _spO2PercentSignalStrength = spO2PercentSignalStrength;
            if (heartRateBPMValid == true)
            {
                _sampleNumberLastValidHR = _sampleNumber;
            }
            if (spO2PercentValid == true)
            {
                _sampleNumberLastValidSpO2 = _sampleNumber;
            }
            // Subscribers are skipped when there are none, but the fields above are updated either
            // way.
            if (OnHeartRateSpO2dataAvailable != null) {                
                OnHeartRateSpO2dataAvailable(heartRateBPM, heartRateBPMValid, heartRateBPMSignalStrength, spO2Percent, spO2PercentValid, spO2PercentSignalStrength);                
            }         
        }
        #endregion
    }
}
