/*
 * Carries which device changed and its newly selected data format.
 */
using System;
using System.Windows.Forms;
using HealthSensorPlatform;

namespace MAX30205EVKit.View
{
    public class DataFormatEventArgs: EventArgs
    {
        public int Index;
        public bool DataFormat;        
    }
}
