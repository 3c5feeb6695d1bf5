using System;
using System.Drawing;
using System.Windows.Forms;
using HealthSensorPlatform.CustomControls;
using Welrevex.Utility;

namespace HealthSensorPlatform.View
{
    /// <summary>
    /// The ECG tab: Start and Stop, ECG (mV) and BioZ (ohms) plots with pace edges and R-to-R
    /// marks, the heart rate from R-to-R, and the lead-off state. While a log is set, what is
    /// shown on its channel is written to it.
    /// </summary>
    public class EcgView : StreamingView, IDeviceView
    {
        /// <summary>
        /// How a FIFO word becomes a value: Shift drops the tag bits, a datum above Threshold is
        /// negative and has Offset taken off, and Gain (V/V) and CurrentGenerator (uA) scale it.
        /// </summary>
        public class ChartInfo
        {
            public int Shift;
            public int Threshold;
            public int Offset;
            public int Gain;
            public int CurrentGenerator;
        }

        /// <summary>
        /// A pace edge, at a fractional sample index within the ECG batch.
        /// </summary>
        public class PacePoint
        {
            public double Index;
            public bool Polarity;

            public PacePoint(double index, bool polarity)
            {
                Index = index;
                Polarity = polarity;
            }
        }

        public bool Connected { get; set; }
        public ChartInfo EcgInfo { get; set; }
        public ChartInfo BioZInfo { get; set; }
        public double SampleRateEcg { get; set; }
        public double MasterClockFrequency { get; set; }
        public bool EnableRToR { get; set; }

        public FileLog EcgLog;
        public FileLog BioZLog;
        public FileLog RToRLog;
        public FileLog PaceLog;

        Label heartRateLabel = new Label { Text = "Heart rate: -", Location = new Point(180, 12), AutoSize = true };
        Label leadOffLabel = new Label { Location = new Point(330, 12), AutoSize = true };
        Plot ecgPlot = new Plot("ECG (mV)", 640, 1000, 10, 100000);
        Plot bioZPlot = new Plot("BioZ (ohms)", 320, 1, 1, 1000000);
        int dcLeadOff;
        int acLeadOff;

        public EcgView()
        {
            EcgInfo = new ChartInfo { Shift = 6, Threshold = 0x1FFFF, Offset = 0x40000, Gain = 20 };
            BioZInfo = new ChartInfo { Shift = 4, Threshold = 0x7FFFF, Offset = 0x100000, Gain = 10, CurrentGenerator = 32 };
            SampleRateEcg = 128;
            MasterClockFrequency = 32768;
            ecgPlot.SetBounds(0, 40, 760, 260);
            bioZPlot.SetBounds(0, 305, 760, 160);
            ecgPlot.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            bioZPlot.Anchor = ecgPlot.Anchor;
            Controls.AddRange(new Control[] { heartRateLabel, leadOffLabel, ecgPlot, bioZPlot });
            ShowLeadOff();
        }

        /// <summary>
        /// status is the STATUS register: LDOFF_PH, LDOFF_PL, LDOFF_NH, LDOFF_NL in bits 3:0.
        /// </summary>
        public void SetDCLeadOff(int status)
        {
            dcLeadOff = status & 0xF;
            ShowLeadOff();
        }

        /// <summary>
        /// status is the STATUS register: BOVER and BUNDR in bits 17:16.
        /// </summary>
        public void SetACLeadOff(int status)
        {
            acLeadOff = (status >> 16) & 0x3;
            ShowLeadOff();
        }

        void ShowLeadOff()
        {
            leadOffLabel.Text = "DC lead-off: " + ((dcLeadOff & 0xC) != 0 ? "ECGP off " : "") + ((dcLeadOff & 0x3) != 0 ? "ECGN off " : "") + (dcLeadOff == 0 ? "leads on" : "")
                + "   AC lead-off: " + ((acLeadOff & 0x2) != 0 ? "over range" : (acLeadOff & 0x1) != 0 ? "under range" : "leads on");
        }

        /// <summary>
        /// rToR is the RTOR interval in counts of the master clock over 256.
        /// </summary>
        public void DisplayRToR(int rToR)
        {
            double heartRate = 60 * MasterClockFrequency / 256 / rToR;
            heartRateLabel.Text = "Heart rate: " + heartRate.ToString("0") + " bpm";
            if (RToRLog != null)
            {
                RToRLog.WriteLine(rToR + ", " + heartRate.ToString("0.0"));
            }
        }

        public void DisplayBioZ(double[] data)
        {
            if (BioZLog != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    BioZLog.WriteLine((bioZPlot.Count + i) + ", " + data[i]);
                }
            }
            bioZPlot.Add(data);
        }

        /// <summary>
        /// rToR holds the ECG value on a sample that gets an R-to-R mark, and less than -1000
        /// elsewhere.
        /// </summary>
        public void DisplayEcg(double[] ecg, PacePoint[] pace, double[] rToR)
        {
            long start = ecgPlot.Count;
            foreach (PacePoint point in pace)
            {
                ecgPlot.AddPaceEdge(start + point.Index, point.Polarity);
                if (PaceLog != null)
                {
                    PaceLog.WriteLine((start + point.Index) + ", " + (point.Polarity ? "rising" : "falling"));
                }
            }
            for (int i = 0; rToR != null && i < rToR.Length; i++)
            {
                if (rToR[i] > -1000)
                {
                    ecgPlot.AddMark(start + i);
                }
            }
            if (EcgLog != null)
            {
                for (int i = 0; i < ecg.Length; i++)
                {
                    EcgLog.WriteLine((start + i) + ", " + ecg[i]);
                }
            }
            ecgPlot.Add(ecg);
        }
    }
}
