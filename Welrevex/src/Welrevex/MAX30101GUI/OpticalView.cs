/*
 * Shows the Optical tab's Start and Stop controls with two large labels for heart rate and SpO2,
 * which DisplayHeartRateSpO2 rewrites each time it is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HealthSensorPlatform.CustomControls;

namespace Welrevex.MAX30101GUI
{
    /// <summary>
    /// The Optical tab: Start and Stop, and the heart rate and SpO2 with their validity.
    /// </summary>
    public class OpticalView : StreamingView
    {
        public Label HeartRateLabel = new Label { Text = "Heart rate: -", Location = new Point(10, 50), AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 14) };
        public Label SpO2Label = new Label { Text = "SpO2: -", Location = new Point(10, 85), AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 14) };

        public OpticalView()
        {
            Controls.AddRange(new Control[] { HeartRateLabel, SpO2Label });
        }

        /// <summary>
        /// The values are shown even when invalid, tagged as such. Example: 97.26 and valid gives
        /// SpO2: 97.3 % (valid).
        /// </summary>
        public void DisplayHeartRateSpO2(double heartRateBPM, bool heartRateBPMValid, double spO2Percent, bool spO2PercentValid)
        {
            HeartRateLabel.Text = "Heart rate: " + heartRateBPM.ToString("0") + " bpm" + (heartRateBPMValid ? " (valid)" : " (not valid)");
            SpO2Label.Text = "SpO2: " + spO2Percent.ToString("0.0") + " %" + (spO2PercentValid ? " (valid)" : " (not valid)");
        }
    }
}
